/*
 * Runs the floor-change popup. InitChangeFloor resets and shows the popup, starts the main clip
 * and, after 0.3 seconds, starts the text clip that reveals the target floor. ChangeFloor sets
 * isCanMove and reports the move complete to the dungeon manager. HideChangeFloor acts only after
 * that: it fades out and moves the character to the new floor. CloseChangeFloorPopup deactivates
 * the object, and the next InitChangeFloor turns it back on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChangeFloorPopup : MonoBehaviour
{
    public Animator ChangeFloorAnimator;
    /// <summary>
    /// Gate between ChangeFloor and HideChangeFloor. Hiding clears it again, so a second hide call
    /// does nothing.
    /// </summary>
    public bool isCanMove = false;

    public Animator ChangeTextAnimator;
    public Text StartFloor;
    public Text EndFloor;
    public Image StartFloorImg;
    public Image EndFloorImg;
    public Text Message;

    private int messageIndex = 0;

    public void InitChangeFloor(int startFloor, int targetFloor)
    {
        messageIndex = 0;
        isCanMove = false;
        gameObject.SetActive(true);
        // Floor labels use two digits, so floor 3 shows as 03.
        StartFloor.text = startFloor.ToString("00");
        EndFloor.text = targetFloor.ToString("00");
        EndFloor.transform.parent.gameObject.SetActive(false);
        ResetForStart();
        ChangeFloorAnimator.Play("ChangeFloor", 0, 0.0f);
        StartCoroutine(RunChangeFloorText(0.3f));
        // Random.Range with int bounds excludes the upper bound, so the picked index is always
        // within the message array.
        Message.text = MessageData.ChangeFloorMessage[Random.Range(0, MessageData.ChangeFloorMessage.Length)];
    }

    /// <summary>
    /// Waits, shows the next message, then restarts itself with a one-second wait. It wraps back to
    /// the first message after the last one.
    /// </summary>
    public IEnumerator ChangeText(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (messageIndex >= MessageData.ChangeFloorMessage.Length)
        {
            messageIndex = 0;
        }
        Message.text = MessageData.ChangeFloorMessage[messageIndex];
        messageIndex++;
        StartCoroutine(ChangeText(1.0f));
    }

    public void CloseChangeFloorPopup()
    {
        gameObject.SetActive(false);
    }

    public void ChangeFloor()
    {
        isCanMove = true;
        Singleton<DungeonGameManager>.Instance.MoveToNextFloorComplete();
    }

    public void HideChangeFloor()
    {
        if (!isCanMove) return;
        isCanMove = false;
        ChangeFloorAnimator.Play("ChangeFloorFadeOut", 0, 0.0f);
        ChangeTextAnimator.gameObject.SetActive(false);
        Singleton<DungeonGameManager>.Instance.MoveCharacterToNewFloor();
    }

    public IEnumerator RunChangeFloorText(float waitTime) 
    {
        ChangeTextAnimator.gameObject.SetActive(false);
        ChangeTextAnimator.enabled = false;
        yield return new WaitForSeconds(waitTime);
        ChangeTextAnimator.gameObject.SetActive(true);
        EndFloor.transform.parent.gameObject.SetActive(true);
        ChangeTextAnimator.enabled = true;
        ChangeTextAnimator.Play("ChangeFloorText", 0, 0.0f);
    }

    public void ResetForStart()
    {
        // Puts the start-floor label back at a fixed position with white colours, so a reused
        // popup begins from the same layout.
        StartFloor.transform.parent.localPosition = new Vector3(100.0f, 260.0f, 0.0f);
        StartFloor.color = Color.white;
        StartFloorImg.color = Color.white;
    }
}
