/*
 * Drives a pooled projectile through three phases. InitElement places and aims the parent object,
 * resets the scale to zero and restarts both particle systems. Update then runs BORN (grow while
 * moving), LIVE (move up to a distance cap) and DEAD (slow down, shrink and fade the particles).
 * Movement and rotation act on the parent transform, while scale and the scrolling texture act on
 * this child. The parent's capsule collider is enabled on init and disabled on death, and
 * FreeElement deactivates the parent so the pool can reuse it.
 */
using System;
using UnityEngine;

[Serializable]
public class HolyArrowHandler : MonoBehaviour
{
	[NonSerialized]
	private static int BORN;

	private int state = BORN;

	private int subState = NONE;

	private float scaleToReach;

	private float speed;

	private Vector3 dirVec;

	private float distanceCovered;

	private CapsuleCollider parentCollider;

	[NonSerialized]
	private static int NONE = -1;

	[NonSerialized]
	private static int LIVE = BORN + 1;

	[NonSerialized]
	private static int DEAD = LIVE + 1;

	[NonSerialized]
	private static float SPEED = 20f;

	[NonSerialized]
	private static float SCALE_SPEED = 2f;

	[NonSerialized]
	private static float MAX_DISTANCE = 10f;

	private Vector3 tmpVec = Vector3.zero;

	public bool isFree;

	private Transform objectTransform;

	private Transform parentTransform;

	private Renderer objectRenderer;

	public ParticleSystem arrowParticles1;

	public ParticleSystem arrowParticles2;

	public virtual void InitElement(float x, float y, float z, Vector3 dir)
	{
		isFree = false;
		arrowParticles1.gameObject.SetActive(true);
		arrowParticles1.enableEmission = true;
		Color startColor = arrowParticles1.startColor;
		startColor.a = 1f;
		arrowParticles1.startColor = startColor;
		arrowParticles2.gameObject.SetActive(true);
		arrowParticles2.enableEmission = true;
		Color startColor2 = arrowParticles2.startColor;
		startColor2.a = 1f;
		arrowParticles2.startColor = startColor2;
		state = BORN;
		// References are looked up only once, so a reused instance must keep the same parent.
		if (objectTransform == null)
		{
			objectTransform = transform;
			parentTransform = objectTransform.parent;
			objectRenderer = transform.renderer;
			parentCollider = (CapsuleCollider)parentTransform.collider;
		}
		parentTransform.gameObject.SetActive(true);
		if (!parentCollider.enabled)
		{
			parentCollider.enabled = true;
		}
		dirVec = dir;
		float angle = Vector3.Angle(dirVec, parentTransform.forward);
		// A direction exactly opposite the current forward gets a plain 180° yaw, because the turn
		// between opposite vectors has no unique axis. Otherwise the 360-radian limit lets
		// RotateTowards reach dir in one step.
		if (Mathf.Approximately(angle, 180f))
		{
			parentTransform.Rotate(0f, 180f, 0f);
		}
		else
		{
			Vector3 targetDir = Vector3.RotateTowards(parentTransform.forward, dirVec, 360f, 0f);
			parentTransform.rotation = Quaternion.LookRotation(targetDir);
		}
		scaleToReach = 1f;
		speed = SPEED;
		distanceCovered = 0f;
		tmpVec.x = x;
		tmpVec.y = y;
		tmpVec.z = z;
		parentTransform.position = tmpVec;
		// Scale starts at zero so that BORN grows it in.
		tmpVec.x = (tmpVec.y = (tmpVec.z = 0f));
		objectTransform.localScale = tmpVec;
	}

	public virtual void FreeElement()
	{
		isFree = true;
		parentTransform.gameObject.SetActive(false);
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
		if (PlayerHandler.state == PlayerHandler.DEAD && state != DEAD)
		{
			state = DEAD;
		}
		if (state == BORN)
		{
			tmpVec = dirVec * speed;
			tmpVec = tmpVec * deltaTime;
			parentTransform.position = parentTransform.position + tmpVec;
			distanceCovered += Mathf.Sqrt(tmpVec.sqrMagnitude);
			// Scale grows 15 per second toward scaleToReach of 1, so BORN lasts about 0.07 s
			// before the scale is clamped to 1 and the state turns LIVE.
			tmpVec.x = objectTransform.localScale.x + 15f * deltaTime;
			tmpVec.y = (tmpVec.z = tmpVec.x);
			objectTransform.localScale = tmpVec;
			Vector2 mainTextureOffset = objectRenderer.material.mainTextureOffset;
			// The texture scrolls 1.8 units per second and is pulled back by 1 once past 1, so the
			// offset stays near 0 to 1.
			mainTextureOffset.x = objectRenderer.material.mainTextureOffset.x + deltaTime * 1.8f;
			objectRenderer.material.mainTextureOffset = mainTextureOffset;
			if (objectRenderer.material.mainTextureOffset.x > 1f)
			{
				Vector2 wrappedOffset = objectRenderer.material.mainTextureOffset;
				wrappedOffset.x = objectRenderer.material.mainTextureOffset.x - 1f;
				objectRenderer.material.mainTextureOffset = wrappedOffset;
			}
			if (objectTransform.localScale.x >= scaleToReach)
			{
				tmpVec.x = (tmpVec.y = (tmpVec.z = scaleToReach));
				objectTransform.localScale = tmpVec;
				state = LIVE;
			}
		}
		else
		{
			if (state == LIVE)
			{
				tmpVec = dirVec * speed;
				tmpVec = tmpVec * deltaTime;
				parentTransform.position = parentTransform.position + tmpVec;
				distanceCovered += Mathf.Sqrt(tmpVec.sqrMagnitude);
				// At 20 units per second, the 10-unit cap is reached after about 0.5 s of flight,
				// counting the distance moved in BORN.
				if (distanceCovered >= MAX_DISTANCE)
				{
					state = DEAD;
				}
				Vector2 mainTextureOffset = objectRenderer.material.mainTextureOffset;
				mainTextureOffset.x = objectRenderer.material.mainTextureOffset.x + deltaTime * 1.8f;
				objectRenderer.material.mainTextureOffset = mainTextureOffset;
				if (objectRenderer.material.mainTextureOffset.x > 1f)
				{
					Vector2 wrappedOffset = objectRenderer.material.mainTextureOffset;
					wrappedOffset.x = objectRenderer.material.mainTextureOffset.x - 1f;
					objectRenderer.material.mainTextureOffset = wrappedOffset;
				}
			}
			else
			{
				if (state == DEAD)
				{
					// A dying arrow keeps drifting with its collider off.
					if (parentCollider.enabled)
					{
						parentCollider.enabled = false;
					}
					// Speed falls 2 per second. In the 0.5 s that SCALE_SPEED needs to shrink the
					// scale from 1, speed only drops from 20 to about 19.
					speed -= 2f * deltaTime;
					if (speed < 0f)
					{
						speed = 0f;
					}
					tmpVec = dirVec * speed;
					tmpVec = tmpVec * deltaTime;
					parentTransform.position = parentTransform.position + tmpVec;
					tmpVec.x = objectTransform.localScale.x - SCALE_SPEED * deltaTime;
					tmpVec.y = (tmpVec.z = tmpVec.x);
					objectTransform.localScale = tmpVec;
					if (objectTransform.localScale.x <= 0f)
					{
						tmpVec.x = (tmpVec.y = (tmpVec.z = 0f));
						objectTransform.localScale = tmpVec;
						// Release also waits for the particle objects to be switched off below.
						// That takes about 1 s, since alpha falls 1 per second.
						if (!arrowParticles1.gameObject.activeSelf)
						{
							FreeElement();
						}
					}
					// Only the first system's alpha is tracked and the second copies it each
					// frame. Emission of both stops on the first fading frame.
					if (arrowParticles1.startColor.a > 0f)
					{
						if (arrowParticles1.enableEmission)
						{
							arrowParticles1.enableEmission = false;
							arrowParticles2.enableEmission = false;
						}
						Color startColor = arrowParticles1.startColor;
						startColor.a = arrowParticles1.startColor.a - deltaTime;
						arrowParticles1.startColor = startColor;
						if (arrowParticles1.startColor.a <= 0f)
						{
							Color clearedColor = arrowParticles1.startColor;
							clearedColor.a = 0f;
							arrowParticles1.startColor = clearedColor;
							arrowParticles1.gameObject.SetActive(false);
							arrowParticles2.gameObject.SetActive(false);
						}
						Color startColor2 = arrowParticles2.startColor;
						startColor2.a = arrowParticles1.startColor.a;
						arrowParticles2.startColor = startColor2;
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
