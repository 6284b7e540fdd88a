/*
 * Plays the ending cutscene as a four-step sequence, with StepOpen as the current step and
 * IsCanTap controlling when taps count. Step 1 chains LeanTween callbacks: the cooker slides in,
 * the item grows, the king bobs, the cooker changes animation, and the top message appears. Taps
 * go through ChangeOpenStep. A tap in step 1 starts step 2, which fades to black, swaps the scene
 * groups and moves straight on to step 3. Each tap in step 3 shows the next center message. Step 4
 * fades in the end graphics and the fairy, and its tap runs the close callback, opens the store
 * address and hides the window.
 */
using UnityEngine;
using System.Collections;

public class EndingWindow : MonoBehaviour {
	public GameObject King, Item, Cooker;
	public Animator CookerAnimator;
	public UnityEngine.UI.Image Background, TheEnd, EndEye;
	public SpecialText TopMessage, CenterMessage;
	public int StepOpen;
	int centerMessageStep;
	public bool IsCanTap;
	CallWhenHideOpenWindow callbackWhenClose;
	public GameObject EndGroupObj, EndGroup01Obj;
	public GameObject FairyObj;
	public float MoveCharacterTime = 1.2f;

	void Start () {
		
	}

	public void InitPopup(CallWhenHideOpenWindow callback = null) {
		gameObject.SetActive(true);

		EndGroupObj.SetActive(true);
		EndGroup01Obj.SetActive(false);

		TheEnd.gameObject.SetActive(false);
		EndEye.gameObject.SetActive(false);

		FairyObj.SetActive(false);

		callbackWhenClose = callback;
		InitStepOne();

		// Set after InitStepOne, so the background starts almost transparent for each new run.
		Background.color = new Color(0f, 0f, 0f, 0.01f);
	}

	public void InitStepOne() {
		StepOpen = 1;
		IsCanTap = false;
		centerMessageStep = 0;
		Cooker.SetActive(true);
		TopMessage.transform.parent.gameObject.SetActive(false);
		CenterMessage.transform.parent.gameObject.SetActive(false);

		RunCookerAnimation("OpenPlayerRun");

		// Each step-1 stage starts the next from its setOnComplete, so the order holds with no
		// timers until ChangeSoilderToCooker.
		LeanTween.moveLocalY(Cooker, 0f, MoveCharacterTime).setOnComplete(ShowItem);
	}

	public void ShowItem() {
		Item.gameObject.SetActive(true);
		Item.transform.localScale = Vector3.one * 0.01f;

		LeanTween.scale(Item, Vector3.one, 0.3f).setOnComplete(RunKingAnimation);
	}

	public void RunKingAnimation() {
		LeanTween.moveLocalY(King, 300f, 0.2f).setOnComplete(KingBackToStartPos);
	}

	public void KingBackToStartPos() {
		LeanTween.moveLocalY(King, 240f, 0.2f).setOnComplete(ChangeSoilderToCooker);
	}

	public void ChangeSoilderToCooker() {
		RunCookerAnimation("CookerChange");
		// Invoke looks the method up by its string name, so renaming FinishStepOne would silently
		// stop the sequence.
		Invoke("FinishStepOne", 0.5f);
	}

	public void FinishStepOne() {
		RunCookerAnimation("CookerRun");

		InitTopMessage(MessageData.EndingTopMessage[0]);
		IsCanTap = true;
	}

	public void InitStepTwo() {
		StepOpen = 2;
		IsCanTap = false;

		TopMessage.transform.parent.gameObject.SetActive(false);

		// FinishStepTwo runs only after the fade to full black, so the group swap happens behind
		// the black screen.
		FadeInBlackBackground(FinishStepTwo, 1f);
	}

	public void FinishStepTwo() {
		EndGroupObj.SetActive(false);
		EndGroup01Obj.SetActive(true);

		Color eyeColor = Color.white;
		eyeColor.a = 0.1f;
		EndEye.color = eyeColor;
		EndEye.gameObject.SetActive(true);

		InitStepThree();
	}

	public void InitStepThree() {
		StepOpen = 3;
		IsCanTap = false;

		FadeOutBlackBackground();

		ChangeCenterMessage();
	}

	public void ChangeCenterMessage() {
		// Only indexes below the last one are shown by tapping. With a length of 4, taps show
		// indexes 0, 1 and 2, and the next tap moves to step 4.
		if (centerMessageStep < MessageData.EndingCenterMessage.Length - 1) {
			StartCoroutine(ShowEndingMessage());
		}
		else {
			FinishStepThree();
		}
	}

	public void FinishStepThree() {
		InitStepFour();
	}

	public void InitStepFour() {
		StepOpen = 4;
		IsCanTap = false;
		CenterMessage.transform.parent.gameObject.SetActive(false);

		ShowTheEnd();
	}

	public void ShowTheEnd() {
		Color color = TheEnd.color;
		color.a = 0.01f;
		TheEnd.color = color;

		TheEnd.gameObject.SetActive(true);

		Color eyeColor = Color.white;
		eyeColor.a = 0.01f;
		EndEye.color = eyeColor;

		// Color is a struct, so each lambda changes its own captured copy and writes it back on
		// every update. The TheEnd fade takes 0.5 s and its completion sets up step 4's input. The
		// eye fade runs 1 s and the background darkens only to 0.6.
		LeanTween.value(Background.gameObject, 0.01f, 1f, 0.5f).setOnUpdate((float val) => {
			color.a = val;
			TheEnd.color = color;
		}).setOnComplete(FinishShowTheEnd);

		LeanTween.value(EndEye.gameObject, 0.01f, 1f, 1f).setOnUpdate( (float val) => {
			eyeColor.a = val;
			EndEye.color = eyeColor;
		});

		FadeInBlackBackground(null, 0.6f);
	}

	public void FinishShowTheEnd() {
		InitCenterMessage(MessageData.EndingCenterMessage[3]);
		FinishStepFour();
		FairyObj.SetActive(true);
	}

	public void FinishStepFour() {
		IsCanTap = true;
	}

	public void RunCookerAnimation(string animationName) {
		CookerAnimator.Play(animationName, 0, 0f);
	}

	public IEnumerator ShowEndingMessage() {
		CenterMessage.transform.parent.gameObject.SetActive(false);
		IsCanTap = false;
		yield return new WaitForSeconds(0.5f);
		// Clamps the index so a late call cannot read past the array.
		if (centerMessageStep > MessageData.EndingCenterMessage.Length - 1) centerMessageStep = MessageData.EndingCenterMessage.Length - 1;
		InitCenterMessage(MessageData.EndingCenterMessage[centerMessageStep]);
		centerMessageStep++;
		// Tapping stays blocked until one second after the message appears.
		yield return new WaitForSeconds(1f);

		IsCanTap = true;
	}

	public void FadeInBlackBackground(System.Action callback, float alpha = 1f) {
		Color color = Background.color;
		color.a = 0.01f;

		Background.color = color;
		Background.gameObject.SetActive(true);

		// The fade always starts from 0.01 and reaches the given alpha over 0.5 s; the callback
		// may be null.
		LeanTween.value(Background.gameObject, 0.01f, alpha, 0.5f).setOnUpdate((float val) => {
			color.a = val;
			Background.color = color;
		}).setOnComplete(callback);
	}

	public void FadeOutBlackBackground() {
		Color color = Background.color;

		Background.gameObject.SetActive(true);

		// Keeps the background's current RGB and only lowers alpha from 1 to 0.01.
		LeanTween.value(Background.gameObject, 1f, 0.01f, 0.5f).setOnUpdate((float val) => {
			color.a = val;
			Background.color = color;
		});
	}

	public void ChangeOpenStep() {
		// Step 2 has no tap branch; it advances only through its fade callback.
		if (!IsCanTap) return;

		if (StepOpen == 1) {
			InitStepTwo();
		}
		else if (StepOpen == 3) {
			ChangeCenterMessage();
		}
		else if (StepOpen == 4) {
			if (callbackWhenClose != null) callbackWhenClose();
			Application.OpenURL(GameDataParamater.ANDROID_STORE_URL);
			gameObject.SetActive(false);
		}
	}

	public void InitTopMessage(string text) {
		TopMessage.ShowText(text, 0.1f);
		TopMessage.transform.parent.gameObject.SetActive(true);
	}

	public void InitCenterMessage(string text) {
		CenterMessage.ShowText(text, 0.1f);
		CenterMessage.transform.parent.gameObject.SetActive(true);
	}

}
