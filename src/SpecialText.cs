/*
 * Shows a whole message at once and replays its MessageOpen animation, resetting the timing fields
 * on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialText : MonoBehaviour
{
    public Text Message;
    int index;
    float viewTime;
    public string Text;
    bool isUpdate;
    float addTime;

    public Animator MessageAnimator;
    public void ShowText(string text, float viewTime = 0.1f)
    {
        index = 0;
        this.viewTime = viewTime;
        this.Text = text;
        Message.text = this.Text;
        isUpdate = true;
        addTime = 0f;
        // Rebind clears the old animator state so MessageOpen replays from time 0.
        MessageAnimator.Rebind();
        MessageAnimator.Play("MessageOpen", 0, 0);
    }
    public void AddText()
    {

    }

}
