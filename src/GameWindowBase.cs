/*
 * Base for windows that store their type and the scene given to InitWindow.
 */
using UnityEngine;

public class GameWindowBase : MonoBehaviour {

	public GameWindowType Type;
    public CurrentScene Scene;
	public virtual void InitWindow(CurrentScene scene = CurrentScene.GamePlay){
        Scene = scene;
	}

}
