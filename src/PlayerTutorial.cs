/*
 * Plays the step-two tutorial bounce: LeanTween moves this object to local y −180, then back to
 * −240, taking 0.15 s each, and then tells the tutorial popup it finished.
 */
using UnityEngine;

public class PlayerTutorial : MonoBehaviour
{
    public void MoveForStepTwo()
    {
        Vector3 vec = new Vector3(0, -180, 0);
        float timeMove = 0.15f;
        LeanTween.moveLocal(gameObject, vec, timeMove).setOnComplete(BackToPosForStepTwo);
    }

    public void BackToPosForStepTwo()
    {
        Vector3 vec = new Vector3(0, -240, 0);
        float timeMove = 0.15f;
        LeanTween.moveLocal(gameObject, vec, timeMove).setOnComplete(FinishMoveStepTwo);
    }

    public void FinishMoveStepTwo()
    {
        Singleton<PopupController>.Instance.Tutorial.FinishMovePlayerForStepTwo();
    }
}
