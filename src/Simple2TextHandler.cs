using UnityEngine;
using System;

/// <summary>
/// The stage's start notification, run like ScoreHandler's combo popup: TYPE_NOTIFY_01 shows the
/// text at full alpha and 2.5 times its base size (x and y), it shrinks back to its base size at
/// 4/3 of the base per second (1.125 s), then fades at 3 alpha per second while shrinking at
/// twice its base per second (0.33 s), is switched off and ends at DONE, which holds until
/// Clear(): about 1.5 s in all. The stage waits for DONE before the player moves. Like
/// StageHandler, which drives it, it stands still while the game is paused.
/// </summary>
[Serializable]
public class Simple2TextHandler : MonoBehaviour {

	[System.NonSerialized]
	public static int TYPE_NOTIFY_01 = 0;
	[System.NonSerialized]
	public static int DONE = 3;

	private static int NONE = -1;
	private static int SCALE_DOWN = 1;
	private static int FADE = 2;

	private static float START_FACTOR = 2.5f;
	private static float SCALE_DOWN_SPEED = 4f / 3f;
	private static float FADE_SCALE_SPEED = 2f;
	private static float FADE_ALPHA_SPEED = 3f;

	[HideInInspector]
	public int state = NONE;

	private float scaleFactor = 1f;
	private Vector3 baseScale;
	private bool baseTaken;
	private Transform eTransform;
	private Renderer textRenderer;

	/// <summary>
	/// TYPE_NOTIFY_01 is the only notification; any type runs it.
	/// </summary>
	public virtual void Init(int type) {
		TakeBase();
		enabled = true;
		gameObject.SetActive(true);
		if(textRenderer != null) textRenderer.enabled = true;
		SetAlpha(1f);
		SetFactor(START_FACTOR);
		state = SCALE_DOWN;
	}

	public virtual void Update() {
		if(LoopHandler.gameInPause) return;

		float actDeltaTime;
		if(Time.deltaTime <= 1f/16f) actDeltaTime = Time.deltaTime; else actDeltaTime = 1f/16f;

		if(state == SCALE_DOWN) {
			SetFactor(scaleFactor - actDeltaTime * SCALE_DOWN_SPEED);
			if(scaleFactor <= 1f) {
				SetFactor(1f);
				state = FADE;
			}
		}
		else if(state == FADE) {
			SetFactor(scaleFactor - actDeltaTime * FADE_SCALE_SPEED);
			float alpha = 0;
			if(textRenderer != null) alpha = textRenderer.material.color.a - actDeltaTime * FADE_ALPHA_SPEED;
			SetAlpha(alpha);
			// Ends when the text is gone either way: transparent or shrunk to nothing.
			if(alpha <= 0 || scaleFactor <= 0) {
				SetAlpha(0);
				if(scaleFactor < 0) SetFactor(0);
				state = DONE;
				gameObject.SetActive(false);
			}
		}
		// DONE holds until Clear().
	}

	/// <summary>
	/// Back to NONE with the text switched off and its base size and full alpha restored for the
	/// next stage.
	/// </summary>
	public virtual void Clear() {
		TakeBase();
		enabled = false;
		state = NONE;
		SetFactor(1f);
		SetAlpha(1f);
		gameObject.SetActive(false);
	}

	// The base scale is read the first time the text is used and kept from then on, since the
	// notification itself changes the scale.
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
