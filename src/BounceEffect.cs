using UnityEngine;
using System;

/// <summary>
/// Makes an object bounce by its scale (x and y) to draw the eye: the scale hops from its base
/// size up to 1.2 times it and back, one hop every π/4 s (about 0.79 s), the ±0.2 at 4 radians
/// per second of the title's pulse taken as |sin|. It bounces from Init() until Clear(), which
/// puts the base size back, or until the object is switched off (the next Init() starts again
/// from the base size). Nothing here checks gameInPause: the save-me panel bounces on the
/// game-over screen, while the game is paused.
/// </summary>
[Serializable]
public class BounceEffect : MonoBehaviour {

	private static float BOUNCE_HEIGHT = 0.2f;
	private static float BOUNCE_SPEED = 4f;
	// One hop lasts π / BOUNCE_SPEED seconds; the clock wraps there so it never grows large.
	private static float HOP_TIME = 3.14159265f / BOUNCE_SPEED;

	private static int NONE = -1;
	private static int BOUNCING = 1;

	private int state = NONE;
	private float angleRot;
	private Vector3 baseScale;
	private bool baseTaken;
	private Transform eTransform;

	public virtual void Init() {
		TakeBase();
		enabled = true;
		angleRot = 0;
		eTransform.localScale = baseScale;
		state = BOUNCING;
	}

	public virtual void Update() {
		float actDeltaTime;
		if(Time.deltaTime <= 1f/16f) actDeltaTime = Time.deltaTime; else actDeltaTime = 1f/16f;

		if(state == BOUNCING) {
			angleRot += actDeltaTime;
			if(angleRot >= HOP_TIME) angleRot -= HOP_TIME;
			float hop = Mathf.Sin(angleRot * BOUNCE_SPEED);
			if(hop < 0) hop = -hop;
			float factor = 1f + hop * BOUNCE_HEIGHT;
			eTransform.localScale = new Vector3(baseScale.x * factor, baseScale.y * factor, baseScale.z);
		}
	}

	public virtual void Clear() {
		TakeBase();
		enabled = false;
		state = NONE;
		angleRot = 0;
		eTransform.localScale = baseScale;
	}

	// The base scale is read the first time the effect is used and kept from then on, since the
	// bounce itself changes the scale.
	private void TakeBase() {
		if(eTransform == null) eTransform = transform;
		if(!baseTaken) {
			baseScale = eTransform.localScale;
			baseTaken = true;
		}
	}
}
