/*
 * Runs one pooled pickup kit of a chosen type through a small life cycle. InitElement takes a free
 * instance, applies the money cap and starts it in BORN. Update then grows it to full size and
 * shows a one-time how-to hint, and in LIVE pulses and bobs it while its parent faces the camera.
 * When an explosion-layer collider touches it in LIVE, OnTriggerEnter sets kitObtained. The next
 * LIVE frame applies the kit to static player or score state, spawns a tinted effect and plays a
 * sound, and DEAD returns the kit to the pool.
 */
using System;
using UnityEngine;

[Serializable]
public class BonusHandler : MonoBehaviour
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
	public static int KIT_HEALTH = 0;
	[NonSerialized]
	public static int KIT_MONEY = 1;
	[NonSerialized]
	public static int KIT_POWERS = 2;
	[NonSerialized]
	public static int KIT_SCORE = 3;
	/// <summary>
	/// Pool flag: true while the kit is parked and inactive; InitElement clears it and FreeElement
	/// sets it again.
	/// </summary>
	[HideInInspector]
	public bool isFree = true;
	[HideInInspector]
	public bool isVisible;
	/// <summary>
	/// OnBecameInvisible frees the kit only when this is set and the kit has been seen; FreeElement
	/// resets it.
	/// </summary>
	[HideInInspector]
	public bool freeNow;
	[HideInInspector]
	public bool kitObtained;
	[HideInInspector]
	public int state;
	private int subState;
	public int bonusType;
	private Vector3 baseScale;
	private Vector3 basePos;
	private Vector3 dirVec;
	private float angleRot;
	private float currentAcc;
	private float currentSpeed;
	private Transform objectTransform;
	private Renderer objectRenderer;
	private Transform parentTransform;
	public Transform fxGlowTransform;
	public Transform shadowTransform;
	public Transform fxKitPrefab;

	public BonusHandler()
	{
		state = NONE;
		subState = NONE;
		bonusType = NONE;
		baseScale = new Vector3(1f, 1f, 1f);
		basePos = Vector3.zero;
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
		freeNow = false;
		objectTransform.gameObject.SetActive(false);
	}

	public virtual void InitElement(Vector3 pos, Vector3 rot)
	{
		if (bonusType == KIT_MONEY)
		{
			// Money kits stop spawning only once both running totals reach 250; with 250 generated
			// but 240 earned, the kit still spawns and the generated total grows by kitMoneyUp
			// again.
			if (ScoreHandler.bonusCoinsGenerated >= 250 && ScoreHandler.bonusCoinsEarned >= 250)
			{
				FreeElement();
				return;
			}
			ScoreHandler.bonusCoinsGenerated += PlayerHandler.kitMoneyUp;
		}
		isFree = false;
		state = BORN;
		subState = NONE;
		kitObtained = false;
		dirVec = Vector3.zero;
		angleRot = 0f;
		currentAcc = 0f;
		currentSpeed = 0f;
		objectTransform.position = pos;
		objectTransform.localEulerAngles = rot;
		objectTransform.localScale = baseScale;
		objectTransform.gameObject.SetActive(true);
	}

	/// <summary>
	/// Keeps the current position and rotation and starts the kit at zero scale, so BORN grows it
	/// from nothing.
	/// </summary>
	public virtual void InitElement()
	{
		if (bonusType == KIT_MONEY)
		{
			if (ScoreHandler.bonusCoinsGenerated >= 250 && ScoreHandler.bonusCoinsEarned >= 250)
			{
				FreeElement();
				return;
			}
			ScoreHandler.bonusCoinsGenerated += PlayerHandler.kitMoneyUp;
		}
		isFree = false;
		state = BORN;
		subState = NONE;
		kitObtained = false;
		dirVec = Vector3.zero;
		angleRot = 0f;
		currentAcc = 0f;
		currentSpeed = 0f;
		objectTransform.localScale = Vector3.zero;
		objectTransform.gameObject.SetActive(true);
	}

	public virtual void Start()
	{
		objectRenderer = renderer;
		objectTransform = transform;
		parentTransform = objectTransform.parent;
		if (objectTransform.childCount > 0)
		{
			// The first child, if any, replaces whatever glow transform was assigned in the
			// inspector.
			fxGlowTransform = objectTransform.GetChild(0);
		}
		// Authored scale and local position are recorded before FreeElement deactivates the
		// object; LIVE pulses and bobs around them, and InitElement needs these cached transforms,
		// so Start must run first.
		baseScale = objectTransform.localScale;
		basePos = objectTransform.localPosition;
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
		// Caps one step at 1/16 s, so a frame hitch of 0.2 s advances the animation as only 0.0625
		// s.
		if (deltaTime > 0.0625f)
		{
			deltaTime = 0.0625f;
		}
		if (state == BORN)
		{
			int howToIndex = -1;
			if (bonusType == KIT_HEALTH)
			{
				howToIndex = 11;
			}
			else if (bonusType == KIT_POWERS)
			{
				howToIndex = 12;
			}
			else if (bonusType == KIT_MONEY)
			{
				howToIndex = 13;
			}
			else if (bonusType == KIT_SCORE)
			{
				howToIndex = 14;
			}
			// The hint fires once per kit type: once the entry is marked and saved under its howTo
			// key, later BORN frames skip it.
			if (howToIndex != -1 && LoopHandler.enableHowToPlay == 1 && LoopHandler.howToTextsNeededList[howToIndex] == HowToPrefab.NOT_SHOWN_YET)
			{
				LoopHandler.needHowToPlayPause = true;
				LoopHandler.howToTextsNeededList[howToIndex] = HowToPrefab.SHOWED_ONCE;
				PlayerPrefs.SetInt("howTo" + howToIndex + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
			}
			parentTransform.LookAt(PlayerHandler.cameraTransform);
			// Each axis grows by one unit per second; from the zero start of the no-argument
			// InitElement the kit passes 1 after about one second, is snapped to 1 and goes LIVE.
			objectTransform.localScale = objectTransform.localScale + new Vector3(deltaTime, deltaTime, deltaTime);
			if (objectTransform.localScale.x > 1f)
			{
				objectTransform.localScale = new Vector3(1f, 1f, 1f);
				state = LIVE;
			}
		}
		else if (state == LIVE)
		{
			angleRot += deltaTime;
			if (angleRot >= 360f)
			{
				angleRot -= 360f;
			}
			parentTransform.LookAt(PlayerHandler.cameraTransform);
			// Scale and height share one sine of angleRot times 1.75, a period of about 3.6 s:
			// scale swings by 0.1 around baseScale and local y by 0.15 around basePos.y.
			float scaleOffset = Mathf.Sin(angleRot * 1.75f) * 0.1f;
			objectTransform.localScale = baseScale + new Vector3(scaleOffset, scaleOffset, scaleOffset);
			float posY = basePos.y + Mathf.Sin(angleRot * 1.75f) * 0.15f;
			Vector3 localPosition = objectTransform.localPosition;
			localPosition.y = posY;
			objectTransform.localPosition = localPosition;
			if (fxGlowTransform != null)
			{
				// The glow turns 50 degrees per second about its local z axis.
				fxGlowTransform.Rotate(0f, 0f, deltaTime * 50f);
			}
			if (kitObtained)
			{
				Transform fxTransform = null;
				ParticleSystem fxParticles = null;
				if (bonusType == KIT_HEALTH)
				{
					PlayerHandler.hp += PlayerHandler.kitLifeUp;
					// Healing is capped at maxHp: hp 90 with kitLifeUp 25 and maxHp 100 ends at
					// 100.
					if (PlayerHandler.hp > PlayerHandler.maxHp)
					{
						PlayerHandler.hp = PlayerHandler.maxHp;
					}
					fxTransform = (Transform)UnityEngine.Object.Instantiate(fxKitPrefab, objectTransform.position, fxKitPrefab.rotation);
					// The effect is parented beside the kit rather than under it, so deactivating
					// the kit does not hide it.
					fxTransform.parent = objectTransform.parent;
					fxParticles = fxTransform.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
					fxParticles.startColor = new Color(1f, 0.3f, 0.3f, 0.5f);
					AudioManager.PlaySoundFX(AudioManager.BONUS_KIT_HEALTH);
				}
				else if (bonusType == KIT_MONEY)
				{
					ScoreHandler.bonusCoinsEarned += PlayerHandler.kitMoneyUp;
					ScoreHandler.ShowCoins(PlayerHandler.kitMoneyUp);
					fxTransform = (Transform)UnityEngine.Object.Instantiate(fxKitPrefab, objectTransform.position, fxKitPrefab.rotation);
					fxTransform.parent = objectTransform.parent;
					fxParticles = fxTransform.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
					fxParticles.startColor = new Color(0.3f, 1f, 0.3f, 0.5f);
					AudioManager.PlaySoundFX(AudioManager.BONUS_KIT_MONEY);
				}
				else if (bonusType == KIT_POWERS)
				{
					PlayerHandler.energyCharge += PlayerHandler.kitEnergyUp;
					fxTransform = (Transform)UnityEngine.Object.Instantiate(fxKitPrefab, objectTransform.position, fxKitPrefab.rotation);
					fxTransform.parent = objectTransform.parent;
					fxParticles = fxTransform.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
					fxParticles.startColor = new Color(0.3f, 0.9f, 1f, 0.5f);
					AudioManager.PlaySoundFX(AudioManager.BONUS_KIT_ENERGY);
				}
				else if (bonusType == KIT_SCORE)
				{
					ScoreHandler.ComputeScore(PlayerHandler.kitScoreUp, false, Vector3.zero);
					ScoreHandler.bonusScoreObtained += PlayerHandler.kitScoreUp;
					ScoreHandler.ShowScore(PlayerHandler.kitScoreUp);
					fxTransform = (Transform)UnityEngine.Object.Instantiate(fxKitPrefab, objectTransform.position, fxKitPrefab.rotation);
					fxTransform.parent = objectTransform.parent;
					fxParticles = fxTransform.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
					fxParticles.startColor = new Color(1f, 1f, 0.3f, 0.5f);
					AudioManager.PlaySoundFX(AudioManager.BONUS_KIT_SCORE);
				}
				// DEAD frees the kit on the next unpaused Update.
				state = DEAD;
			}
		}
		else if (state == DEAD)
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
		if (isVisible && freeNow)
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
		// Only an explosion-layer collider collects a kit, and only in LIVE; contact during BORN
		// growth is ignored.
		if (state == LIVE)
		{
			int layer = other.gameObject.layer;
			if (layer == StageHandler.EXPLOSION)
			{
				kitObtained = true;
			}
		}
	}
}
