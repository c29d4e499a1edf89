/*
 * A pooled character that screams on spawn, watches its hp, and on death leaves a ragdoll or a
 * vampirized effect. It also charges a score penalty and then returns itself to the pool. Start
 * caches the transform, renderer and prefab scale and immediately frees the element, so it starts
 * inactive. InitElement reactivates it at a given pose. After that, Update steps through BORN,
 * LIVE and DEAD across successive frames.
 */
using UnityEngine;
using System;

[Serializable]
public class MaidenHandler : MonoBehaviour {

	[System.NonSerialized]
	public static int BORN = 0;	
	[System.NonSerialized]
	public static int NORMAL = 0;	
	[System.NonSerialized]
	public static int NONE = -1;
	[System.NonSerialized]
	public static int LIVE = 1;
	[System.NonSerialized]
	public static int DEAD = 2;
	[System.NonSerialized]
	public static int VAMPIRIZED = 1;
	[System.NonSerialized]
	public static int MAIDEN_SUCCESS_SCORE = 500;
	/// <summary>
	/// The penalty taken from the score when the character dies; it never pushes the score below
	/// zero.
	/// </summary>
	[System.NonSerialized]
	public static int MAIDEN_FAILURE_SCORE = 1000;
	
	[HideInInspector]
	public bool isAssigned;
	[HideInInspector]
	public bool isFree;
	[HideInInspector]
	public bool isVisible;
	/// <summary>
	/// When set, the element is freed the moment it leaves view.
	/// </summary>
	[HideInInspector]
	public bool freeNow;
	
	[HideInInspector]
	public int state;
	[HideInInspector]
	public int subState;
	[HideInInspector]
	public Transform[] enemyVampirePathNodeList;
	
	public int hp;
	
	private Vector3 baseScale;
	private Vector3 dirVec;
	private float angleRot;
	private float currentAcc;
	private float currentSpeed;
	
	private Transform objectTransform;
	private Renderer objectRenderer;
	
	public Transform shadowTransform;
	private Transform ragdollTransform;
	
	public Transform ragdollPrefab;
	public Transform fxVampirizedPrefab;

	public MaidenHandler ()
	{
		isFree=true;
		state=NONE;
		subState=NONE;
		hp = 3;
		
		// Stays zero until Start records the prefab's scale, so InitElement relies on Start having
		// run.
		baseScale = Vector3.zero;
		dirVec = Vector3.zero;
	}

	public virtual void LoadInGameAssets () {
	}
	public virtual void UnloadInGameAssets () {
	}
	public virtual void FreeElement () {
		isAssigned = false;
		isFree = true;
		isVisible = false;
		freeNow = false;
		
		// Deactivating the game object also stops Unity from calling Update, which parks the
		// element in the pool.
		objectTransform.gameObject.SetActive(false);
	}
	public virtual void InitElement (Vector3 pos, Vector3 rot) {
		isFree = false;
		state = BORN;
		subState = NORMAL;
		
		// Every spawn starts again at 3 hp.
		hp = 3;
		
		dirVec = Vector3.zero;
		angleRot=0;
		currentAcc=0;
		currentSpeed=0;

		objectTransform.position = pos;
		objectTransform.localEulerAngles = rot;
		objectTransform.localScale = baseScale;
		
		objectTransform.gameObject.SetActive(true);
	}
	public virtual void Start () {

		objectTransform = transform;
		
		objectRenderer = renderer;
		
		baseScale = objectTransform.localScale;
		
		LoadInGameAssets ();
		// Freed straight away, so the element waits inactive until InitElement is called.
		FreeElement ();
	}
	public virtual void Update () {

		if(LoopHandler.gameInPause) {
			// Expects an animation clip named "Stay"; pausing freezes it.
			animation["Stay"].speed = 0;
			return;
		}
		
		if(!PlayerHandler.timeFreezeActive) {
			animation["Stay"].speed = 1;
		}else {
			// While time freeze is active, the idle animation runs at half speed.
			animation["Stay"].speed = 0.5f;
		}
		
		var dt = Time.deltaTime;
		if(dt > LoopHandler.MAX_DELTA_TIME) {
			dt = LoopHandler.MAX_DELTA_TIME;
		}
		
		// BORN lasts a single frame: it requests the button-press continue and tutorial pause,
		// plays the scream and moves to LIVE.
		if(state == BORN) {
			
			LoopHandler.needButtonPressToContinue = true;
			int moment = 15;
			if(moment != -1) {
				if(LoopHandler.enableHowToPlay == 1) {
					// Tip 15 is shown once: it is marked as shown and saved to PlayerPrefs under
					// "howTo15-show".
					if(LoopHandler.howToTextsNeededList[moment] == HowToPrefab.NOT_SHOWN_YET) {
						LoopHandler.needHowToPlayPause = true;
						LoopHandler.howToTextsNeededList[moment] = HowToPrefab.SHOWED_ONCE;
						PlayerPrefs.SetInt("howTo" + moment + "-show", LoopHandler.howToTextsNeededList[moment]);
					}
				}
			}
			
			AudioManager.PlaySoundFX(AudioManager.MAIDEN_SCREAM);
			state = LIVE;
		}else if(state == LIVE) {
			
			if(hp <= 0) {
				state = DEAD;
				
				// A normal death spawns a ragdoll; a vampirized or DEAD subState spawns an effect
				// 0.85 units higher instead.
				if(subState != VAMPIRIZED && subState != DEAD) {
					ragdollTransform = (Transform)Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
					ragdollTransform.parent = objectTransform.parent;
					AudioManager.PlaySoundFX(AudioManager.MAIDEN_SCREAM);
				}else{
					Transform tmpEffect = (Transform)Instantiate(fxVampirizedPrefab, new Vector3(objectTransform.position.x, objectTransform.position.y + 0.85f, objectTransform.position.z), objectTransform.rotation);
					tmpEffect.parent = objectTransform.parent;
					AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE_FEM);
				}
			}
		}else if(state == DEAD) {
			
			// The penalty is clamped at the current score. At 600 the result would be −400, so
			// −600 is passed and the score reaches 0; at 2500, −1000 is passed.
			int girlKilledScoreTmp = (int)(ScoreHandler.currentScore - MAIDEN_FAILURE_SCORE);
			if(girlKilledScoreTmp < 0) {
				ScoreHandler.ComputeScore((int)(-ScoreHandler.currentScore), false, Vector3.zero);
			}else {
				ScoreHandler.ComputeScore(-MAIDEN_FAILURE_SCORE, false, Vector3.zero);
			}
			
			LoopHandler.needGirlScorePenaltyText = true;
			
			// Freeing inside DEAD means the penalty is applied once per spawn.
			FreeElement();
		}
	}
	public virtual void OnBecameVisible () {
		if(!isVisible) {
			isVisible = true;
		}
	}
	public virtual void OnBecameInvisible () {
		// freeNow only takes effect for an element that was visible; FreeElement clears isVisible
		// again.
		if(isVisible) {
			
			if(freeNow) {
				FreeElement();
			}
		}
	}
	public virtual void OnDestroy () {
		UnloadInGameAssets ();
	}
	public virtual void OnTriggerEnter (Collider other) {

		if(state == LIVE) {
			
			int layerTmp = other.gameObject.layer;
			
		}
	}
}
