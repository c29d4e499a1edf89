using UnityEngine;
using System;

/// <summary>
/// Fades a text in or out through the alpha of its material colour; the colour's other channels
/// are left as the caller set them. A fade-in shows the text from alpha 0 to 1 and ends at DONE,
/// which holds until Clear(); a fade-out takes the alpha down to 0, hides the renderer and ends
/// at NONE. Both run at 3 alpha per second (about 0.33 s from one end to the other), the fade
/// rate of the score popups. Nothing here checks gameInPause: the pause, game-over and missions
/// titles fade while the game is paused.
/// </summary>
[Serializable]
public class SimpleTextHandler : MonoBehaviour {

	[System.NonSerialized]
	public static int NONE = -1;
	[System.NonSerialized]
	public static int START_FADE_IN = 1;
	[System.NonSerialized]
	public static int START_FADE_OUT = 2;
	[System.NonSerialized]
	public static int DONE = 3;

	private static float FADE_SPEED = 3f;

	[HideInInspector]
	public int state = NONE;

	private Renderer textRenderer;

	/// <summary>
	/// mode is START_FADE_IN or START_FADE_OUT; any other value clears the handler.
	/// </summary>
	public virtual void Init(int mode) {
		if(textRenderer == null) textRenderer = renderer;
		if(mode == START_FADE_IN) {
			enabled = true;
			gameObject.SetActive(true);
			if(textRenderer != null) textRenderer.enabled = true;
			// Every fade-in starts from invisible, so a text shown again flashes in again.
			SetAlpha(0);
			state = START_FADE_IN;
		}
		else if(mode == START_FADE_OUT) {
			enabled = true;
			// Starts from the current alpha, so a fade-out may cut a fade-in short.
			state = START_FADE_OUT;
		}
		else Clear();
	}

	public virtual void Update() {
		float actDeltaTime;
		if(Time.deltaTime <= 1f/16f) actDeltaTime = Time.deltaTime; else actDeltaTime = 1f/16f;

		if(state == START_FADE_IN) {
			float alpha = GetAlpha() + actDeltaTime * FADE_SPEED;
			if(alpha >= 1f) {
				SetAlpha(1f);
				state = DONE;
			}
			else SetAlpha(alpha);
		}
		else if(state == START_FADE_OUT) {
			float alpha = GetAlpha() - actDeltaTime * FADE_SPEED;
			if(alpha <= 0) {
				SetAlpha(0);
				if(textRenderer != null) textRenderer.enabled = false;
				state = NONE;
			}
			else SetAlpha(alpha);
		}
		// DONE holds until Clear(); NONE has nothing to do.
	}

	/// <summary>
	/// Back to NONE, leaving the text as it is: a text cleared at DONE stays shown (the pause,
	/// game-over and missions titles then pulse).
	/// </summary>
	public virtual void Clear() {
		enabled = false;
		state = NONE;
	}

	// A text with no renderer counts as fully shown and fades in no time.
	private float GetAlpha() {
		if(textRenderer == null) return state == START_FADE_OUT ? 0 : 1f;
		return textRenderer.material.color.a;
	}

	private void SetAlpha(float alpha) {
		if(textRenderer == null) return;
		Color c = textRenderer.material.color;
		c.a = alpha;
		textRenderer.material.color = c;
	}
}
