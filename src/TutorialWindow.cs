/*
 * Runs a numbered tutorial whose current step lives in DungeonGameManager.Instance.Tutorial.
 * NextStepTutorial advances the step, and InitStep renders it by sending each step to a setup
 * method. Message steps go through InitNormalStep, which shows the animated window; once taps are
 * allowed again, TapToNextStep advances and re-renders. Hand steps instead point the hand sprite
 * at a spot, hide the message, and wait for a Finish method to advance the step and schedule the
 * next setup, sometimes through Invoke by method name. IsCanNextStep is the shared gate that
 * blocks taps and overlapping message openings, and GetTutorialMessage maps step numbers to
 * message table indices.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialWindow : MonoBehaviour{
    public GameObject MessageGroup;
    public GameObject ClickDetectObj;
    public Text Message;
    public Animator TutorialAnimator;
    public GameObject Fairy;
    public PlayerObject Player;
    public Animator HandAnimator;
    public GameObject HandObj;
    public GameObject FairyImg;
    /// <summary>
    /// Gate shared by TapToNextStep and InitNormalStep. It is false while a message is opening and
    /// for about a second after it appears, so a tap is ignored and a second InitNormalStep call
    /// does nothing.
    /// </summary>
    public bool IsCanNextStep;
    public Animator WindownAnimator;
    /// <summary>
    /// Sheet0 and Sheet1 are overlays shown only during the fairy-guided steps Fourteen and
    /// ThirtyOne respectively.
    /// </summary>
    public GameObject Sheet0;
    public GameObject Sheet1;
    /// <summary>
    /// Disabled together with Sheet0 or Sheet1 so this canvas takes no raycasts while the fairy
    /// animation plays. The matching Finish method turns it back on.
    /// </summary>
    public GraphicRaycaster Graphic;
    /// <summary>
    /// Starts the tutorial at step One. IsCanNextStep must be set true first, otherwise the
    /// InitNormalStep launched by InitStepOne would return without showing anything.
    /// </summary>
    public void InitTutotrial()
    {
        IsCanNextStep = true;
        this.gameObject.SetActive(true);
        Sheet0.SetActive(false);
        Sheet1.SetActive(false);
        Player = DungeonGameManager.Instance.Player;
        DungeonGameManager.Instance.Tutorial = TutorialStep.One;
        InitStep();
    }
    /// <summary>
    /// Sets up whatever the current step needs without changing the step, so callers advance with
    /// NextStepTutorial first. Ten and TwentyNine have empty cases and TwentyFour has none.
    /// TwentyNine's message is opened by InitStepTwentyNine, and TwentyFour is set up by
    /// FinishStepTwentyThree.
    /// </summary>
    public void InitStep()
    {
        switch(DungeonGameManager.Instance.Tutorial)
        {
            case TutorialStep.One:
                 InitStepOne();
                 break;
            case TutorialStep.Two:
                InitStepTwo();
                break;
            case TutorialStep.Three:
                 StartCoroutine(InitNormalStep());
break;
            case TutorialStep.Four:
StartCoroutine(InitNormalStep());
break;
            case TutorialStep.Five:
StartCoroutine(InitNormalStep());
break;
                case TutorialStep.Six:
                 StartCoroutine(InitNormalStep());
break;
            case TutorialStep.Seven:
StartCoroutine(InitNormalStep());
break;
            case TutorialStep.Eight:
StartCoroutine(InitNormalStep());
break;
            case TutorialStep.Nine:
                InitNineStep();
                 break;
            case TutorialStep.Ten:
                    break;
case TutorialStep.Elevent:
                InitStepElevent();
break;
            case TutorialStep.Twelve:
                 StartCoroutine(InitNormalStep());
break;
            case TutorialStep.Thirteen:
                 StartCoroutine(InitNormalStep());
break;
                case TutorialStep.Fourteen:
                 InitFourTeen();
                 break;
                     case TutorialStep.Fiveteen:
                      StartCoroutine(InitNormalStep());
break;
                     case TutorialStep.Sixteen:
                      // In steps Sixteen and Seventeen, the fairy shown by InitStepFiveteen is
                      // hidden before the message opens.
                      Fairy.gameObject.SetActive(false);
                      StartCoroutine(InitNormalStep());
                      break;
                      case TutorialStep.Seventeen:
                      Fairy.gameObject.SetActive(false);
                      StartCoroutine(InitNormalStep());
                      break;
                      case TutorialStep.Eighteen:
                       InitStepEighteen();
                      break;
                      case TutorialStep.Nineteen:
                      HandObj.gameObject.SetActive(false);
                      StartCoroutine(InitNormalStep());
                      break;
                      case TutorialStep.Twenty:
                      InitStepTwenty();
                      break;
                      case TutorialStep.TwentyOne:
                       InitStepTwentyOne();
                       break;
                       case TutorialStep.TwentyTwo:
                        InitStepTwentyTwo();
                       break;
                       case TutorialStep.TwentyThree:
                          InitStepTwentyThree();
                          break;
                          case TutorialStep.TwentyFive:
                           StartCoroutine(InitNormalStep());
                           break;
                           case TutorialStep.TwentySix:
                            StartCoroutine(InitNormalStep());
                           break;
                case TutorialStep.TwentySeven:
                 InitStepTwentySeven();
                 break;
                case TutorialStep.TwentyEight:
                 InitStepTwentyEight();
                 break;
                case TutorialStep.TwentyNine:
                    break;
                case TutorialStep.Thirty:
                     InitStepThirty();
                     break;
                     case TutorialStep.ThirtyOne:
                      InitStepThirtyOne();
                     break;
                      case TutorialStep.ThirtyTwo:
                      StartCoroutine(InitNormalStep());
                      break;
                       case TutorialStep.ThirtyThree:
                   StartCoroutine(InitNormalStep());
                   break;
                    case TutorialStep.ThirtyFour:
                    InitStepThiryFour();
                    break;
                    case TutorialStep.ThirtyFive:
                    InitStepThirtyFive();
                    break;
                    case TutorialStep.ThirtySix:
                    InitStepThirtySix();
                    break;
                    case TutorialStep.ThirtySeven:
                    InitStepThirtySeven();
                    break;
                     case TutorialStep.ThirtyEight:
                    InitStepThirtyEight();
                    break;
                    case TutorialStep.ThirtyNine:
                    StartCoroutine(InitNormalStep());
                    break;
        }
    }
    /// <summary>
    /// TutorialAnimator is disabled first so the fixed fairy position set next is not driven by a
    /// running animation.
    /// </summary>
    public void InitStepOne()
    {
        TutorialAnimator.enabled = false;
        Fairy.gameObject.SetActive(true);
        Fairy.transform.localPosition = new Vector3(0,-150,0);
        StartCoroutine(InitNormalStep());
    }
    /// <summary>
    /// Step Two starts with no message; the player is moved through Player.Tutorial, and
    /// FinishMovePlayerForStepTwo opens the message afterwards.
    /// </summary>
    public void InitStepTwo()
    {
        MessageGroup.gameObject.SetActive(false);
        Player.Tutorial.MoveForStepTwo();
    }
    public void FinishMovePlayerForStepTwo()
    {
        StartCoroutine(InitNormalStep());
    }
    /// <summary>
    /// Opens the message window for the current step. If IsCanNextStep is false it yields once and
    /// exits, so nothing restarts mid-opening. Otherwise taps are blocked, the window waits
    /// waitTime plus 0.2 seconds, and EnableCanTap reopens taps one second after that. With
    /// waitTime 0.3, a tap is first accepted about 1.5 seconds after the call.
    /// </summary>
    public IEnumerator InitNormalStep(float waitTime = 0)
    {
        if(!IsCanNextStep)
        {
           yield return new WaitForSeconds(0);
        }else
        {
        MessageGroup.gameObject.SetActive(false);
        IsCanNextStep = false;
        yield return new WaitForSeconds(waitTime);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(EnableCanTap());
        ClickDetectObj.SetActive(true);
        MessageGroup.gameObject.SetActive(true);
        // Rebind resets the animator so that playing from normalized time 0 replays the opening
        // animation even if the window was already showing.
        WindownAnimator.Rebind();
        WindownAnimator.Play("TutorialWindow",0,0);
        InitMessageText();
        }
    }
    public IEnumerator EnableCanTap()
    {
        yield return new WaitForSeconds(1.0f);
        IsCanNextStep = true;
    }
    /// <summary>
    /// Variant for steps that end through a Finish call rather than a tap. ClickDetectObj is turned
    /// off, and IsCanNextStep comes back after 0.2 seconds without the one-second hold.
    /// </summary>
    public IEnumerator InitMessageWithoutDetectClickEvent()
    {
        ClickDetectObj.SetActive(false);
        IsCanNextStep = false;
        yield return new WaitForSeconds(0.2f);
        IsCanNextStep = true;
        MessageGroup.gameObject.SetActive(true);
        WindownAnimator.Rebind();
        WindownAnimator.Play("TutorialWindow",0,0);
        InitMessageText();
    }
    public void InitMessageText()
    {
        Message.text = GetTutorialMessage();
    }
    /// <summary>
    /// Hand steps hide the message and fairy and show only the pointing hand; the step stays until
    /// FinishStepNine advances it.
    /// </summary>
    public void InitNineStep()
    {
        MessageGroup.gameObject.SetActive(false);
        Fairy.gameObject.SetActive(false);
        Vector3 handPos = new Vector3(10,-130,0);
        ShowHand(handPos);
    }
    /// <summary>
    /// Moves to step Ten, whose InitStep case does nothing; InitStepTen opens that message after a
    /// 0.5 second delay.
    /// </summary>
    public void FinishStepNine()
    {
        NextStepTutorial();
        HandObj.gameObject.SetActive(false);
    }
    public void InitStepTen()
    {
          StartCoroutine(InitNormalStep(0.5f));
    }
     public void InitStepElevent()
    {
        MessageGroup.gameObject.SetActive(false);
        Fairy.gameObject.SetActive(false);
        Vector3 handPos = new Vector3(10,-130,0);
        ShowHand(handPos);
    }
    /// <summary>
    /// Advances to Twelve and renders it one second later through WaitBeforeNextStep, which calls
    /// InitStep after the delay.
    /// </summary>
    public void FinishStepElevent()
    {
        NextStepTutorial();
        HandObj.gameObject.SetActive(false);
        StartCoroutine(WaitBeforeNextStep(1.0f));
    }
    public IEnumerator WaitBeforeNextStep(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        InitStep();
    }
    /// <summary>
    /// Plays the fairy's move toward the enemy with Sheet0 shown and raycasting off. Both stay that
    /// way until FinishStepFourteen restores them.
    /// </summary>
    public void InitFourTeen()
    {
        MessageGroup.gameObject.SetActive(false);
        HandObj.gameObject.SetActive(false);
        Fairy.SetActive(true);
        TutorialAnimator.enabled = true;
        TutorialAnimator.Play("MoveFairyToEnemy",0,0);
        Sheet0.SetActive(true);
        Graphic.enabled = false;
    }
    /// <summary>
    /// Unlike ShowHand, this keeps the hand's current position and plays MoveHand from the start.
    /// </summary>
    public void MoveHandToEnemy()
    {
        HandObj.SetActive(true);
        HandAnimator.enabled = true;
        HandAnimator.Play("MoveHand",0,0);
    }
    /// <summary>
    /// Undoes the overlay and raycast block from InitFourTeen, then advances to Fifteen. Invoke
    /// looks up InitStepFiveteen by its name string, so renaming that method breaks the transition
    /// without a compile error.
    /// </summary>
    public void FinishStepFourteen()
    {
        Sheet0.SetActive(false);
        Graphic.enabled = true;
        TutorialAnimator.enabled = false;
        Fairy.gameObject.SetActive(false);
        HandObj.SetActive(false);
        NextStepTutorial();
        Invoke("InitStepFiveteen",0.5f);
    }
    /// <summary>
    /// Renders step Fifteen through InitStep, then RotateFairy places the fairy image and plays
    /// RotateTutorial.
    /// </summary>
    public void InitStepFiveteen()
    {
       InitStep();
       RotateFairy(new Vector3(0,350,0));
    }
    public void InitStepEighteen()
    {
        MessageGroup.gameObject.SetActive(false);
        Fairy.gameObject.SetActive(false);
        Vector3 handPos = new Vector3(10,0,0);
        ShowHand(handPos);
    }
    /// <summary>
    /// Advances to Nineteen and renders it 1.5 seconds later by name through Invoke.
    /// </summary>
    public void FinishStepEighteen()
    {
        NextStepTutorial();
        HandObj.SetActive(false);
        Invoke("InitStepNineteen",1.5f);
    }
    public void InitStepNineteen()
    {
        InitStep();
    }
    public void InitStepTwenty()
    {
       MessageGroup.gameObject.SetActive(false);
        Fairy.gameObject.SetActive(false);
        Vector3 handPos = new Vector3(10,0,0);
        ShowHand(handPos);
    }
    public void FinishStepTwenty()
    {
        NextStepTutorial();
        HandObj.SetActive(false);
         Invoke("InitStepTwentyOne",0.5f);
    }
    public void InitStepTwentyOne()
    {
        StartCoroutine(InitNormalStep());
    }
    /// <summary>
    /// Shows the hand and the message together. With the click detector off, this step advances
    /// only through FinishStepTwentyTwo, which moves straight on to TwentyThree.
    /// </summary>
    public void InitStepTwentyTwo()
    {
        Vector3 handPos = new Vector3(335,180,0);
        ShowHand(handPos);
        StartCoroutine(InitMessageWithoutDetectClickEvent());
    }
    public void FinishStepTwentyTwo()
    {
        NextStepTutorial();
        InitStepTwentyThree();
    }
    /// <summary>
    /// Opens the food collection through HeaderController and points the hand at it with the
    /// message hidden.
    /// </summary>
    public void InitStepTwentyThree()
    {
        HeaderController.Instance.ShowFoodCollection();
        MessageGroup.gameObject.SetActive(false);
        Vector3 handPos = new Vector3(-225,110,0);
        ShowHand(handPos);
    }
    /// <summary>
    /// Step TwentyFour has no InitStep case, so it is set up here directly by InitStepTwentyFour.
    /// </summary>
    public void FinishStepTwentyThree()
    {
        NextStepTutorial();
        InitStepTwentyFour();
    }
    public void InitStepTwentyFour()
    {
        Vector3 handPos = new Vector3(335,180,0);
        ShowHand(handPos);
    }
    public void FinishStepTwentyFour()
    {
        HandObj.gameObject.SetActive(false);
         NextStepTutorial();
        InitStepTwentyFive();
    }
    public void InitStepTwentyFive()
    {
        StartCoroutine(InitNormalStep());
    }
    public void InitStepTwentySeven()
    {
        Vector3 handPos = new Vector3(-310,195,0);
        ShowHand(handPos);
        StartCoroutine(InitMessageWithoutDetectClickEvent());
    }
    /// <summary>
    /// Clears the hand and message, advances to TwentyEight and starts its coroutine, which waits
    /// 0.5 seconds before showing the next hand and message.
    /// </summary>
    public void FinishStepTwentySeven()
    {
        NextStepTutorial();
        HandObj.SetActive(false);
        MessageGroup.SetActive(false);
        StartCoroutine(InitStepTwentyEight());
    }
    public IEnumerator InitStepTwentyEight()
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 handPos = new Vector3(10,200,0);
        ShowHand(handPos);
        StartCoroutine(InitMessageWithoutDetectClickEvent());
    }
    /// <summary>
    /// Advances to TwentyNine. Because InitStep does nothing for that step, InitStepTwentyNine is
    /// invoked by name 1.5 seconds later to open its message.
    /// </summary>
    public void FinishStepTwentyEight()
    {
        HandObj.SetActive(false);
        MessageGroup.SetActive(false);
        NextStepTutorial();
        Invoke("InitStepTwentyNine",1.5f);
    }
    public void InitStepTwentyNine()
    {
        StartCoroutine(InitNormalStep());
    }
    /// <summary>
    /// Runs on the tap in step TwentyNine instead of advancing. The message is swapped for a hand,
    /// and the step ends only through FinishStepTwentyNine.
    /// </summary>
    public void HideMessageInTwentyNine()
    {
        Vector3 handPos = new Vector3(-110,-370,0);
        ShowHand(handPos);
        MessageGroup.SetActive(false);
    }
    /// <summary>
    /// Advances to Thirty and opens its message after a 0.3 second wait.
    /// </summary>
    public void FinishStepTwentyNine()
    {
        HandObj.SetActive(false);
        NextStepTutorial();
        InitStepThirty();
    }
    public void InitStepThirty()
    {
        StartCoroutine(InitNormalStep(0.3f));
    }
    /// <summary>
    /// Same pattern as step Fourteen, but with Sheet1 and the monster-house animation. FairyImg is
    /// reset to the origin because RotateFairy may have moved it earlier.
    /// </summary>
    public void InitStepThirtyOne()
    {
        MessageGroup.gameObject.SetActive(false);
        HandObj.gameObject.SetActive(false);
        Fairy.gameObject.SetActive(true);
        FairyImg.transform.localPosition = Vector3.zero;
        TutorialAnimator.enabled = true;
        TutorialAnimator.Play("MoveFairyToEnemyInMonsterHouse",0,0);
        Sheet1.SetActive(true);
        Graphic.enabled = false;
    }
    /// <summary>
    /// Sets the hand position explicitly here, unlike MoveHandToEnemy.
    /// </summary>
    public void MoveHandToEnemyInMonsterHouse()
    {
        HandObj.SetActive(true);
        HandObj.transform.localPosition = new Vector3(10,-120,0);
        HandAnimator.enabled = true;
        HandAnimator.Play("MoveHandInMonsterHouse",0,0);
    }
    public void FinishStepThirtyOne()
    {
        Sheet1.SetActive(false);
        Graphic.enabled = true;
        Fairy.SetActive(false);
        HandObj.SetActive(false);
        NextStepTutorial();
        Invoke("InitStepThirtyTwo",1.5f);
    }
    public void InitStepThirtyTwo()
    {
        StartCoroutine(InitNormalStep());
    }
    public void InitStepThiryFour()
    {
        MessageGroup.gameObject.SetActive(false);
        Fairy.gameObject.SetActive(false);
        Vector3 handPos = new Vector3(10,-120,0);
        ShowHand(handPos);
    }
    public void FinishStepThirtyFour()
    {
        NextStepTutorial();
        HandObj.SetActive(false);
        InitStepThirtyFive();
    }
    /// <summary>
    /// The message opening and the header fairy animation start together, so the fairy appears
    /// while the message is still waiting its 0.3 seconds.
    /// </summary>
    public void InitStepThirtyFive()
    {
        StartCoroutine(InitNormalStep(0.3f));
        ShowFairyInSwordShieldFairy();
    }
    public void InitStepThirtySix()
    {
        StartCoroutine(InitNormalStep());
        ShowFairyInSwordShieldFairyRepeat();
    }
    /// <summary>
    /// Fairy is reset to the origin so only FairyImg carries the (290,440) offset that RotateFairy
    /// applies.
    /// </summary>
    public void InitStepThirtySeven()
    {
        StartCoroutine(InitNormalStep());
        Fairy.SetActive(true);
        Fairy.transform.localPosition = Vector3.zero;
        RotateFairy(new Vector3(290,440,0));
    }
     public void InitStepThirtyEight()
    {
        TutorialAnimator.enabled = false;
        Fairy.SetActive(false);
        StartCoroutine(InitNormalStep());
    }
    /// <summary>
    /// Tap handler for message steps, ignored while IsCanNextStep is false. Step TwentyNine keeps
    /// its step and switches to a hand, and step ThirtyNine ends the tutorial. Every other step
    /// advances by one and is rendered.
    /// </summary>
    public void TapToNextStep()
    {
        if(!IsCanNextStep)
        {
            return;
        }
        SoundManager.Instance.PlaySE(SoundName.TAP_SUCCESS);
        if(DungeonGameManager.Instance.Tutorial == TutorialStep.TwentyNine)
        {
            HideMessageInTwentyNine();
        }else if(DungeonGameManager.Instance.Tutorial == TutorialStep.ThirtyNine)
        {
            // Step ThirtyNine does not advance. Instead it records completion in UserData, clears
            // the step to None, adds and saves the tutorial recipes, and hides the window.
            UserData.Tutorial = 1;
            DungeonGameManager.Instance.Tutorial = TutorialStep.None;
            UserData.AddRecipeForTutorial();
            UserData.SaveUserRecipe();
            this.gameObject.SetActive(false);
        }
        else
        {
        NextStepTutorial();
        InitStep();
        }
    }
    /// <summary>
    /// Turns the step's integer value into an index in MessageData.TutorialMessage by subtracting
    /// an offset chosen per range, because steps without a message take no slot. For example, step
    /// 12 reads index 9 and step 35 reads index 25. A step outside every range gets an empty
    /// string.
    /// </summary>
    public string GetTutorialMessage()
    {
        int tutorialStep = (int)DungeonGameManager.Instance.Tutorial;
        if(tutorialStep >= 1 && tutorialStep <= 8)
        {
            return MessageData.TutorialMessage[tutorialStep-1];
        }
        if(tutorialStep == 10)
        {
            return MessageData.TutorialMessage[tutorialStep-2];
        }
        if(tutorialStep == 12 || tutorialStep == 13)
        {
            return MessageData.TutorialMessage[tutorialStep-3];
        }
        if(tutorialStep == 15 || tutorialStep == 16 || tutorialStep == 17)
        {
            return MessageData.TutorialMessage[tutorialStep-4];
        }
        if(tutorialStep == 19)
        {
            return MessageData.TutorialMessage[tutorialStep-5];
        }
         if(tutorialStep == 21 || tutorialStep == 22 || tutorialStep == 23)
        {
            return MessageData.TutorialMessage[tutorialStep-6];
        }
        if(tutorialStep >= 25 && tutorialStep <= 30)
        {
            return MessageData.TutorialMessage[tutorialStep-8];
        }
        if(tutorialStep == 32 || tutorialStep == 33)
        {
            return MessageData.TutorialMessage[tutorialStep-9];
        }
        if(tutorialStep >= 35 && tutorialStep <= 39)
        {
            return MessageData.TutorialMessage[tutorialStep-10];
        }
        return string.Empty;
    }
    /// <summary>
    /// pos sets FairyImg's local position inside Fairy; the motion itself comes from playing
    /// RotateTutorial from the start.
    /// </summary>
    public void RotateFairy(Vector3 pos)
    {
        FairyImg.transform.localPosition = pos;
        Fairy.gameObject.SetActive(true);
        TutorialAnimator.enabled = true;
        TutorialAnimator.Play("RotateTutorial",0,0);
    }
    /// <summary>
    /// Places the hand at pos in local space and restarts the Hand animation from its first frame,
    /// so repeated calls replay it.
    /// </summary>
    public void ShowHand(Vector3 pos)
    {
        HandObj.transform.localPosition = pos;
        HandObj.SetActive(true);
        HandAnimator.enabled = true;
        HandAnimator.Play("Hand",0,0);
    }
    /// <summary>
    /// Only advances the step after the delay; unlike WaitBeforeNextStep it does not call InitStep.
    /// </summary>
    public IEnumerator WaitBeforeNextStepTutorial(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        NextStepTutorial();
    }
    /// <summary>
    /// Relies on TutorialStep values being consecutive: the current value plus one is cast straight
    /// back to the enum.
    /// </summary>
    public void NextStepTutorial()
    {
        int nextStep = (int)DungeonGameManager.Instance.Tutorial + 1;
        DungeonGameManager.Instance.Tutorial = (TutorialStep)nextStep;
    }
    /// <summary>
    /// Step ThirtyFive plays ChangeFairyForHeader; step ThirtySix uses the Repeat variant below.
    /// Both reset Fairy to the origin first.
    /// </summary>
    public void ShowFairyInSwordShieldFairy()
    {
        Fairy.SetActive(true);
        Fairy.transform.localPosition = Vector3.zero;
        TutorialAnimator.enabled = true;
        TutorialAnimator.Play("ChangeFairyForHeader",0,0);
    }
    public void ShowFairyInSwordShieldFairyRepeat()
    {
        Fairy.SetActive(true);
        Fairy.transform.localPosition = Vector3.zero;
        TutorialAnimator.enabled = true;
        TutorialAnimator.Play("ChangeFairyForHeaderRepeat",0,0);
    }
    public void HideHand()
    {
        HandObj.gameObject.SetActive(false);
    }
}
