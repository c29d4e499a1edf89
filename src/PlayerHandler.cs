/*
 * Moves a player object and the main camera's parent from station to station, easing speed and
 * turning on the way and sometimes playing a random look-around sweep before moving off. Start
 * reads upgrade levels from LoopHandler into static weapon, power, stat and kit values. Update
 * runs each unpaused frame, turning power-up requests into timed effects (healing light, expanding
 * blast, freeze overlay, invincibility and hit flashes) and stepping a BORN, LIVE, DEAD state
 * machine. Most state is static, so any script can read or write it, and Start resets it for each
 * new instance. The expected order is Awake, Start, SetNextStation to pick a target, then GoNow;
 * each arrival calls the station's Init and leaves subState at NONE until SetNextStation is called
 * again.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHandler : MonoBehaviour
{
	#region plastic-fences_MonoBehaviour_Methods

	/// <summary>
	/// Empty virtual hook that Start calls as its last step, after every upgrade-derived value is
	/// in place.
	/// </summary>
	public virtual void LoadInGameAssets()
	{
	}

	/// <summary>
	/// Empty virtual hook that OnDestroy calls as its last step, after every effect object has been
	/// hidden and made transparent.
	/// </summary>
	public virtual void UnloadInGameAssets()
	{
	}

	/// <summary>
	/// Picks the footstep clip for an environment type: the exterior stage gets the first clip and
	/// both castle stage types get the second. Any other value leaves the current clip unchanged.
	/// Only the clip is swapped; playback and volume are handled in Update.
	/// </summary>
	public virtual void SetFootstepSFX(int envType)
	{
		if(envType == StageHandler.STAGE_EXTERIOR)
		{
			footstepASource.clip = playerFootstep01AClip;
		}
		else if(envType == StageHandler.STAGE_CASTLE_MAIN ||
				envType == StageHandler.STAGE_CASTLE_DUNGEON)
		{
			footstepASource.clip = playerFootstep02AClip;
		}
	}

	/// <summary>
	/// Targets a new station and prepares the leg toward it. The travel direction, speed vector,
	/// starting turn angle and total distance are captured here once, and Update's MOVE branch
	/// relies on them for the whole leg, so this must run before each leg and before GoNow.
	/// </summary>
	public virtual void SetNextStation(StationHandler stationToReachScript,
										bool isStartStation)
	{
		currentStationScript = stationToReachScript;
		currentStationTransform = stationToReachScript.transform;
		// Unit vector from the player to the station; if both are at the same point this is the
		// zero vector.
		normalizedDirVector = (currentStationTransform.position -
								objectTransform.position).normalized;
		// Velocity at full acceleration; Update scales it by cameraAcc, so with cameraSpeed 3 the
		// player covers at most 3 units per second.
		dirVector = normalizedDirVector * cameraSpeed;
		// Turn needed from the current view to the travel direction; the MOVE branch uses it to
		// size its turn speed cap.
		angleToReach = Vector3.Angle(cameraTransform.forward, normalizedDirVector);
		// Update compares the remaining distance against 60 percent of this value to decide when
		// to stop facing the travel direction and start turning to the station's own facing.
		totalDistanceFromStation = Vector3.Distance(objectTransform.position,
													currentStationTransform.position);
		// Look sweeps count degrees from zero, so the counter must start fresh each leg.
		rotDegreeCounter = 0;
		// Integer Random.Range excludes the upper bound, so this yields 0 to 11 with equal chance.
		int randomIndex = Random.Range(0, 12);

		     // Half of the twelve outcomes (0 to 5) move straight away. 6 and 7 look right and 8
		     // and 9 look left, one in six each. 10 looks right then left and 11 looks left then
		     // right, one in twelve each.
		     if(randomIndex < 6) { subState = PlayerHandler.MOVE; }
		else if(randomIndex == 6 || randomIndex == 7)
		{
			subState = PlayerHandler.LOOK_RIGHT;
			// Sweep size in degrees, drawn between 25 and 45.
			rndDegreeRight = Random.Range(25.0f, 45.0f);
		}
		else if(randomIndex == 8 || randomIndex == 9)
		{
			subState = PlayerHandler.LOOK_LEFT;
			rndDegreeLeft = Random.Range(25.0f, 45.0f);
		}
		else if(randomIndex == 10)
		{
			subState = PlayerHandler.LOOK_RIGHT_LEFT;
			// The combined sweep starts with its right half; lookState tracks which half is
			// running.
			lookState = PlayerHandler.LOOK_RIGHT;
			rndDegreeRight = Random.Range(25.0f, 45.0f);
			// The left target is measured from where the right sweep ends, so it is larger than
			// the right one and the view finishes past its starting direction. Example: right 30
			// and left 30 + 40 = 70 turn 30 right, then 70 left, ending 40 degrees left of where
			// it began.
			rndDegreeLeft = rndDegreeRight + Random.Range(25.0f, 45.0f);
		}
		else if(randomIndex == 11)
		{
			subState = PlayerHandler.LOOK_LEFT_RIGHT;
			lookState = PlayerHandler.LOOK_LEFT;
			rndDegreeLeft = Random.Range(25.0f, 45.0f);
			// Mirror of the right-then-left case: the rightward half undoes the left turn and goes
			// on by the extra amount.
			rndDegreeRight = rndDegreeLeft + Random.Range(25.0f, 45.0f);
		}

		// For the first station the player and the camera rig are snapped to the station's
		// position and orientation instead of travelling there.
		if(isStartStation)
		{
			objectTransform.position = currentStationTransform.position;
			objectTransform.localEulerAngles = currentStationTransform.localEulerAngles;
			cameraTransform.position = currentStationTransform.position;
			cameraTransform.localEulerAngles = currentStationTransform.localEulerAngles;	
		}

		// Each awakening is gated on the station's matching flag, so a station whose flag is
		// already set is not woken again.
		if(!currentStationScript.genAwakened)
		{
			currentStationScript.AwakeStaticEnemyGen();
		}

		if(!currentStationScript.maidenAwakened)
		{
			currentStationScript.AwakeMaidens();
		}

		if(!currentStationScript.kitAwakened)
		{
			currentStationScript.AwakeKits();
		}
	}

	/// <summary>
	/// Starts play at the station chosen by SetNextStation, which must have run first since
	/// currentStationScript is used here. BORN lasts one frame before Update promotes it to LIVE.
	/// </summary>
	public virtual void GoNow()
	{
		state = PlayerHandler.BORN;
		currentStationScript.Init();
	}

	/// <summary>
	/// Revives the player in place: back to LIVE with 1 hp, invincibility on, any hit flash
	/// cleared, magazines refilled and the reload display reset. Weapon stats such as maxShots and
	/// fire rate stay as Start set them.
	/// </summary>
	public virtual void RegeneratePlayer()
	{
		state = PlayerHandler.LIVE;
		hp = 1;
		// Update shows the invincibility overlay while this is true and clears it after the
		// fade-out.
		isInvincible = true;
		isHit = false;
		hitTimer = 0;
		// The hit overlay is hidden and made fully transparent at once instead of fading as Update
		// would.
		hitTransform.gameObject.SetActive(false);
		colorHit.a = 0;
		hitRenderer.material.SetColor("_TintColor", colorHit);
		// Refills the primary magazine from the same table Start uses. Each weapon has counts for
		// upgrade levels 1 and 2, and any other level keeps the count currently stored. Example:
		// MACHINEGUN_3 at level 2 gets 24 shots.
		if(LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_1)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 1)
		    	primaryCurrentShots = 5;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 2)
		    	primaryCurrentShots = 7;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 1)
		    	primaryCurrentShots = 6;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 2)
		    	primaryCurrentShots = 8;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 1)
		    	primaryCurrentShots = 7;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 2)
		    	primaryCurrentShots = 9;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 1)
		    	primaryCurrentShots = 8;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 2)
		    	primaryCurrentShots = 10;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_1)
	    {
	    	if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 1)
	    		primaryCurrentShots = 3;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 2)
	    		primaryCurrentShots = 5;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 1)
		    	primaryCurrentShots = 4;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 2)
		    	primaryCurrentShots = 6;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 1)
		    	primaryCurrentShots = 5;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 2)
		    	primaryCurrentShots = 7;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 1)
		    	primaryCurrentShots = 6;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 2)
		    	primaryCurrentShots = 8;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_1)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 1)
		    	primaryCurrentShots = 14;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 2)
		    	primaryCurrentShots = 20;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 1)
		    	primaryCurrentShots = 16;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 2)
		    	primaryCurrentShots = 22;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 1)
		    	primaryCurrentShots = 18;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 2)
		    	primaryCurrentShots = 24;
	    }
	    else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 1)
		    	primaryCurrentShots = 20;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 2)
		    	primaryCurrentShots = 28;
	    }

	    // Same table for the secondary weapon, refilling secondaryCurrentShots.
	    if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_1)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 1)
		    	secondaryCurrentShots = 5;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 2)
		    	secondaryCurrentShots = 7;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 1)
		    	secondaryCurrentShots = 6;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 2)
		    	secondaryCurrentShots = 8;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 1)
		    	secondaryCurrentShots = 7;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 2)
		    	secondaryCurrentShots = 9;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 1)
		    	secondaryCurrentShots = 8;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 2)
		    	secondaryCurrentShots = 10;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_1)
	    {
	    	if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 1)
	    		secondaryCurrentShots = 3;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 2)
	    		secondaryCurrentShots = 5;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 1)
		    	secondaryCurrentShots = 4;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 2)
		    	secondaryCurrentShots = 6;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 1)
		    	secondaryCurrentShots = 5;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 2)
		    	secondaryCurrentShots = 7;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 1)
		    	secondaryCurrentShots = 6;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 2)
		    	secondaryCurrentShots = 8;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_1)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 1)
		    	secondaryCurrentShots = 14;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 2)
		    	secondaryCurrentShots = 20;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 1)
		    	secondaryCurrentShots = 16;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 2)
		    	secondaryCurrentShots = 22;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 1)
		    	secondaryCurrentShots = 18;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 2)
		    	secondaryCurrentShots = 24;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 1)
		    	secondaryCurrentShots = 20;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 2)
		    	secondaryCurrentShots = 28;
	    }

	    // Clears the power charge and returns the sight's reload indicator to idle: no reload
	    // running, rotation counter at zero, the bullet icon unrotated, scaled to nothing,
	    // transparent and deactivated.
	    energyCharge = 0;
	    SightHandler.onReload = false;
	    SightHandler.rotationCounter = 0;
	    SightHandler.reloadBulletTransform.localEulerAngles = Vector3.zero;
	    SightHandler.reloadBulletTransform.localScale = Vector3.zero;
	    float alfa = 0.0f;
	    Color colorShot = SightHandler.reloadBulletRenderer.material.color;
	    colorShot.a = alfa;
	    SightHandler.reloadBulletRenderer.material.color = colorShot;
	    SightHandler.reloadBulletRenderer.gameObject.SetActive(false);
	}
	#endregion


	#region plastic-fences_State_Vars_and_Const

	/// <summary>
	/// Values for state; NONE marks the player before GoNow.
	/// </summary>
	static public int NONE		= -1;
	static public int BORN 		= 0;
	static public int LIVE 		= 1;
	static public int DEAD 		= 2;
	/// <summary>
	/// Values for subState. They overlap the state values numerically but live in a separate field.
	/// NONE here means no leg is running; no branch in Update handles it, so the player waits.
	/// </summary>
	static public int MOVE		= 0;
	static public int LOOK_RIGHT= 1;
	static public int LOOK_LEFT = 2;
	static public int LOOK_RIGHT_LEFT = 3;
	static public int LOOK_LEFT_RIGHT = 4;
	/// <summary>
	/// Weapon ids. They index LoopHandler.weaponsUpgradeState and are compared with the equipped
	/// primary and secondary ids.
	/// </summary>
	static public int GUN_1 	= 0;
	static public int GUN_2 	= 1;
	static public int GUN_3 	= 2;
	static public int GUN_4 	= 3;
	static public int SHOTGUN_1 = 4;
	static public int SHOTGUN_2 = 5;
	static public int SHOTGUN_3 = 6;
	static public int SHOTGUN_4 = 7;
	static public int MACHINEGUN_1 = 8;
	static public int MACHINEGUN_2 = 9;
	static public int MACHINEGUN_3 = 10;
	static public int MACHINEGUN_4 = 11;
	/// <summary>
	/// Size of shotsPool.
	/// </summary>
	static public int SHOTS_POOL_SIZE = 5;
	/// <summary>
	/// state and subState are static, so every instance and any other script share one player
	/// state.
	/// </summary>
	static public int state 		= PlayerHandler.NONE;
	static public int subState		= PlayerHandler.NONE;
	
	static public float X_SPEED = 15.0f;
	static public float Y_SPEED = 12.0f;
	static public float Z_SPEED = 30.0f;
	/// <summary>
	/// Base turn speed. MOVE turns pass it to RotateTowards as radians per second, and look sweeps
	/// use it in degrees through a factor of 27.
	/// </summary>
	static public float CAMERA_ROT_SPEED = 3.0f;
	/// <summary>
	/// Base movement speed; Start copies it into cameraSpeed and SetNextStation multiplies the
	/// travel direction by it.
	/// </summary>
	static public float CAMERA_SPEED = 3.0f;
	static public float CAMERA_DIST_FROM_PLAYER = 5.0f;
	static public float DIRECTION_CHANGE_SPEED_UP = 2.5f;
	static public float DIRECTION_CHANGE_SPEED_DOWN = 4.0f;
	static public Vector3 normalizedDirVector = Vector3.zero;
	static public Vector3 dirVector = Vector3.zero;
	static public Vector3 rotVector = Vector3.zero;
	static public Vector3 newDir = Vector3.zero;
	/// <summary>
	/// Direction codes; Start resets currentDir to DIR_UP and lastDir to NONE.
	/// </summary>
	static public int DIR_DOWN = 1;
	static public int DIR_RIGHT = 2;
	static public int DIR_LEFT = 3;
	static public int DIR_UP = 0;
	static public int currentDir = PlayerHandler.DIR_UP;
	static public int lastDir = PlayerHandler.NONE;
	static public float PLAYER_BASE_Y;
	static public float CAMERA_BASE_Y = 4.0f;

	static public float FX_BONUS_TTL = 0.5f;
	/// <summary>
	/// Seconds the invincibility overlay fades in before it starts fading out.
	/// </summary>
	static public float INVINCIBILITY_TTL = 3.0f;
	/// <summary>
	/// Seconds the hit overlay brightens before it starts fading out.
	/// </summary>
	static public float HIT_TTL = 0.5f;
	
	static public bool isDirChanged = false;
	static public float totalDistanceFromStation = 0.0f;
	/// <summary>
	/// Movement and turn acceleration factors. cameraAcc runs up to 1, with a 0.15 floor while
	/// braking. cameraRotAcc is clamped to at least 0.15 whenever a turn or sweep step runs.
	/// </summary>
	static public float cameraAcc = 0;
	static public float cameraRotAcc = 0;
	/// <summary>
	/// Random sweep targets in degrees, set by SetNextStation; the left target of a right-then-left
	/// sweep already includes the right amount.
	/// </summary>
	private float rndDegreeRight = 0;
	private float rndDegreeLeft = 0;
	static public float cameraSpeed = PlayerHandler.CAMERA_SPEED;
	static public float cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED;
	/// <summary>
	/// Degrees turned so far in the current sweep half.
	/// </summary>
	private float rotDegreeCounter = 0;
	/// <summary>
	/// Which half of a combined sweep is running.
	/// </summary>
	private int lookState = PlayerHandler.NONE;
	/// <summary>
	/// True until the MOVE branch enters its final turn. The first frame of that phase re-measures
	/// angleToReach toward the station's facing and clears this flag, and arrival sets it back.
	/// </summary>
	private bool maxRotAccReached = true;
	/// <summary>
	/// Starting angle of the current turn phase; it scales the turn speed cap.
	/// </summary>
	private float angleToReach = 0;
	
	static public bool isInvincible = false;
	/// <summary>
	/// Seconds since invincibility began; Update resets it once the overlay has faded out.
	/// </summary>
	private float invincibilityTimer;
	
	static public bool isHit = false;
	private float hitTimer;
	
	private Vector3 tmpVec;

	/// <summary>
	/// The healing light clamps hp to maxHp; reaching 0 or less while LIVE moves the state to DEAD.
	/// </summary>
	static public int hp = 0;
	static public int maxHp;
	static public float energyCharge = 0;
	static public float energyChargeFactor;
	static public float bonusMoneyFactor;
	static public int kitLifeUp;
	static public float kitEnergyUp;
	static public int kitMoneyUp;
	static public int kitScoreUp;

	/// <summary>
	/// Action request flags, cleared by Start; of these, Update acts only on executePowUpAction.
	/// </summary>
	static public bool executeReloadAction = false;
	static public bool executeShootAction = false;
	static public bool executeWpnSwitchAction = false;
	static public bool executePowUpAction = false;
	
	private bool startAction = false;
	private bool touchAction = false;
	private Vector2 startTouchPos = Vector2.zero;
	private Vector2 endTouchPos = Vector2.zero;
	private bool endRotPlayer = false;
	private bool endRotCamera = false;
	private bool endAnimPlayer = false;
	private bool endAnimCamera = false;
	
	private float shootTimer;
	/// <summary>
	/// Fixed pool of shot handlers with SHOTS_POOL_SIZE slots.
	/// </summary>
	private PlayerShotHandler[] shotsPool = new PlayerShotHandler[PlayerHandler.SHOTS_POOL_SIZE];
	private bool isShooting = false;

	static public bool gunEnabled;
	static public bool shotgunEnabled;
	static public bool machinegunEnabled;
	static public bool primaryEnabled;
	/// <summary>
	/// Rounds left in each magazine; maxShots is the primary's full count.
	/// </summary>
	static public int primaryCurrentShots;
	static public int secondaryCurrentShots;
	static public int maxShots;
	/// <summary>
	/// Primary weapon stats written by Start; faster-firing tiers get a lower shootSpeedTTL.
	/// </summary>
	static public float shootSpeedTTL;
	static public float shootReloadSpeed;
	static public int shootDamage;
	static public float shootRecoil;
	static public int shootCriticalHit;
	
    private StationHandler currentStationScript;
    private Transform currentStationTransform;
    
    private Color colorExplosion;
    /// <summary>
    /// The blast grows to hellBlastMaxScale, which Start sets from the first power upgrade.
    /// </summary>
    private bool hellBlastActive = false;
    /// <summary>
    /// The effect objects and their renderers are static, found once by the first Awake and shared
    /// by every later instance.
    /// </summary>
    static private Transform hellBlastTransform;
    static public bool holyArrowActive = false;
    static private Renderer hellBlastRenderer;
    static private ParticleSystem hellBlastParticles;
    private float hellBlastMaxScale = 0.5f;
    private float hellBlastTimer;
    
    private bool heavenLightActive = false;
    static private ParticleSystem heavenLightParticlesLightRays;
    static private ParticleSystem heavenLightParticlesLight;
    private float heavenLightTimer;
    /// <summary>
    /// Seconds between heals while the healing light is on; numHealings counts the heals left
    /// before it switches off and refills to maxHealings.
    /// </summary>
    private float heavenLightTimerTTL = 6.0f;
    private int maxHealings = 3;
    private int numHealings;
    
    static public float holyArrowTimer;
    static public float holyArrowTimerTTL = 0.5f;
    static public int holyArrowNumShoots = 0;
    static public int holyArrowMaxShoots = 0;
    /// <summary>
    /// Fixed pool of six holy arrow handlers.
    /// </summary>
    static public HolyArrowHandler[] holyArrowShootsPool = new HolyArrowHandler[6];
    
    private Color colorFreeze;
    static public bool timeFreezeActive = false;
    static public Transform timeFreezeTransform;
    static private Renderer timeFreezeRenderer;
    private float timeFreezeTimer = 0;
    /// <summary>
    /// Seconds the freeze overlay fades in before fading out; Start sets it from the second power
    /// upgrade.
    /// </summary>
    private float timeFreezeTimerTTL = 3.0f;
    
    private Color colorInvincibility;
    static public Transform invincibilityTransform;
    static private Renderer invincibilityRenderer;

    private Color colorHit;
    static public Transform hitTransform;
    static private Renderer hitRenderer;

    /// <summary>
    /// Field initialisers have already set maxHealings to 3 here; Start recomputes both values from
    /// the upgrade level.
    /// </summary>
    public PlayerHandler()
    {
        numHealings = maxHealings;
    }
		
	#endregion


	#region plastic-fences_Transform_Vars

	/// <summary>
	/// Cached own transform. Update moves it along the leg and the rig copies its position.
	/// </summary>
	private Transform objectTransform;
	public Transform shadowTransform;
	/// <summary>
	/// Parent of the main camera, set in Awake, so moving and rotating it carries the camera with
	/// it.
	/// </summary>
	static public Transform cameraTransform;
	public AudioSource footstepASource;
	public AudioClip playerFootstep01AClip;
	public AudioClip playerFootstep02AClip;

	#endregion
	
	
	#region plastic-fences_Unity_Methods

	/// <summary>
	/// Caches transforms and finds the shared effect objects. GameObject.Find only returns active
	/// objects, so each effect must be active in the scene the first time this runs. Right after,
	/// they are deactivated, and Update switches them on as needed.
	/// </summary>
	void Awake()
	{
		objectTransform = gameObject.transform;
		cameraTransform = Camera.main.gameObject.transform.parent;
		
		GameObject fxObject = null;
		
		// Each lookup runs only while its static reference is null, so later instances reuse what
		// the first one found.
		if(hellBlastTransform == null)
		{
			fxObject = GameObject.Find("FxHellBlast");
			hellBlastTransform = fxObject.transform;
			hellBlastRenderer = fxObject.renderer;
			hellBlastParticles = hellBlastTransform.particleSystem;
		}

		if(heavenLightParticlesLightRays == null)
		{
			// Only the rays reference is checked, and both particle systems are found together
			// under it.
			heavenLightParticlesLightRays = GameObject.Find("FxHeavenLightRays").particleSystem;
			heavenLightParticlesLight = GameObject.Find("FxHeavenLight").particleSystem;
		}
		
		if(timeFreezeTransform == null)
		{
			fxObject = GameObject.Find("FxTimeFreeze");
			timeFreezeTransform = fxObject.transform;
			timeFreezeRenderer = fxObject.renderer;
		}

		if(invincibilityTransform == null)
		{
			fxObject = GameObject.Find("FxInvincibility");
			invincibilityTransform = fxObject.transform;
			invincibilityRenderer = fxObject.renderer;
		}

		if(hitTransform == null)
		{
			fxObject = GameObject.Find("FxHit");
			hitTransform = fxObject.transform;
			hitRenderer = fxObject.renderer;
		}

		// All overlays start hidden; Update activates each one when its effect begins.
		hellBlastTransform.gameObject.SetActive(false);
		
		heavenLightParticlesLightRays.gameObject.SetActive(false);
		
		timeFreezeTransform.gameObject.SetActive(false);
		
		invincibilityTransform.gameObject.SetActive(false);

		// The player's own mesh is shown only in debug mode.
		if(!StageHandler.debugModeOn)
		{
			renderer.enabled = false;
		}
	}

	/// <summary>
	/// Resets every static field to its start-of-run value, because statics keep their values
	/// across scene loads and from earlier instances. It then reads upgrade levels from LoopHandler
	/// into weapon, power, stat and kit values. Awake must run first, since the effect renderers
	/// are read here.
	/// </summary>
	void Start()
	{
		state = PlayerHandler.NONE;
		subState = PlayerHandler.NONE;
		
		isDirChanged = false;
		normalizedDirVector = Vector3.zero;
		dirVector = Vector3.zero;
		rotVector = Vector3.zero;
		newDir = Vector3.zero;
		totalDistanceFromStation = 0;
		currentDir = PlayerHandler.DIR_UP;
		lastDir = PlayerHandler.NONE;

		cameraAcc = 0;
		cameraRotAcc = 0;
		cameraSpeed = PlayerHandler.CAMERA_SPEED;
		cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED;
		
		isInvincible = false;
		invincibilityTimer = 0;
		isHit = false;
		hitTimer = 0;
		
		energyCharge = 0;

		executeReloadAction = false;
		executeShootAction = false;
		executeWpnSwitchAction = false;
		executePowUpAction = false;
		hellBlastActive = false;
		holyArrowActive = false;
		heavenLightActive = false;
		timeFreezeActive = false;
		
		// Each effect keeps a working copy of its material tint; Update changes the copy's alpha
		// and writes it back each frame.
		colorExplosion = hellBlastRenderer.material.GetColor("_TintColor");
		hellBlastTimer = 0;
		heavenLightTimer = 0;
		holyArrowTimer = 0.5f;
		holyArrowTimerTTL = 0.5f;
		colorFreeze = timeFreezeRenderer.material.GetColor("_TintColor");
		colorInvincibility = invincibilityRenderer.material.GetColor("_TintColor");
		colorHit = hitRenderer.material.GetColor("_TintColor");

		timeFreezeTimer = 0;
		
		// Primary weapon setup. The family flags say which kind is equipped, and each tier sets
		// magazine size, fire interval, reload speed, damage, recoil and critical-hit value.
		// Example: GUN_2 at level 1 has 6 shots, 0.28 s between shots, damage 1, recoil 0.9 and
		// critical 25.
		primaryEnabled = true;
		if(LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_1)
		{
			PlayerHandler.gunEnabled = true;
			PlayerHandler.shotgunEnabled = false;
			PlayerHandler.machinegunEnabled = false;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 1)
				primaryCurrentShots = 5;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 2)
				primaryCurrentShots = 7;
			// maxShots copies the magazine size just chosen.
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.3f;
			PlayerHandler.shootReloadSpeed = 250.0f;
			PlayerHandler.shootDamage = 1;
			PlayerHandler.shootRecoil = 1.0f;
			PlayerHandler.shootCriticalHit = 20;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_2)
		{
			PlayerHandler.gunEnabled = true;
			PlayerHandler.shotgunEnabled = false;
			PlayerHandler.machinegunEnabled = false;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 1)
				primaryCurrentShots = 6;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 2)
				primaryCurrentShots = 8;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.28f;
			PlayerHandler.shootReloadSpeed = 260.0f;
			PlayerHandler.shootDamage = 1;
			PlayerHandler.shootRecoil = 0.9f;
			PlayerHandler.shootCriticalHit = 25;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_3)
		{
			PlayerHandler.gunEnabled = true;
			PlayerHandler.shotgunEnabled = false;
			PlayerHandler.machinegunEnabled = false;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 1)
				primaryCurrentShots = 7;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 2)
				primaryCurrentShots = 9;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.26f;
			PlayerHandler.shootReloadSpeed = 270.0f;
			PlayerHandler.shootDamage = 1;
			PlayerHandler.shootRecoil = 0.8f;
			PlayerHandler.shootCriticalHit = 30;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_4)
		{
			PlayerHandler.gunEnabled = true;
			PlayerHandler.shotgunEnabled = false;
			PlayerHandler.machinegunEnabled = false;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 1)
				primaryCurrentShots = 8;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 2)
				primaryCurrentShots = 10;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.24f;
			PlayerHandler.shootReloadSpeed = 280.0f;
			PlayerHandler.shootDamage = 1;
			PlayerHandler.shootRecoil = 0.7f;
			PlayerHandler.shootCriticalHit = 35;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_1)
		{
			PlayerHandler.gunEnabled = false;
			PlayerHandler.shotgunEnabled = true;
			PlayerHandler.machinegunEnabled = false;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 1)
				primaryCurrentShots = 3;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 2)
				primaryCurrentShots = 5;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.40f;
			PlayerHandler.shootReloadSpeed = 200.0f;
			PlayerHandler.shootDamage = 2;
			PlayerHandler.shootRecoil = 2.0f;
			PlayerHandler.shootCriticalHit = 10;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_2)
		{
			PlayerHandler.gunEnabled = false;
			PlayerHandler.shotgunEnabled = true;
			PlayerHandler.machinegunEnabled = false;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 1)
				primaryCurrentShots = 4;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 2)
				primaryCurrentShots = 6;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.38f;
			PlayerHandler.shootReloadSpeed = 210.0f;
			PlayerHandler.shootDamage = 2;
			PlayerHandler.shootRecoil = 1.9f;
			PlayerHandler.shootCriticalHit = 15;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_3)
		{
			PlayerHandler.gunEnabled = false;
			PlayerHandler.shotgunEnabled = true;
			PlayerHandler.machinegunEnabled = false;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 1)
				primaryCurrentShots = 5;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 2)
				primaryCurrentShots = 7;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.36f;
			PlayerHandler.shootReloadSpeed = 220.0f;
			PlayerHandler.shootDamage = 2;
			PlayerHandler.shootRecoil = 1.8f;
			PlayerHandler.shootCriticalHit = 20;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_4)
		{
			PlayerHandler.gunEnabled = false;
			PlayerHandler.shotgunEnabled = true;
			PlayerHandler.machinegunEnabled = false;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 1)
				primaryCurrentShots = 6;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 2)
				primaryCurrentShots = 8;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.34f;
			PlayerHandler.shootReloadSpeed = 230.0f;
			PlayerHandler.shootDamage = 2;
			PlayerHandler.shootRecoil = 1.7f;
			PlayerHandler.shootCriticalHit = 25;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_1)
		{
			PlayerHandler.gunEnabled = false;
			PlayerHandler.shotgunEnabled = false;
			PlayerHandler.machinegunEnabled = true;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 1)
				primaryCurrentShots = 14;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 2)
				primaryCurrentShots = 20;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.10f;
			PlayerHandler.shootReloadSpeed = 200.0f;
			PlayerHandler.shootDamage = 1;
			PlayerHandler.shootRecoil = 0.4f;
			PlayerHandler.shootCriticalHit = 5;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_2)
		{
			PlayerHandler.gunEnabled = false;
			PlayerHandler.shotgunEnabled = false;
			PlayerHandler.machinegunEnabled = true;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 1)
				primaryCurrentShots = 16;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 2)
				primaryCurrentShots = 22;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.08f;
			PlayerHandler.shootReloadSpeed = 210.0f;
			PlayerHandler.shootDamage = 1;
			PlayerHandler.shootRecoil = 0.3f;
			PlayerHandler.shootCriticalHit = 10;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_3)
		{
			PlayerHandler.gunEnabled = false;
			PlayerHandler.shotgunEnabled = false;
			PlayerHandler.machinegunEnabled = true;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 1)
				primaryCurrentShots = 18;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 2)
				primaryCurrentShots = 24;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.06f;
			PlayerHandler.shootReloadSpeed = 220.0f;
			PlayerHandler.shootDamage = 1;
			PlayerHandler.shootRecoil = 0.2f;
			PlayerHandler.shootCriticalHit = 15;
		}
		else if(LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_4)
		{
			PlayerHandler.gunEnabled = false;
			PlayerHandler.shotgunEnabled = false;
			PlayerHandler.machinegunEnabled = true;
			if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 1)
				primaryCurrentShots = 20;
			else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 2)
				primaryCurrentShots = 28;
			PlayerHandler.maxShots = primaryCurrentShots;
			PlayerHandler.shootSpeedTTL = 0.04f;
			PlayerHandler.shootReloadSpeed = 230.0f;
			PlayerHandler.shootDamage = 1;
			PlayerHandler.shootRecoil = 0.1f;
			PlayerHandler.shootCriticalHit = 20;
		}
		
		// The secondary weapon only gets its magazine size here; the shooting stats above come
		// from the primary alone.
		if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_1)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 1)
		    	secondaryCurrentShots = 5;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 2)
		    	secondaryCurrentShots = 7;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 1)
		    	secondaryCurrentShots = 6;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 2)
		    	secondaryCurrentShots = 8;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 1)
		    	secondaryCurrentShots = 7;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 2)
		    	secondaryCurrentShots = 9;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 1)
		    	secondaryCurrentShots = 8;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 2)
		    	secondaryCurrentShots = 10;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_1)
	    {
	    	if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 1)
	    		secondaryCurrentShots = 3;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 2)
	    		secondaryCurrentShots = 5;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 1)
		    	secondaryCurrentShots = 4;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 2)
		    	secondaryCurrentShots = 6;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 1)
		    	secondaryCurrentShots = 5;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 2)
		    	secondaryCurrentShots = 7;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 1)
		    	secondaryCurrentShots = 6;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 2)
		    	secondaryCurrentShots = 8;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_1)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 1)
		    	secondaryCurrentShots = 14;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 2)
		    	secondaryCurrentShots = 20;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_2)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 1)
		    	secondaryCurrentShots = 16;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 2)
		    	secondaryCurrentShots = 22;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_3)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 1)
		    	secondaryCurrentShots = 18;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 2)
		    	secondaryCurrentShots = 24;
	    }
	    else if(LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_4)
		{
		    if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 1)
		    	secondaryCurrentShots = 20;
	    	else if(LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 2)
		    	secondaryCurrentShots = 28;
	    }
	    
	    // POWERS UPGRADES
	    int upCounter = LoopHandler.powersUpgradeState[0];
	    // First power upgrade, levels 0 to 5: the blast's maximum scale, from 0.5 to 1.2.
	    if(upCounter == 0)
	    	hellBlastMaxScale = 0.5f;
	    else if(upCounter == 1)
	    	hellBlastMaxScale = 0.65f;
	    else if(upCounter == 2)
	    	hellBlastMaxScale = 0.8f;
	    else if(upCounter == 3)
	    	hellBlastMaxScale = 0.95f;
	    else if(upCounter == 4)
	    	hellBlastMaxScale = 1.05f;
	    else if(upCounter == 5)
	    	hellBlastMaxScale = 1.2f;
	    
	    upCounter = LoopHandler.powersUpgradeState[1];
	    // Second power upgrade: freeze time before fade-out is 3 s plus 1.5 s per level, so level
	    // 3 gives 7.5 s.
	    if(upCounter == 0)
	    	timeFreezeTimerTTL = 3.0f;
	    else if(upCounter == 1)
	    	timeFreezeTimerTTL = 4.5f;
	    else if(upCounter == 2)
	    	timeFreezeTimerTTL = 6.0f;
	    else if(upCounter == 3)
	    	timeFreezeTimerTTL = 7.5f;
	    else if(upCounter == 4)
	    	timeFreezeTimerTTL = 9.0f;
	    else if(upCounter == 5)
	    	timeFreezeTimerTTL = 10.5f;
	    
	    upCounter = LoopHandler.powersUpgradeState[2];
	    // Third power upgrade trades shorter heal intervals against more heals. Example: level 3
	    // heals 5 times, once every 5 s, 25 s in all.
	    if(upCounter == 0)
	    {
	    	heavenLightTimerTTL = 6.0f;
	    	maxHealings = 3;
	    }
	    else if(upCounter == 1)
	    {
	    	heavenLightTimerTTL = 6.0f;
	    	maxHealings = 4;
	    }
	    else if(upCounter == 2)
	    {
	    	heavenLightTimerTTL = 5.0f;
	    	maxHealings = 4;
	    }
	    else if(upCounter == 3)
	    {
	    	heavenLightTimerTTL = 5.0f;
	    	maxHealings = 5;
	    }
	    else if(upCounter == 4)
	    {
	    	heavenLightTimerTTL = 4.0f;
	    	maxHealings = 5;
	    }
	    else if(upCounter == 5)
	    {
	    	heavenLightTimerTTL = 4.0f;
	    	maxHealings = 6;
	    }
	    // Refills the heal count from the upgraded maximum.
	    numHealings = maxHealings;
	    
	    upCounter = LoopHandler.powersUpgradeState[3];
	    // Fourth power upgrade: arrow count is 3 plus the level.
	    if(upCounter == 0)
	    	holyArrowMaxShoots = 3;
	    else if(upCounter == 1)
	    	holyArrowMaxShoots = 4;
	    else if(upCounter == 2)
	    	holyArrowMaxShoots = 5;
	    else if(upCounter == 3)
	    	holyArrowMaxShoots = 6;
	    else if(upCounter == 4)
	    	holyArrowMaxShoots = 7;
	    else if(upCounter == 5)
	    	holyArrowMaxShoots = 8;
	    // The run starts with a full arrow supply.
	    holyArrowNumShoots = holyArrowMaxShoots;
	    
	    // STATS UPGRADES
	    upCounter = LoopHandler.statUpgradeState[0];
	    // Health upgrade, levels 0 to 4 giving 3 to 7; the player starts at full health.
	    if(upCounter == 0)
	    	maxHp = 3;
	    else if(upCounter == 1)
	    	maxHp = 4;
	    else if(upCounter == 2)
	    	maxHp = 5;
	    else if(upCounter == 3)
	    	maxHp = 6;
	    else if(upCounter == 4)
	    	maxHp = 7;
	    hp = maxHp;
	    
	    upCounter = LoopHandler.statUpgradeState[1];
	    // Energy charge factor rises by 0.2 per level, up to 1.0.
	    if(upCounter == 0)
	    	energyChargeFactor = 0.0f;
	    else if(upCounter == 1)
	    	energyChargeFactor = 0.2f;
	    else if(upCounter == 2)
	    	energyChargeFactor = 0.4f;
	    else if(upCounter == 3)
	    	energyChargeFactor = 0.6f;
	    else if(upCounter == 4)
	    	energyChargeFactor = 0.8f;
	    else if(upCounter == 5)
	    	energyChargeFactor = 1.0f;
	    
	    upCounter = LoopHandler.statUpgradeState[2];
	    // Bonus money factor rises by 0.1 per level, up to 0.5.
	    if(upCounter == 0)
	    	bonusMoneyFactor = 0.0f;
	    else if(upCounter == 1)
	    	bonusMoneyFactor = 0.1f;
	    else if(upCounter == 2)
	    	bonusMoneyFactor = 0.2f;
	    else if(upCounter == 3)
	    	bonusMoneyFactor = 0.3f;
	    else if(upCounter == 4)
	    	bonusMoneyFactor = 0.4f;
	    else if(upCounter == 5)
	    	bonusMoneyFactor = 0.5f;
	    
	    // KITS UPGRADES
	    upCounter = LoopHandler.kitUpgradeState[0];
	    // Kit values: health per kit is 1 to 3 over levels 0 to 2, energy is 0.10 plus 0.05 per
	    // level, money is 10 plus 10 per level and score is 50 plus 50 per level.
	    if(upCounter == 0)
	    	kitLifeUp = 1;
	    else if(upCounter == 1)
	    	kitLifeUp = 2;
	    else if(upCounter == 2)
	    	kitLifeUp = 3;
	    
	    upCounter = LoopHandler.kitUpgradeState[1];
	    if(upCounter == 0)
	    	kitEnergyUp = 0.10f;
	    else if(upCounter == 1)
	    	kitEnergyUp = 0.15f;
	    else if(upCounter == 2)
	    	kitEnergyUp = 0.20f;
	    else if(upCounter == 3)
	    	kitEnergyUp = 0.25f;
	    else if(upCounter == 4)
	    	kitEnergyUp = 0.30f;
	    else if(upCounter == 5)
	    	kitEnergyUp = 0.35f;
	    
	    upCounter = LoopHandler.kitUpgradeState[2];
	    if(upCounter == 0)
	    	kitMoneyUp = 10;
	    else if(upCounter == 1)
	    	kitMoneyUp = 20;
	    else if(upCounter == 2)
	    	kitMoneyUp = 30;
	    else if(upCounter == 3)
	    	kitMoneyUp = 40;
	    else if(upCounter == 4)
	    	kitMoneyUp = 50;
	    else if(upCounter == 5)
	    	kitMoneyUp = 60;
	    
	    upCounter = LoopHandler.kitUpgradeState[3];
	    if(upCounter == 0)
	    	kitScoreUp = 50;
	    else if(upCounter == 1)
	    	kitScoreUp = 100;
	    else if(upCounter == 2)
	    	kitScoreUp = 150;
	    else if(upCounter == 3)
	    	kitScoreUp = 200;
	    else if(upCounter == 4)
	    	kitScoreUp = 250;
	    else if(upCounter == 5)
	    kitScoreUp = 300;
		
		// Runs after all values above are set, so an override can rely on them.
		LoadInGameAssets();
	}
	
	/// <summary>
	/// Runs every frame. It pauses or resumes footsteps, and while not paused it advances the power
	/// effects, then the invincibility and hit overlays, then the player state machine.
	/// </summary>
	void Update()
	{
		// While paused, a playing footstep loop is paused and muted. The mute marks it as paused
		// by this code, so the resume check below restarts only that case.
		if(LoopHandler.gameInPause)
		{
			if(LoopHandler.enableSound != 0 && footstepASource != null &&
				footstepASource.clip != null && footstepASource.isPlaying)
			{
				footstepASource.Pause();
				footstepASource.mute = true;
			}
		}
		else
		{
			if(LoopHandler.enableSound != 0 && footstepASource != null &&
				footstepASource.clip != null && !footstepASource.isPlaying &&
				footstepASource.mute)
			{
				footstepASource.Play();
				footstepASource.mute = false;
			}
			
			float tmpDeltaTime = Time.deltaTime;
			// Caps the step at 1/16 s so one long frame cannot jump the effects or the movement.
			// Example: a 0.2 s hitch advances timers and position as if only 0.0625 s had passed.
			if(tmpDeltaTime > 0.0625f) { tmpDeltaTime = 0.0625f; }
			
			// One request handles one power. The first pending power among needPow01 to needPow03
			// plays its sound, then the first pending among needPow01 to needPow04 is activated
			// and its need flag cleared. Other pending need flags stay set for a later request.
			if(executePowUpAction)
			{
				if(LoopHandler.needPow01 == true)
					AudioManager.PlaySoundFX(AudioManager.POW_HEAVEN_LIGHT);
				else if(LoopHandler.needPow02 == true)
					AudioManager.PlaySoundFX(AudioManager.POW_TIME_FREEZE);
				else if(LoopHandler.needPow03 == true)
					AudioManager.PlaySoundFX(AudioManager.POW_HELLBLAST);

				executePowUpAction = false;
				if(LoopHandler.needPow01 == true)
				{
					heavenLightActive = true;
					LoopHandler.needPow01 = false;
				}
				else if(LoopHandler.needPow02 == true)
				{
					timeFreezeActive = true;
					LoopHandler.needPow02 = false;
				}
				else if(LoopHandler.needPow03 == true)
				{
					hellBlastActive = true;
					LoopHandler.needPow03 = false;
				}
				else if(LoopHandler.needPow04 == true)
				{
					holyArrowActive = true;
					LoopHandler.needPow04 = false;
				}
			}
			
			// Healing light. While it is active the rays fade in by 0.3 alpha per second until
			// opaque, and every heavenLightTimerTTL seconds one hp is restored, capped at maxHp.
			// Example: interval 6 and maxHealings 3 give three heals over 18 s; then the light
			// switches off and the count refills.
			if(heavenLightActive)
			{
				// Emission is enabled only on the frame the rays object is activated.
				if(heavenLightParticlesLightRays.gameObject.activeSelf == false)
				{
					heavenLightParticlesLightRays.gameObject.SetActive(true);
					heavenLightParticlesLightRays.enableEmission = true;
					heavenLightParticlesLight.enableEmission = true;
				}
				if(heavenLightParticlesLightRays.startColor.a < 1.0f)
				{
					heavenLightParticlesLightRays.startColor = heavenLightParticlesLightRays.startColor + new Color(0.0f, 0.0f, 0.0f, 0.3f * tmpDeltaTime);
				}
				heavenLightTimer += tmpDeltaTime;
				if(heavenLightTimer >= heavenLightTimerTTL)
				{
					heavenLightTimer = 0;
					hp += 1;
					if(hp > maxHp) hp = maxHp;
					numHealings -= 1;
					if(numHealings <= 0)
					{
						heavenLightActive = false;
						numHealings = maxHealings;
					}
				}
				// The inner light copies the rays' alpha so both fade together.
				Color lightColor = heavenLightParticlesLight.startColor;
				lightColor.a = heavenLightParticlesLightRays.startColor.a;
				heavenLightParticlesLight.startColor = lightColor;
			}
			else if(heavenLightActive == false)
			{
				// After switching off, emission stops at once but the rays keep fading at 0.3
				// alpha per second. The object is deactivated when alpha reaches zero, with alpha
				// pinned at exactly 0 so the next fade-in starts clean.
				if(heavenLightParticlesLightRays.startColor.a > 0.0f)
				{
					if(heavenLightParticlesLightRays.enableEmission)
					{
						heavenLightParticlesLightRays.enableEmission = false;
						heavenLightParticlesLight.enableEmission = false;
					}
					heavenLightParticlesLightRays.startColor = heavenLightParticlesLightRays.startColor - new Color(0.0f, 0.0f, 0.0f, 0.3f * tmpDeltaTime);
					if(heavenLightParticlesLightRays.startColor.a <= 0.0f)
					{
						Color raysColor = heavenLightParticlesLightRays.startColor;
						raysColor.a = 0.0f;
						heavenLightParticlesLightRays.startColor = raysColor;
						heavenLightParticlesLightRays.gameObject.SetActive(false);
					}
					Color lightColor = heavenLightParticlesLight.startColor;
					lightColor.a = heavenLightParticlesLightRays.startColor.a;
					heavenLightParticlesLight.startColor = lightColor;
				}
			}
			
			// Hell blast: on its first active frame it is placed 2 units in front of the camera
			// rig. It then grows by 1 scale unit per second on all axes, up to hellBlastMaxScale.
			if(hellBlastActive)
			{
				if(hellBlastTransform.gameObject.activeSelf == false)
				{
					hellBlastTransform.gameObject.SetActive(true);
					hellBlastParticles.enableEmission = true;
					hellBlastTransform.position = cameraTransform.position + (cameraTransform.forward * 2.0f);
				}
				tmpVec = hellBlastTransform.localScale;
				tmpVec.x += tmpDeltaTime;
				if(tmpVec.x > hellBlastMaxScale)
					tmpVec.x = hellBlastMaxScale;
				tmpVec.y = tmpVec.z = tmpVec.x;
				hellBlastTransform.localScale = tmpVec;
				hellBlastTimer += tmpDeltaTime;
				// Alpha rises by 1 per second, to at most 0.5, while the blast grows; once at full
				// size and at least 1.5 s old it falls by 1 per second and emission stops.
				// Example: max scale 0.5, from zero scale and alpha, reaches full size and 0.5
				// alpha at 0.5 s, holds until 1.5 s and is gone around 2 s.
				if(tmpVec.x < hellBlastMaxScale)
				{
					colorExplosion.a = Mathf.Clamp(colorExplosion.a + tmpDeltaTime, 0.0f, 0.5f);
				}
				else if(tmpVec.x >= hellBlastMaxScale && hellBlastTimer >= 1.5f)
				{
					colorExplosion.a = Mathf.Clamp(colorExplosion.a - tmpDeltaTime, 0.0f, 0.5f);
					if(hellBlastParticles.enableEmission)
					{
						hellBlastParticles.enableEmission = false;
					}
				}
				hellBlastRenderer.material.SetColor("_TintColor", colorExplosion);
				// When faded out, the blast is switched off, hidden, made transparent and shrunk
				// to zero, so the next activation starts from nothing.
				if(colorExplosion.a <= 0.0f)
				{
					hellBlastActive = false;
					hellBlastTimer = 0;
					hellBlastTransform.gameObject.SetActive(false);
					colorExplosion.a = 0.0f;
					hellBlastRenderer.material.SetColor("_TintColor", colorExplosion);
					hellBlastTransform.localScale = Vector3.zero;
				}
				// Scrolls the texture upward 2 units per second and subtracts 1 once past 1,
				// keeping the offset in a small range.
				Vector2 texOffset = hellBlastRenderer.material.mainTextureOffset;
				texOffset.y += tmpDeltaTime * 2.0f;
				hellBlastRenderer.material.mainTextureOffset = texOffset;
				if(hellBlastRenderer.material.mainTextureOffset.y > 1.0f)
				{
					texOffset = hellBlastRenderer.material.mainTextureOffset;
					texOffset.y = texOffset.y - 1.0f;
					hellBlastRenderer.material.mainTextureOffset = texOffset;
				}
			}
			
			// Freeze overlay: alpha rises by 1 per second while the timer is below
			// timeFreezeTimerTTL, then falls by 1 per second, and the effect ends and hides at
			// zero alpha. Example: with 3 s it is fully visible after 1 s, starts fading at 3 s
			// and ends near 4 s.
			if(timeFreezeActive)
			{
				if(timeFreezeTransform.gameObject.activeSelf == false)
					timeFreezeTransform.gameObject.SetActive(true);
				timeFreezeTimer += tmpDeltaTime;
				if(timeFreezeTimer < timeFreezeTimerTTL)
				{
					colorFreeze.a = Mathf.Clamp(colorFreeze.a + tmpDeltaTime, 0.0f, 1.0f);
				}
				else if(timeFreezeTimer >= timeFreezeTimerTTL)
				{
					colorFreeze.a = Mathf.Clamp(colorFreeze.a - tmpDeltaTime, 0.0f, 1.0f);
					if(colorFreeze.a <= 0.0f)
					{
						colorFreeze.a = 0.0f;
						timeFreezeActive = false;
						timeFreezeTimer = 0;
						timeFreezeTransform.gameObject.SetActive(false);
					}
				}
				timeFreezeRenderer.material.SetColor("_TintColor", colorFreeze);
			}
			
			// Invincibility overlay, same pattern with INVINCIBILITY_TTL. isInvincible stays true
			// until the fade-out completes, about one second past the TTL from full alpha.
			if(isInvincible)
			{
				if(invincibilityTransform.gameObject.activeSelf == false)
					invincibilityTransform.gameObject.SetActive(true);
				invincibilityTimer += tmpDeltaTime;
				if(invincibilityTimer < INVINCIBILITY_TTL)
				{
					colorInvincibility.a = Mathf.Clamp(colorInvincibility.a + tmpDeltaTime, 0.0f, 1.0f);
				}
				else if(invincibilityTimer >= INVINCIBILITY_TTL)
				{
					colorInvincibility.a = Mathf.Clamp(colorInvincibility.a - tmpDeltaTime, 0.0f, 1.0f);
					if(colorInvincibility.a <= 0.0f)
					{
						colorInvincibility.a = 0.0f;
						isInvincible = false;
						invincibilityTimer = 0;
						invincibilityTransform.gameObject.SetActive(false);
					}
				}
				invincibilityRenderer.material.SetColor("_TintColor", colorInvincibility);
			}
			
			// Hit flash brightens three times faster, reaching full alpha about 0.33 s in from
			// zero. After HIT_TTL it fades at 1 per second, so isHit clears about 1.5 s after the
			// hit begins.
			if(isHit)
			{
				if(hitTransform.gameObject.activeSelf == false)
					hitTransform.gameObject.SetActive(true);
				hitTimer += tmpDeltaTime;
				if(hitTimer < HIT_TTL)
				{
					colorHit.a = Mathf.Clamp(colorHit.a + (3.0f * tmpDeltaTime), 0.0f, 1.0f);
				}
				else if(hitTimer >= HIT_TTL)
				{
					colorHit.a = Mathf.Clamp(colorHit.a - tmpDeltaTime, 0.0f, 1.0f);
					if(colorHit.a <= 0.0f)
					{
						colorHit.a = 0.0f;
						isHit = false;
						hitTimer = 0;
						hitTransform.gameObject.SetActive(false);
					}
				}
				hitRenderer.material.SetColor("_TintColor", colorHit);
			}
		
			// BORN lasts exactly one frame; the first unpaused Update after GoNow makes it LIVE.
			if(state == PlayerHandler.BORN)
			{
				state = PlayerHandler.LIVE;
			}
			else if(state == PlayerHandler.LIVE)
			{
				// Death is checked before any movement, so a frame with hp at zero or below does
				// no moving or turning.
				if(hp <= 0)
				{
					state = PlayerHandler.DEAD;
				}
				else if(subState == PlayerHandler.MOVE)
				{
					// Movement waits while the station reports any state other than
					// PlayerHandler.NONE.
					if(currentStationScript.stationState == PlayerHandler.NONE)
					{
						float dist = Vector3.Distance(currentStationTransform.position, objectTransform.position);
						// A frame's travel is cameraSpeed × cameraAcc × dt. If the remaining
						// distance is no more than that, the player is snapped to the station
						// instead of overshooting it.
						if(dist > cameraSpeed * cameraAcc * tmpDeltaTime)
						{
							// Brake zone: within 20 frames' worth of travel at the current pace,
							// speed eases down. Example: cameraSpeed 3, cameraAcc 1 and dt 0.02
							// make a step of 0.06, so braking starts within 1.2 units. Farther
							// away, cameraAcc rises by 1 per second up to 1.
							if(dist > 20.0f * cameraSpeed * cameraAcc * tmpDeltaTime)
							{
								cameraAcc += tmpDeltaTime;
								if(cameraAcc > 1.0f)
									cameraAcc = 1.0f;
								// Footsteps swell by 1.5 volume per second while accelerating and
								// start if silent.
								if(LoopHandler.enableSound != 0 &&
									footstepASource != null && footstepASource.isPlaying)
								{
									footstepASource.volume = footstepASource.volume + tmpDeltaTime * 1.5f;
									if(footstepASource.volume > 1.0f)
										footstepASource.volume = 1.0f;
								}
								if(LoopHandler.enableSound != 0 &&
									footstepASource != null &&
									footstepASource.clip != null && !footstepASource.isPlaying)
									footstepASource.Play();
							}
							else
							{
								// Braking lowers cameraAcc by 2 per second but keeps it at 0.15 or
								// more, so the player always arrives. Footsteps fade by 1.75 per
								// second and stop at zero.
								cameraAcc -= 2.0f * tmpDeltaTime;
								if(cameraAcc < 0.15f)
									cameraAcc = 0.15f;
								if(LoopHandler.enableSound != 0 &&
									footstepASource != null && footstepASource.isPlaying)
								{
									footstepASource.volume = footstepASource.volume - tmpDeltaTime * 1.75f;
									if(footstepASource.volume <= 0)
									{
										footstepASource.volume = 0;
										footstepASource.Stop();
									}
								}
							}
							objectTransform.position = objectTransform.position + (dirVector * cameraAcc * tmpDeltaTime);
							// The camera rig follows the player's position exactly.
							cameraTransform.position = objectTransform.position;
						}
						else
						{
							objectTransform.position = currentStationTransform.position;
							cameraTransform.position = currentStationTransform.position;
						}
				
						float angle = 0;
						float maxAcc = 0;
						// For the first 40 percent of the leg the view turns toward the travel
						// direction, and after that toward the station's facing.
						if(dist > 0.6f * totalDistanceFromStation)
						{
							// rotate towards 'normalizedDirVector'
							angle = Vector3.Angle(cameraTransform.forward, normalizedDirVector);
							// The turn speed cap grows with the size of the turn: a 90 degree turn
							// caps at 0.5, and any turn under 27 degrees uses the 0.15 floor.
							maxAcc = angleToReach / 180.0f;
							if(maxAcc < 0.15f) maxAcc = 0.15f;
							// Turn speed eases out as the remaining angle shrinks. Example:
							// angleToReach 90 and angle 90 give 180/90 = 2, clamped to 0.5, so the
							// speed is 1.5. RotateTowards takes that in radians per second. Near
							// the end, or with nothing to turn, the speed settles at the 0.15 floor.
							cameraRotAcc = Mathf.Clamp(angleToReach > 0 ? (angle * 2.0f) / angleToReach : 0, 0.15f, maxAcc);
							cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED * cameraRotAcc;
							newDir = Vector3.RotateTowards(cameraTransform.forward,
															normalizedDirVector,
															cameraRotSpeed * tmpDeltaTime,
															0);
						}
						else
						{
							// rotate towards 'currentStationTransform.forward'
							if(maxRotAccReached)
							{
								// On the first frame of the final phase, angleToReach is
								// re-measured toward the station's facing and the acceleration
								// restarts; the flag stops this from repeating every frame.
								maxRotAccReached = false;
								cameraRotAcc = 0;
								angleToReach = Vector3.Angle(cameraTransform.forward, currentStationTransform.forward);
							}
							angle = Vector3.Angle(cameraTransform.forward, currentStationTransform.forward);
							maxAcc = angleToReach / 180.0f;
							if(maxAcc < 0.15f) maxAcc = 0.15f;
							// Same easing as the first phase, now measured against the station's
							// facing.
							cameraRotAcc = Mathf.Clamp(angleToReach > 0 ? (angle * 2.0f) / angleToReach : 0, 0.15f, maxAcc);
							cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED * cameraRotAcc;
							newDir = Vector3.RotateTowards(cameraTransform.forward,
															currentStationTransform.forward,
															cameraRotSpeed * tmpDeltaTime,
															0);
						}
						// LookRotation keeps world up, so the rig does not roll during the turn.
						cameraTransform.rotation = Quaternion.LookRotation(newDir);
						
						// Arrival needs both position and facing within 0.01 (0.0001 squared).
						// Only then is the station initialised and the leg ended, so the view may
						// keep turning after the player has stopped.
						if((objectTransform.position - currentStationTransform.position).sqrMagnitude < 0.0001f)
							if((currentStationTransform.forward - cameraTransform.forward).sqrMagnitude < 0.0001f)
							{
								cameraRotAcc = 0;
								cameraAcc = 0;
								maxRotAccReached = true;
								objectTransform.position = currentStationTransform.position;
								cameraTransform.position = currentStationTransform.position;
								currentStationScript.Init();
								// NONE matches no sub-state branch, so the player stays idle until
								// SetNextStation picks the next leg.
								subState = PlayerHandler.NONE;
								if(LoopHandler.enableSound != 0 &&
									footstepASource != null &&
									footstepASource.clip != null && footstepASource.isPlaying)
								{
									footstepASource.volume = 0;
									footstepASource.Stop();
								}
							}
					}
				}
				else if(subState == PlayerHandler.LOOK_RIGHT)
				{
					// Look sweep to the right. Acceleration rises by 2 per second during the first
					// half of the target angle and falls by 1 per second, floor 0.15, during the
					// second half. Each frame turns 3 × 27 × cameraRotAcc × dt degrees, so at full
					// acceleration the rig turns 81 degrees per second.
					if(rotDegreeCounter >= rndDegreeRight * 0.5f)
					{
						cameraRotAcc -= tmpDeltaTime;
						if(cameraRotAcc < 0.15f)
							cameraRotAcc = 0.15f;
					}
					else if(rotDegreeCounter < rndDegreeRight * 0.5f)
					{
						cameraRotAcc += 2.0f * tmpDeltaTime;
						if(cameraRotAcc > 1.0f)
							cameraRotAcc = 1.0f;
					}
					cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED * cameraRotAcc * 27.0f * tmpDeltaTime;
					rotDegreeCounter += cameraRotSpeed;
					cameraTransform.Rotate(0, cameraRotSpeed, 0);
					// When the counted degrees reach the target the sweep ends and movement starts
					// with the view still turned; the MOVE branch then turns it back toward the
					// travel direction.
					if(rotDegreeCounter >= rndDegreeRight)
					{
						subState = PlayerHandler.MOVE;
						cameraRotAcc = 0;
					}
				}
				else if(subState == PlayerHandler.LOOK_LEFT)
				{
					// Mirror of the right sweep with a negative yaw.
					if(rotDegreeCounter >= rndDegreeLeft * 0.5f)
					{
						cameraRotAcc -= tmpDeltaTime;
						if(cameraRotAcc < 0.15f)
							cameraRotAcc = 0.15f;
					}
					else if(rotDegreeCounter < rndDegreeLeft * 0.5f)
					{
						cameraRotAcc += 2.0f * tmpDeltaTime;
						if(cameraRotAcc > 1.0f)
							cameraRotAcc = 1.0f;
					}
					cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED * cameraRotAcc * 27.0f * tmpDeltaTime;
					rotDegreeCounter += cameraRotSpeed;
					cameraTransform.Rotate(0, -cameraRotSpeed, 0);
					if(rotDegreeCounter >= rndDegreeLeft)
					{
						subState = PlayerHandler.MOVE;
						cameraRotAcc = 0;
					}
				}
				else if(subState == PlayerHandler.LOOK_RIGHT_LEFT)
				{
					// First half of a right-then-left sweep; when it ends, the counter and
					// acceleration reset for the left half.
					if(lookState == PlayerHandler.LOOK_RIGHT)
					{
						if(rotDegreeCounter >= rndDegreeRight * 0.5f)
						{
							cameraRotAcc -= tmpDeltaTime;
							if(cameraRotAcc < 0.15f)
								cameraRotAcc = 0.15f;
						}
						else if(rotDegreeCounter < rndDegreeRight * 0.5f)
						{
							cameraRotAcc += 2.0f * tmpDeltaTime;
							if(cameraRotAcc > 1.0f)
								cameraRotAcc = 1.0f;
						}
						cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED * cameraRotAcc * 27.0f * tmpDeltaTime;
						rotDegreeCounter += cameraRotSpeed;
						cameraTransform.Rotate(0, cameraRotSpeed, 0);
						if(rotDegreeCounter >= rndDegreeRight)
						{
							lookState = PlayerHandler.LOOK_LEFT;
							rotDegreeCounter = 0;
							cameraRotAcc = 0;
						}
					}
					// Not an else, so on the frame the right half ends, the left half also takes
					// its first small step.
					if(lookState == PlayerHandler.LOOK_LEFT)
					{
						if(rotDegreeCounter >= rndDegreeLeft * 0.5f)
						{
							cameraRotAcc -= tmpDeltaTime;
							if(cameraRotAcc < 0.15f)
								cameraRotAcc = 0.15f;
						}
						else if(rotDegreeCounter < rndDegreeLeft * 0.5f)
						{
							cameraRotAcc += 2.0f * tmpDeltaTime;
							if(cameraRotAcc > 1.0f)
								cameraRotAcc = 1.0f;
						}
						cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED * cameraRotAcc * 27.0f * tmpDeltaTime;
						rotDegreeCounter += cameraRotSpeed;
						cameraTransform.Rotate(0, -cameraRotSpeed, 0);
						if(rotDegreeCounter >= rndDegreeLeft)
						{
							subState = PlayerHandler.MOVE;
							cameraRotAcc = 0;
						}
					}
				}
				else if(subState == PlayerHandler.LOOK_LEFT_RIGHT)
				{
					// The left-then-right sweep starts with lookState LOOK_LEFT, so this block is
					// skipped until the left half below finishes. Because this block runs first,
					// the switch takes effect on the next frame.
					if(lookState == PlayerHandler.LOOK_RIGHT)
					{
						if(rotDegreeCounter >= rndDegreeRight * 0.5f)
						{
							cameraRotAcc -= tmpDeltaTime;
							if(cameraRotAcc < 0.15f)
								cameraRotAcc = 0.15f;
						}
						else if(rotDegreeCounter < rndDegreeRight * 0.5f)
						{
							cameraRotAcc += 2.0f * tmpDeltaTime;
							if(cameraRotAcc > 1.0f)
								cameraRotAcc = 1.0f;
						}
						cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED * cameraRotAcc * 27.0f * tmpDeltaTime;
						rotDegreeCounter += cameraRotSpeed;
						cameraTransform.Rotate(0, cameraRotSpeed, 0);
						if(rotDegreeCounter >= rndDegreeRight)
						{
							subState = PlayerHandler.MOVE;
							cameraRotAcc = 0;
						}
					}
					// Left half of the left-then-right sweep; its end resets the counter and hands
					// over to the right half.
					if(lookState == PlayerHandler.LOOK_LEFT)
					{
						if(rotDegreeCounter >= rndDegreeLeft * 0.5f)
						{
							cameraRotAcc -= tmpDeltaTime;
							if(cameraRotAcc < 0.15f)
								cameraRotAcc = 0.15f;
						}
						else if(rotDegreeCounter < rndDegreeLeft * 0.5f)
						{
							cameraRotAcc += 2.0f * tmpDeltaTime;
							if(cameraRotAcc > 1.0f)
								cameraRotAcc = 1.0f;
						}
						cameraRotSpeed = PlayerHandler.CAMERA_ROT_SPEED * cameraRotAcc * 27.0f * tmpDeltaTime;
						rotDegreeCounter += cameraRotSpeed;
						cameraTransform.Rotate(0, -cameraRotSpeed, 0);
						if(rotDegreeCounter >= rndDegreeLeft)
						{
							lookState = PlayerHandler.LOOK_RIGHT;
							rotDegreeCounter = 0;
							cameraRotAcc = 0;
						}
					}
				}
				// Zeroes roll after any turn, so yaw sweeps around a tilted axis cannot leave the
				// camera tilted.
				Vector3 camEuler = cameraTransform.localEulerAngles;
				camEuler.z = 0;
				cameraTransform.localEulerAngles = camEuler;
			} // state == PlayerHandler.LIVE
			else if(state == PlayerHandler.DEAD)
			{
				// Set on every frame while DEAD; within this class only RegeneratePlayer or GoNow
				// change the state again.
				LoopHandler.needGameOverState = true;
			}
		}
	}
	
	/// <summary>
	/// Turns off every effect and makes it transparent. The effect objects are static and outlive
	/// this component, so this leaves them hidden for any later instance.
	/// </summary>
	void OnDestroy()
	{
		heavenLightActive = false;
		heavenLightParticlesLightRays.gameObject.SetActive(false);
		heavenLightParticlesLightRays.enableEmission = false;
		heavenLightParticlesLight.enableEmission = false;
		float alfa = 0.0f;
		// Both particle colours get zero alpha, so the next fade-in starts from fully transparent.
		Color tmpColor = heavenLightParticlesLight.startColor;
		tmpColor.a = alfa;
		heavenLightParticlesLight.startColor = tmpColor;
		tmpColor = heavenLightParticlesLightRays.startColor;
		tmpColor.a = alfa;
		heavenLightParticlesLightRays.startColor = tmpColor;
		
		hellBlastActive = false;
		hellBlastTransform.gameObject.SetActive(false);
		colorExplosion.a = 0.0f;
		hellBlastRenderer.material.SetColor("_TintColor", colorExplosion);
		hellBlastTransform.localScale = Vector3.zero;
		
		timeFreezeActive = false;
		timeFreezeTransform.gameObject.SetActive(false);
		colorFreeze.a = 0.0f;
		timeFreezeRenderer.material.SetColor("_TintColor", colorFreeze);
		
		isInvincible = false;
		invincibilityTransform.gameObject.SetActive(false);
		colorInvincibility.a = 0.0f;
		invincibilityRenderer.material.SetColor("_TintColor", colorInvincibility);
		
		isHit = false;
		hitTransform.gameObject.SetActive(false);
		colorHit.a = 0.0f;
		hitRenderer.material.SetColor("_TintColor", colorHit);
		
		UnloadInGameAssets();
	}
	
	/// <summary>
	/// The layer test runs only while the player is LIVE.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(state == PlayerHandler.LIVE)
		{
			int otherLayer = other.gameObject.layer;
			if(otherLayer == StageHandler.ENEMY)
			{
			}
		}
	}
	
	/// <summary>
	/// Same guard as OnTriggerEnter.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(state == PlayerHandler.LIVE)
		{
			int otherLayer = other.gameObject.layer;
			if(otherLayer == StageHandler.ENEMY)
			{
			}
		}
	}
	
	#endregion
	
	public virtual void Main() {}
}
