using UnityEngine;
using System;

/// <summary>
/// The splash logo: Init() shows the logo at alpha 0 and fades it in at 2 alpha per second (0.5 s,
/// the rate of the in-game fade from black), holds it for 1.5 s and ends at DONE, about 2 s in
/// all. DONE holds, with the logo still shown, until Clear(); the loop then covers the screen
/// with black and leaves the splash.
/// </summary>
[Serializable]
public class LogoEffectHandler : MonoBehaviour {

	[System.NonSerialized]
	public static int DONE = 3;

	private static int NONE = -1;
	private static int FADE_IN = 1;
	private static int HOLD = 2;

	private static float FADE_SPEED = 2f;
	private static float HOLD_TIME = 1.5f;

	[HideInInspector]
	public int state = NONE;

	private float holdTimer;
	private Renderer logoRenderer;

	public virtual void Init() {
		if(logoRenderer == null) logoRenderer = renderer;
		enabled = true;
		gameObject.SetActive(true);
		if(logoRenderer != null) logoRenderer.enabled = true;
		SetAlpha(0);
		holdTimer = 0;
		state = FADE_IN;
	}

	public virtual void Update() {
		float actDeltaTime;
		if(Time.deltaTime <= 1f/16f) actDeltaTime = Time.deltaTime; else actDeltaTime = 1f/16f;

		if(state == FADE_IN) {
			float alpha = 1f;
			if(logoRenderer != null) alpha = logoRenderer.material.color.a + actDeltaTime * FADE_SPEED;
			if(alpha >= 1f) {
				SetAlpha(1f);
				state = HOLD;
			}
			else SetAlpha(alpha);
		}
		else if(state == HOLD) {
			holdTimer += actDeltaTime;
			if(holdTimer >= HOLD_TIME) state = DONE;
		}
		// DONE holds until Clear().
	}

	/// <summary>
	/// Back to NONE with the logo switched off, at full alpha for the next time.
	/// </summary>
	public virtual void Clear() {
		if(logoRenderer == null) logoRenderer = renderer;
		enabled = false;
		state = NONE;
		holdTimer = 0;
		SetAlpha(1f);
		gameObject.SetActive(false);
	}

	private void SetAlpha(float alpha) {
		if(logoRenderer == null) return;
		Color c = logoRenderer.material.color;
		c.a = alpha;
		logoRenderer.material.color = c;
	}
}
