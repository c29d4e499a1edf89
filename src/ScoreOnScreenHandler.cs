using UnityEngine;
using System;

/// <summary>
/// The enemy score popup, run like ScoreHandler's popups: START_FADE_IN shows the text at full
/// alpha and twice its base size (x and y), it shrinks back to its base size at 4/3 of the base
/// per second (0.75 s, the combo popup's 2 units/s on its 1.5 base), then shrinks to nothing at
/// twice its base per second while the alpha drops 3 per second (0.5 s), and is switched off.
/// The text itself is set by the caller before Init.
/// </summary>
[Serializable]
public class ScoreOnScreenHandler : MonoBehaviour {

	[System.NonSerialized]
	public static int START_FADE_IN = 1;

	private static int NONE = -1;
	private static int FADE = 2;

	private static float START_FACTOR = 2f;
	private static float SCALE_DOWN_SPEED = 4f / 3f;
	private static float FADE_SCALE_SPEED = 2f;
	private static float FADE_ALPHA_SPEED = 3f;

	private int state = NONE;
	private float scaleFactor = 1f;
	private Vector3 baseScale;
	private bool baseTaken;
	private Transform eTransform;
	private Renderer textRenderer;

	/// <summary>
	/// Any mode other than START_FADE_IN clears the popup.
	/// </summary>
	public virtual void Init(int mode) {
		TakeBase();
		if(mode == START_FADE_IN) {
			enabled = true;
			gameObject.SetActive(true);
			if(textRenderer != null) textRenderer.enabled = true;
			SetAlpha(1f);
			SetFactor(START_FACTOR);
			state = START_FADE_IN;
		}
		else Clear();
	}

	public virtual void Update() {
		float actDeltaTime;
		if(Time.deltaTime <= 1f/16f) actDeltaTime = Time.deltaTime; else actDeltaTime = 1f/16f;

		if(state == START_FADE_IN) {
			SetFactor(scaleFactor - actDeltaTime * SCALE_DOWN_SPEED);
			// Snaps to the base size so the fade always starts from the same size.
			if(scaleFactor <= 1f) {
				SetFactor(1f);
				state = FADE;
			}
		}
		else if(state == FADE) {
			SetFactor(scaleFactor - actDeltaTime * FADE_SCALE_SPEED);
			if(textRenderer != null) SetAlpha(textRenderer.material.color.a - actDeltaTime * FADE_ALPHA_SPEED);
			if(scaleFactor <= 0) {
				SetFactor(0);
				SetAlpha(0);
				state = NONE;
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Stops the popup and switches it off. It is left transparent, so the HUD switching the
	/// object back on does not bring an old score back.
	/// </summary>
	public virtual void Clear() {
		TakeBase();
		enabled = false;
		state = NONE;
		SetAlpha(0);
		SetFactor(1f);
		gameObject.SetActive(false);
	}

	// The base scale is read the first time the popup is used and kept from then on, since the
	// popup itself changes the scale.
	private void TakeBase() {
		if(eTransform == null) eTransform = transform;
		if(textRenderer == null) textRenderer = renderer;
		if(!baseTaken) {
			baseScale = eTransform.localScale;
			scaleFactor = 1f;
			baseTaken = true;
		}
	}

	private void SetFactor(float factor) {
		scaleFactor = factor;
		eTransform.localScale = new Vector3(baseScale.x * factor, baseScale.y * factor, baseScale.z);
	}

	private void SetAlpha(float alpha) {
		if(textRenderer == null) return;
		if(alpha < 0) alpha = 0;
		Color c = textRenderer.material.color;
		c.a = alpha;
		textRenderer.material.color = c;
	}
}
