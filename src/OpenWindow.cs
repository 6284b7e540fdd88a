/*
 * Plays a tap-driven opening scene as a numbered sequence of steps. StepOpen records the current
 * step, and IsCanTap gates ChangeOpenStep so a tap only advances from steps 1, 4 and 5, and only
 * once their animations settle. Each step starts its animations, tweens or fades and chains to the
 * next method through LeanTween completion callbacks or Invoke delays, so steps 2, 3 and 6 run on
 * without input. InitPopup must be called first, since it activates the object and stores the
 * close callback that HideOpenObject invokes before deactivating at the end of step 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenWindow : MonoBehaviour
{
	public GameObject		SoldierParent;
	public Animator[]		SoldierAnimator;
	public GameObject		General;
	public Animator			GeneralAnimator;
	public GameObject		Cooker;
	public Animator			CookerAnimator;
	public Image			Background;
	/// <summary>
	/// Seconds for each character walk tween; steps 2, 5 and 6 all use it.
	/// </summary>
	public float		MoveCharacterTime = 1.5f;
	
	public SpecialText	TopMessage;
	public SpecialText	CenterMessage;
	public GameObject	OpenGroupObj;
	
	/// <summary>
	/// Current step number, which ChangeOpenStep reads to choose the next step.
	/// </summary>
	public int StepOpen;
	public bool IsCanTap;
	private CallWhenHideOpenWindow	callbackWhenClose;
	
	
	public void InitPopup (CallWhenHideOpenWindow callback)
	{
		this.gameObject.SetActive(true);
		this.callbackWhenClose = callback;
		this.InitStepOne();
	}
	
	public void InitStepOne ()
	{
		this.StepOpen	= 1;
		this.Cooker.SetActive(false);
		this.General.SetActive(true);
		this.SoldierParent.SetActive(true);
		this.RunGeneral("GeneralBack");
		this.RunSoilder("SoldierBack");
		// Invoke looks methods up by their name string, so renaming FinishStepOne or any other
		// Invoke target silently stops the sequence.
		Invoke("FinishStepOne", 0.5f);
	}
	
	public void FinishStepOne ()
	{
		this.InitTopMessage(MessageData.OpenTopMessage[0]);
		this.IsCanTap	= true;
	}
	
	
	public void InitStepTwo ()
	{
		this.StepOpen	= 2;
		// Cleared before the walk starts so a tap during the tween cannot restart step two; taps
		// stay blocked through step three until step four sets the flag again.
		this.IsCanTap	= false;
		this.Cooker.SetActive(false);
		this.General.SetActive(true);
		this.RunGeneral("GeneralFront");
		this.RunSoilder("SoldierFront");
		// The general walks to local y -450, then FinishStepTwo hides it and starts the fade of
		// step three.
		LeanTween.moveLocalY(General, -450, this.MoveCharacterTime).setOnComplete( this.FinishStepTwo );
	}
	
	public void FinishStepTwo ()
	{
		this.General.SetActive(false);
		this.InitStepThree();
	}
	
	
	public void InitStepThree ()
	{
		this.StepOpen	= 3;
		// Hides the top message bubble through its parent so it is not left showing during the
		// fade.
		this.TopMessage.transform.parent.gameObject.SetActive(false);
		this.FadeInBlackBackground(this.FinishInitStepThree);
	}
	
	public void FinishInitStepThree ()
	{
		this.SoldierParent.SetActive(false);
		this.FadeOutBlackBackground(this.InitStepFour);
	}
	
	
	public void InitStepFour ()
	{
		this.StepOpen	= 4;
		// Step four shows the first center-message text in the top message slot, with isNormal
		// false lowering it to y 23.
		this.InitTopMessage( MessageData.OpenCenterMessage[0], false );
		this.IsCanTap	= true;
	}
	
	
	public void InitStepFive ()
	{
		this.StepOpen	= 5;
		this.IsCanTap	= false;
		this.TopMessage.transform.parent.gameObject.SetActive(false);
		this.Cooker.SetActive(true);
		this.RunCookerAnimation("CookerRun");
		// The cooker walks up to local y 120. On completion it waits 0.2 s and plays CookerChange,
		// then waits 0.5 s, switches to OpenPlayerRun and shows the second top message, and
		// re-enables taps 0.3 s later.
		LeanTween.moveLocalY(Cooker, 120, this.MoveCharacterTime).setOnComplete( this.FinishMoveCookerToKing );
	}
	
	public void FinishMoveCookerToKing ()
	{
		Invoke("CookerChangeToSoilder", 0.2f);
	}
	
	public void CookerChangeToSoilder ()
	{
		this.RunCookerAnimation("CookerChange");
		Invoke("FinishCookerChangeAnimation", 0.5f);
	}
	
	public void FinishCookerChangeAnimation ()
	{
		this.RunCookerAnimation("OpenPlayerRun");
		this.InitTopMessage( MessageData.OpenTopMessage[1] );
		Invoke("FinishStepFive", 0.3f);
	}
	
	public void FinishStepFive ()
	{
		this.IsCanTap	= true;
	}
	
	public void InitStepSix ()
	{
		this.StepOpen	= 6;
		this.IsCanTap	= false;
		this.RunCookerAnimation("OpenPlayerRunFront");
		LeanTween.moveLocalY(Cooker, -450, this.MoveCharacterTime).setOnComplete( this.FinishStepSix );
	}
	
	public void FinishStepSix ()
	{
		this.Cooker.SetActive(false);
		this.TopMessage.transform.parent.gameObject.SetActive(false);
		// In the final fade the screen goes black and OpenGroupObj is hidden while covered. The
		// background then fades back before HideOpenObject runs the close callback.
		this.FadeInBlackBackground(this.ShowBlackBackgroundWhenFinish);
	}
	
	public void ShowBlackBackgroundWhenFinish ()
	{
		this.OpenGroupObj.SetActive(false);
		this.FadeOutBlackBackground(this.HideOpenObject);
	}
	
	
	
	public void HideOpenObject ()
	{
		if( this.callbackWhenClose != null)
		{
			this.callbackWhenClose.Invoke();
		}
		this.gameObject.SetActive(false);
	}
	
	
	public void RunSoilder ( string animationName)
	{
		for( int i = 0; i < this.SoldierAnimator.Length; ++i)
		{
			// Layer 0 at normalized time 0 restarts the state from its first frame, even if that
			// state is already playing.
			this.SoldierAnimator[i].Play(animationName, 0, 0);
		}
	}
	
	public void RunGeneral ( string animationName )
	{
		this.GeneralAnimator.Play(animationName, 0, 0);
	}
	
	public void RunCookerAnimation ( string animationName )
	{
		this.CookerAnimator.Play( animationName, 0, 0);
	}
	
	
	
	public void FadeInBlackBackground ( System.Action callback )
	{
		// Works on a local copy of the color so only alpha changes; the RGB values stay as set on
		// the Image.
		Color backgroundColor	= this.Background.color;
		backgroundColor.a	= 0.01f;
		this.Background.color	= backgroundColor;
		this.Background.gameObject.SetActive(true);
		
		// Alpha rises from 0.01 to 1 over one second, then the callback runs.
		LeanTween.value( this.Background.gameObject, 0.01f, 1.0f, 1f ).setOnUpdate( val =>
			{
				backgroundColor.a	= val;
				this.Background.color	= backgroundColor ;
		}).setOnComplete( callback );
	}
	
	public void FadeOutBlackBackground ( System.Action callback )
	{
		Color backgroundColor	= this.Background.color;
		// The background object is left active at alpha 0.01 when the fade ends.
		this.Background.gameObject.SetActive(true);
		LeanTween.value( this.Background.gameObject, 1.0f, 0.01f, 1f ).setOnUpdate( val =>
			{
				backgroundColor.a	= val;
				this.Background.color	= backgroundColor ;
		}).setOnComplete( callback );
	}
	
	
	public void ChangeOpenStep ()
	{
		// Returns silently while an animation runs. IsCanTap is true only in steps 1, 4 and 5, the
		// three steps the branches below handle.
		if( !IsCanTap )
		{
			return;	
		}
		Singleton<SoundManager>.Instance.PlaySE( SoundName.TAP_SUCCESS );
		if( this.StepOpen == 1)
		{
			this.InitStepTwo();	
		}
		else if( this.StepOpen == 4)
		{
			this.InitStepFive();
		}
		else if( this.StepOpen == 5)
		{
			this.InitStepSix();
		}
	}
	
	
	public void InitTopMessage ( string text, bool isNormal = true)
	{
		this.TopMessage.ShowText(text, 0.1f);
		this.TopMessage.transform.parent.gameObject.SetActive(true);
		// With isNormal the text sits at y 47; with false it sits at y 23, as step four uses.
		if( isNormal )
		{
			this.TopMessage.transform.localPosition = new Vector3(-190, 47, 0);
		}
		else
		{
			this.TopMessage.transform.localPosition = new Vector3(-190, 23, 0);
		}
	}
	
	public void InitCenterMessage ( string text )
	{
		this.CenterMessage.ShowText(text, 0.1f);
		this.CenterMessage.transform.parent.gameObject.SetActive(true);
	}
}
