using UnityEngine;
using System;

/// <summary>
/// Brings a menu screen in or takes it out by scaling its object (x and y; z is left alone).
/// A fade-in grows the screen from nothing to 'scale' times its base size at 'speed' base sizes
/// per second, settles back to the base size and goes back to NONE by itself (about 0.24 s with
/// 5 and 1.1). A fade-out shrinks it to 'scale' times its base size (0: gone) at 'speed' and
/// ends at DONE, which holds until Clear() (0.25 s with 4). Nothing here checks gameInPause:
/// the pause, game-over and missions screens come and go while the game is paused.
/// </summary>
[Serializable]
public class ScreenTransition : MonoBehaviour {

	[System.NonSerialized]
	public static int NONE = -1;
	[System.NonSerialized]
	public static int START_FADE_IN = 1;
	[System.NonSerialized]
	public static int START_FADE_OUT = 2;
	[System.NonSerialized]
	public static int DONE = 3;

	[HideInInspector]
	public int state = NONE;

	private float transitionSpeed;
	private float targetFactor;
	private float overshootFactor;
	private bool overshootReached;
	// Current size as a multiple of the base scale.
	private float scaleFactor = 1f;
	private Vector3 baseScale;
	private bool baseTaken;
	private Transform eTransform;

	/// <summary>
	/// mode is START_FADE_IN or START_FADE_OUT; any other value clears the transition.
	/// </summary>
	public virtual void Init(int mode, float speed, float scale) {
		TakeBase();
		if(mode == START_FADE_IN) {
			enabled = true;
			gameObject.SetActive(true);
			transitionSpeed = speed;
			// An overshoot below the base size would only make the screen stop short.
			if(scale < 1f) overshootFactor = 1f; else overshootFactor = scale;
			overshootReached = false;
			SetFactor(0);
			state = START_FADE_IN;
		}
		else if(mode == START_FADE_OUT) {
			enabled = true;
			transitionSpeed = speed;
			// Starts from wherever the screen is, so a fade-out may cut a fade-in short.
			if(scale < 0) targetFactor = 0; else targetFactor = scale;
			state = START_FADE_OUT;
		}
		else Clear();
	}

	/// <summary>
	/// 1 puts the screen at the start of a fade-in (scaled to nothing), so that a later
	/// Init(START_FADE_IN, ...) brings it in; any other value puts it in place at its base size.
	/// </summary>
	public virtual void SetStartPos(int pos) {
		TakeBase();
		if(pos == 1) SetFactor(0); else SetFactor(1f);
		state = NONE;
	}

	public virtual void Update() {
		float actDeltaTime;
		if(Time.deltaTime <= 1f/16f) actDeltaTime = Time.deltaTime; else actDeltaTime = 1f/16f;

		if(state == START_FADE_IN) {
			// A speed of zero or less would never arrive, so it finishes at once.
			if(transitionSpeed <= 0) {
				SetFactor(1f);
				state = NONE;
			}
			else if(!overshootReached) {
				SetFactor(scaleFactor + transitionSpeed * actDeltaTime);
				if(scaleFactor >= overshootFactor) {
					SetFactor(overshootFactor);
					overshootReached = true;
				}
			}
			else {
				SetFactor(scaleFactor - transitionSpeed * actDeltaTime);
				if(scaleFactor <= 1f) {
					// Snaps onto the base size so the screen always ends exactly in place.
					SetFactor(1f);
					state = NONE;
				}
			}
		}
		else if(state == START_FADE_OUT) {
			if(transitionSpeed <= 0) {
				SetFactor(targetFactor);
				state = DONE;
			}
			else if(scaleFactor > targetFactor) {
				SetFactor(scaleFactor - transitionSpeed * actDeltaTime);
				if(scaleFactor <= targetFactor) {
					SetFactor(targetFactor);
					state = DONE;
				}
			}
			else {
				SetFactor(scaleFactor + transitionSpeed * actDeltaTime);
				if(scaleFactor >= targetFactor) {
					SetFactor(targetFactor);
					state = DONE;
				}
			}
		}
		// DONE holds until Clear(); NONE has nothing to do.
	}

	/// <summary>
	/// Back to NONE. The screen keeps the size the transition left it at (gone after a fade-out),
	/// so it does not flash back before the caller hides it; the next fade-in starts from nothing
	/// anyway.
	/// </summary>
	public virtual void Clear() {
		enabled = false;
		state = NONE;
		overshootReached = false;
	}

	// The base scale is read the first time the screen is used, after the loop has adjusted the
	// menus to the screen (AdjustUIToCurrentScreen runs in LoopHandler.Awake), and is kept from
	// then on.
	private void TakeBase() {
		if(eTransform == null) eTransform = transform;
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
}
