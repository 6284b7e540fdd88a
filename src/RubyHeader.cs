using UnityEngine;
using UnityEngine.UI;

public class RubyHeader : MonoBehaviour
{
    public Text RubyText;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateRubyImagePos();
    }
    /// <summary>
    /// Runs every frame and keeps this header 20 units left of the text per character. A
    /// 3-character text puts it 60 units left of the text's x.
    /// </summary>
    public void UpdateRubyImagePos()
    {
        int textLength = RubyText.text.Length;
        Vector3 pos = transform.localPosition;
        pos.x = RubyText.transform.localPosition.x - textLength * 20;
        transform.localPosition = pos;
    }

}
