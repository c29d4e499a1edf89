/*
 * Shows a camera-facing hit flash that fades in and then out. InitElement places the object half a
 * unit in front of the main camera with a random roll and zero alpha. Update then fades it in,
 * switches to DEAD, fades it out and frees it. isFree and the active flag let a pool reuse the
 * instance, and the transform and renderer are cached on the first InitElement.
 */
using System;
using UnityEngine;

[Serializable]
public class FxPlayerHitHandler : MonoBehaviour
{
	[NonSerialized]
	private static int LIVE;

	public int state = LIVE;

	private int subState = NONE;

	private Color fxColor;

	private float deadTimer;

	private float rndRot;

	[NonSerialized]
	private static int NONE = -1;

	[NonSerialized]
	public static int DEAD = LIVE + 1;

	[NonSerialized]
	private static float ROTATE_SPEED = 500f;

	[NonSerialized]
	private static float DISTANCE_FROM_CAMERA = 0.5f;

	[NonSerialized]
	private static float DEAD_TIMER_TTL = 2f;

	[NonSerialized]
	private static float FADE_OUT_TTL = 1f;

	private Vector3 tmpVec = Vector3.zero;

	public bool isFree;

	private Transform objectTransform;

	private Renderer objectRenderer;

	public virtual void InitElement()
	{
		if (objectTransform == null)
		{
			objectTransform = transform;
			objectRenderer = renderer;
		}
		gameObject.SetActive(true);
		isFree = false;
		state = LIVE;
		objectTransform.position = Camera.main.transform.position + Camera.main.transform.forward * DISTANCE_FROM_CAMERA;
		rndRot = UnityEngine.Random.Range(0f, 360f);
		fxColor = objectRenderer.material.GetColor("_TintColor");
		fxColor.a = 0f;
		deadTimer = 0f;
	}

	public virtual void FreeElement()
	{
		isFree = true;
		gameObject.SetActive(false);
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		// Frame time is capped at 0.0625 s, so after a hitch alpha moves by at most 0.125 in one
		// frame.
		if (deltaTime > 0.0625f)
		{
			deltaTime = 0.0625f;
		}
		// Player death forces the fade-out from either phase.
		if (PlayerHandler.state == PlayerHandler.DEAD && state != DEAD)
		{
			state = DEAD;
		}
		if (state == LIVE)
		{
			objectTransform.LookAt(Camera.main.transform);
			tmpVec = objectTransform.localEulerAngles;
			tmpVec.z = rndRot;
			objectTransform.localEulerAngles = tmpVec;
			// Alpha rises 2 per second, so the flash is fully opaque after 0.5 s and then turns
			// DEAD.
			fxColor.a = Mathf.Clamp(fxColor.a + 2f * deltaTime, 0f, 1f);
			objectRenderer.material.SetColor("_TintColor", fxColor);
			if (fxColor.a >= 1f)
			{
				state = DEAD;
			}
		}
		else
		{
			if (state == DEAD)
			{
				objectTransform.LookAt(Camera.main.transform);
				tmpVec = objectTransform.localEulerAngles;
				tmpVec.z = rndRot;
				objectTransform.localEulerAngles = tmpVec;
				deadTimer += deltaTime;
				// Freeing needs 2 s in DEAD and zero alpha. The fade-out takes only 0.5 s, so the
				// timer decides. The check runs before this frame's fade step.
				if (deadTimer >= DEAD_TIMER_TTL && fxColor.a <= 0f)
				{
					FreeElement();
				}
				fxColor.a = Mathf.Clamp(fxColor.a - 2f * deltaTime, 0f, 1f);
				objectRenderer.material.SetColor("_TintColor", fxColor);
			}
		}
	}

	public virtual void Main()
	{
	}
}
