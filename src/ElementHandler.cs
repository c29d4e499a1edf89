/*
 * Pooled scenery pickup that the player collects by touching it. Start records the authored scale
 * and parks the object. InitElement places and activates it in BORN, and a player-layer trigger in
 * LIVE marks it DEAD for Update to free. Leaving the camera view after having been seen frees it
 * as well.
 */
using System;
using UnityEngine;

[Serializable]
public class ElementHandler : MonoBehaviour
{
	[NonSerialized]
	public static int NONE = -1;
	[NonSerialized]
	public static int BORN = 0;
	[NonSerialized]
	public static int LIVE = 1;
	[NonSerialized]
	public static int DEAD = 2;
	[NonSerialized]
	public static int BRICK_01 = 0;
	[NonSerialized]
	public static int BRICK_02 = 1;
	[NonSerialized]
	public static int BRICK_01_SCORE = 1;
	[NonSerialized]
	public static int BRICK_02_SCORE = 10;
	/// <summary>
	/// Pool flag: cleared by InitElement and set again by FreeElement.
	/// </summary>
	[HideInInspector]
	public bool isFree = true;
	[HideInInspector]
	public bool isVisible;
	[HideInInspector]
	public int state;
	private int subState;
	public int elementType;
	private Vector3 baseScale;
	private Vector3 dirVec;
	private float angleRot;
	private float currentAcc;
	private float currentSpeed;
	private Transform objectTransform;
	private Renderer objectRenderer;
	public Transform shadowTransform;

	public ElementHandler()
	{
		state = NONE;
		subState = NONE;
		elementType = NONE;
		baseScale = Vector3.zero;
		dirVec = Vector3.zero;
	}

	public virtual void LoadInGameAssets()
	{
	}

	public virtual void UnloadInGameAssets()
	{
	}

	public virtual void FreeElement()
	{
		isFree = true;
		isVisible = false;
		objectTransform.gameObject.SetActive(false);
	}

	public virtual void InitElement(Vector3 pos, Vector3 rot)
	{
		isFree = false;
		state = BORN;
		subState = NONE;
		dirVec = Vector3.zero;
		angleRot = 0f;
		currentAcc = 0f;
		currentSpeed = 0f;
		objectTransform.position = pos;
		objectTransform.localEulerAngles = rot;
		// Restores the scale recorded in Start, so Start must have run before the first
		// InitElement.
		objectTransform.localScale = baseScale;
		objectTransform.gameObject.SetActive(true);
	}

	public virtual void Start()
	{
		objectTransform = transform;
		objectRenderer = renderer;
		baseScale = objectTransform.localScale;
		LoadInGameAssets();
		FreeElement();
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		if (deltaTime > 0.0625f)
		{
			deltaTime = 0.0625f;
		}
		// BORN lasts one frame; LIVE lasts until the player touches the element (DEAD, freed the
		// next frame) or it leaves view after being seen.
		if (state == BORN)
		{
			state = LIVE;
			return;
		}
		if (state == LIVE)
		{
			return;
		}
		if (state == DEAD)
		{
			FreeElement();
		}
	}

	public virtual void OnBecameVisible()
	{
		if (!isVisible)
		{
			isVisible = true;
		}
	}

	public virtual void OnBecameInvisible()
	{
		// The isVisible check keeps an element that was never on screen, such as one placed
		// outside the view, from being freed here.
		if (isVisible)
		{
			FreeElement();
		}
	}

	public virtual void OnDestroy()
	{
		UnloadInGameAssets();
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Triggers are ignored outside LIVE.
		if (state != LIVE)
		{
			return;
		}
		int layer = other.gameObject.layer;
		if (layer == StageHandler.PLAYER)
		{
			// Update performs the free, so while the game is paused a collected element stays
			// active in DEAD.
			state = DEAD;
		}
	}
}
