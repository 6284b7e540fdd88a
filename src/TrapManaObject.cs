using UnityEngine;

public class TrapManaObject : TrapBase
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void InitTrap(TrapData data, int nodeID)
    {
        base.InitTrap(data, nodeID);
        Data = data;
        NodeID = nodeID;
    }
}
