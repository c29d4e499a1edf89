/*
 * Pooled projectile: InitElement claims and activates it, resetting its timers and vectors and
 * taking its direction from the transform's forward axis, and FreeElement hands it back to the
 * pool by deactivating it. Start caches the transform that InitElement reads, so Start must run
 * first. Each unpaused frame, Update advances a clamped timer and, for a LIVE axe, places the
 * object at tmpVec.
 */
using UnityEngine;

[System.Serializable]
public class PlayerShotHandler : MonoBehaviour 
{
	[System.NonSerialized]
	static int BORN = 0;
  [System.NonSerialized]
  static int ON_AIR = 0;
	[System.NonSerialized]
	public static int TYPE_AXE = 0;
	
	[HideInInspector]
  public bool isFree = true;
	[HideInInspector]
	public bool isVisible;

	public int type = TYPE_AXE;

	private int state = BORN;
	/// <summary>
	/// NONE is declared below but is static, so it is already -1 when this instance field is set.
	/// </summary>
	private int subState = NONE;
	private float shootTimer;

	private float currentSpeed;
	private float maxRange;

	private Vector3 dirVec = Vector3.zero;
	private Vector3 tmpVec = Vector3.zero;
	private Transform objectTransform;
	
	[System.NonSerialized]
  static int NONE = -1;
	[System.NonSerialized]
	static int LIVE = 1;
  [System.NonSerialized]
  static int DEAD = 2;
 	[System.NonSerialized]
	static int ON_FLOOR = 1;
	[System.NonSerialized]
	static int ON_FALL = 2;
	[System.NonSerialized]
	static int GO_FORWARD = 3;
  [System.NonSerialized]
  static float AXE_SPEED = 80.0f;

	public virtual void InitElement(float x, float y, float z, int dir) {
		isFree = false;
		gameObject.SetActive(true);
		state = BORN;
		subState = NONE;
		shootTimer = 0;
		currentSpeed = 0;
		maxRange = 0;
		dirVec = Vector3.zero;
		tmpVec = Vector3.zero;

		dirVec = objectTransform.forward;

    if(type == TYPE_AXE) {
		}
	}

  public virtual void Start() {
    objectTransform = transform;
  }

	public virtual void FreeElement() {
		isFree = true;
		gameObject.SetActive(false);
	}
	
	public virtual void Update() {
		if(LoopHandler.gameInPause) return;
		float deltaTime = Time.deltaTime;
    // Caps one frame's step at 1/16 s: a 0.2 s hitch adds only 0.0625 to shootTimer.
    if(deltaTime > 0.0625f) {
      deltaTime = 0.0625f;
    }
		shootTimer += deltaTime;

		if(state == BORN) {
			state = BORN;

		} else if(state == LIVE) {
			if(type == TYPE_AXE) {
				objectTransform.position = tmpVec;
			}
		
		} else if(state == DEAD) {

		}
	}
	public virtual void OnTriggerEnter(Collider other) {
		// Collisions are ignored once DEAD.
		if(state != DEAD) {
			int layer = other.gameObject.layer;
      
      if(layer == StageHandler.ENEMY && type == TYPE_AXE) {
      }
		}
	}
	
	public virtual void OnTriggerStay(Collider other) {
		if(state != DEAD) {
			int layer = other.gameObject.layer;
		}
	}

	
	public virtual void Main() {
		
	}

}
