/*
 * Drives one pooled enemy from spawn to death. InitElement resets it and sets its hit points,
 * collider, speed and first actions. Update moves state from BORN to LIVE once the station is live
 * and the delay is over, and to DEAD when hit points run out; it then scores the kill and calls
 * FreeElement to deactivate the enemy for reuse. subStateArray holds the current action in slot 0
 * and the action to resume in slot 1. The trigger callbacks steer Update through shared fields,
 * and the static knife and hit-effect pools are shared by all enemies and filled by the first
 * Start.
 */
using System;

[System.Serializable]
public class EnemyHandler : UnityEngine.MonoBehaviour
{
	 /// <summary>
	 /// Gives the fields their defaults before the first spawn: the enemy starts free, with state,
	 /// priority, type and start action at NONE, and level 1. subStateArray is created here once
	 /// with two slots and is reused by every spawn. layerMask is built once for the capsule check
	 /// that ceiling walkers run in Update.
	 /// </summary>
	 public EnemyHandler() {
	       isFree=true;
	       state=NONE;
	       priority=NONE; 
	       enemyType=NONE;
	       enemySubType=NONE;
	       enemyLevel=1;
	       subStateArray=new int[2];
	       enemyStartState=NONE;
	       finalDestination=UnityEngine.Vector3.zero;
	       jumpAcc=1f;
	       // Bit mask with only the enemy layer set, so Physics.CheckCapsule in Update sees only
	       // colliders on that layer; if that layer were 8, the mask would be 256.
	       layerMask=1<<StageHandler.ENEMY;
	       baseScale=UnityEngine.Vector3.zero;
	       dirVector=UnityEngine.Vector3.zero;
	       newDir=UnityEngine.Vector3.zero;
	       tmpVec=UnityEngine.Vector3.zero;
	       tmpVec2=UnityEngine.Vector3.zero;
	}
    [System.NonSerialized]
    public static int NONE=-1;
    /// <summary>
    /// Life-cycle codes, compared against state only. LIVE and DEAD have the values 1 and 2, the
    /// same as WALK and RUN, and VAMPIRE is also 1; the sets are kept apart by being compared
    /// against different fields.
    /// </summary>
    [System.NonSerialized]
    public static int LIVE=1;
    [System.NonSerialized]
    public static int DEAD=2;
    /// <summary>
    /// Action codes stored in subStateArray. Update plays one clip per code, and InitElement picks
    /// the first actions from the start state passed in.
    /// </summary>
    [System.NonSerialized]
    public static int WALK=1;
    [System.NonSerialized]
    public static int RUN=2;
    [System.NonSerialized]
    public static int FLOAT=3;
    [System.NonSerialized]
    public static int JUMP_RISE=4;
    [System.NonSerialized]
    public static int JUMP_FALL=5;
    [System.NonSerialized]
    public static int ATTACK_RIGHT=6;
    [System.NonSerialized]
    public static int ATTACK_LEFT=7;
    [System.NonSerialized]
    public static int HIT=8;
    [System.NonSerialized]
    public static int FALL=9;
    [System.NonSerialized]
    public static int ESCAPE=10;
    [System.NonSerialized]
    public static int ATTACK_BITE=11;
    [System.NonSerialized]
    public static int STAND_UP=12;
    [System.NonSerialized]
    public static int CRAWL=13;
    [System.NonSerialized]
    public static int ATTACK_GROUND=14;
    [System.NonSerialized]
    public static int SPIDER_WALK=15;
    [System.NonSerialized]
    public static int LANDING=16;
    [System.NonSerialized]
    public static int KNIFE_ATTACK=17;
    /// <summary>
    /// With no initializer BORN is 0, the value state holds from InitElement until the spawn delay
    /// ends.
    /// </summary>
    [System.NonSerialized]
    public static int BORN;
    /// <summary>
    /// STAY is also 0, as it has no initializer. It is the standing action in which ground enemies
    /// wait between attacks, knife throwers throw, and crows wait before taking off.
    /// </summary>
    [System.NonSerialized]
    public static int STAY;
    /// <summary>
    /// Type codes compared against enemyType. VAMPIRE_M and VAMPIRE_F are compared against
    /// enemySubType instead, and pick the moan a vampire plays when hit.
    /// </summary>
    [System.NonSerialized]
    public static int VAMPIRE=1;
    [System.NonSerialized]
    public static int VAMPIRE_M=2;
    [System.NonSerialized]
    public static int VAMPIRE_F=3;
    [System.NonSerialized]
    public static int WEREWOLF=4;
    /// <summary>
    /// ZOMBIE has no initializer, so its value is 0; an enemyType left at the constructor's NONE
    /// matches none of the type branches.
    /// </summary>
    [System.NonSerialized]
    public static int ZOMBIE;
    [System.NonSerialized]
    public static int CROW=5;
    [System.NonSerialized]
    public static int MAIDEN=6;
    [UnityEngine.HideInInspector]
    public bool isAssigned;
    /// <summary>
    /// True while the enemy sits in the pool; InitElement clears it and FreeElement sets it again.
    /// </summary>
    [UnityEngine.HideInInspector]
    public bool isFree;
    [UnityEngine.HideInInspector]
    public bool isVisible;
    /// <summary>
    /// BORN, LIVE or DEAD after InitElement, and NONE before the first spawn.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int state;
    /// <summary>
    /// Right of way: in OnTriggerStay an enemy touching one with a lower priority is held for half
    /// a second, so lower numbers go first. OnTriggerEnter lowers it by 100 when the enemy reaches
    /// the player.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int priority;
    /// <summary>
    /// Damage of one arm attack or ground attack, and of a crow that reaches the player; a bite
    /// deals this plus one.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int enemyStrength;
    /// <summary>
    /// Part hit points, set by InitElement from enemyType and enemyLevel. An arm hit or a head hit
    /// lowers that part and bodyHp together, so bodyHp drops on every hit.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int headHp;
    [UnityEngine.HideInInspector]
    public int rightArmHp;
    [UnityEngine.HideInInspector]
    public int leftArmHp;
    [UnityEngine.HideInInspector]
    public int bodyHp;
    /// <summary>
    /// This class only reads it after the constructor sets NONE. It picks the speed clamp, hit
    /// points, clips, sounds and score.
    /// </summary>
    public int enemyType;
    public int enemySubType;
    /// <summary>
    /// Picks the hit point set in InitElement. From stage 16 InitElement raises it to 3 for
    /// werewolves and to 2 for crows.
    /// </summary>
    public int enemyLevel;
    /// <summary>
    /// Current move speed. It grows by 5 per second toward maxSpeed and is set to 0 whenever the
    /// enemy is held.
    /// </summary>
    public float speed;
    /// <summary>
    /// Top speed: InitElement's baseSpeed clamped to the range of the type.
    /// </summary>
    public float maxSpeed;
    /// <summary>
    /// Slot 0 is the action Update carries out this frame. Slot 1 is the action slot 0 returns to
    /// when a one-off action such as a hit, an attack, a stand-up or a jump ends.
    /// </summary>
    private int[] subStateArray;
    private int enemyStartState;
    /// <summary>
    /// Set by OnTriggerEnter on reaching the player or a maiden. While it is true the enemy stops
    /// following its path and instead turns, attacks or, for a crow, flies at the player.
    /// </summary>
    private bool destinationReached;
    private bool destinationIsPlayer;
    private bool destinationIsMaiden;
    /// <summary>
    /// Index into pathNodeList of the node being walked to. It only grows, and never passes the
    /// last index, which marks the final leg.
    /// </summary>
    private int currentPathID;
    private UnityEngine.Transform[] pathNodeList;
    /// <summary>
    /// Hold timer counted down on each LIVE frame. While it is zero or above the enemy does not
    /// gain speed or follow its path; OnTriggerStay and the ceiling check set it to 0.5.
    /// </summary>
    private float waitTimer;
    /// <summary>
    /// Crows only: stayTimer counts up to stayTimeTTL, a random wait, and the crow takes off when
    /// it gets there.
    /// </summary>
    private float stayTimer;
    private float stayTimeTTL;
    /// <summary>
    /// Point the enemy heads for on its last leg: the last node, or a spot 0.8 to either side of
    /// the camera, as picked by finalDestinationRequest.
    /// </summary>
    private UnityEngine.Vector3 finalDestination;
    /// <summary>
    /// While true, Update turns the enemy in place toward its current node, and clears the flag
    /// once the facing matches.
    /// </summary>
    private bool needOrientation;
    /// <summary>
    /// Makes each attack deal damage at most once; it is cleared when a new attack is chosen.
    /// </summary>
    private bool damageDone;
    /// <summary>
    /// Vertical speed factor for jumps: the vertical speed is Y_SPEED times jumpAcc, so 6 upward at
    /// 1 and 12 downward at the floor of -2.
    /// </summary>
    private float jumpAcc;
    /// <summary>
    /// Height at the start of the jump. The rise stops 1 above it and the landing snaps back to it.
    /// </summary>
    private float startJumpY;
    /// <summary>
    /// delayTimer counts BORN time while the station is live, up to delayTimerTTL.
    /// </summary>
    private float delayTimer;
    private float delayTimerTTL;
    /// <summary>
    /// attackTimer counts standing or crawling time at the destination, and a knife thrower's time
    /// between throws. An attack starts when it reaches attackTimerTTL.
    /// </summary>
    private float attackTimer;
    private float attackTimerTTL;
    /// <summary>
    /// Keeps one throw clip from spawning more than one knife.
    /// </summary>
    private bool knifeCreated;
    /// <summary>
    /// Crow hover clock: zero while the crow climbs, then it grows each frame and drives the sine
    /// bob at camera height.
    /// </summary>
    private float yRotAcc;
    /// <summary>
    /// Downward speed while falling from the ceiling; it grows by 20 per second.
    /// </summary>
    private float fallAcc;
    [UnityEngine.HideInInspector]
    public bool enemyHeadHit;
    [UnityEngine.HideInInspector]
    public bool enemyBodyHit;
    [UnityEngine.HideInInspector]
    public bool enemyArmLeftHit;
    [UnityEngine.HideInInspector]
    public bool enemyArmRightHit;
    private int layerMask;
    /// <summary>
    /// Set by an explosion hit. A kill with it set scores as usual but adds no energy charge.
    /// </summary>
    private bool killedByPowers;
    /// <summary>
    /// Scale read in Start and restored by each InitElement.
    /// </summary>
    private UnityEngine.Vector3 baseScale;
    /// <summary>
    /// Unit move direction on the ground plane. The enemy moves along it while its facing only
    /// turns toward it; jumps, crow flight and the step back on touching the player reuse it.
    /// </summary>
    private UnityEngine.Vector3 dirVector;
    private float angleRot;
    private UnityEngine.Vector3 newDir;
    /// <summary>
    /// Scratch vectors; a value in them only matters within the step that wrote it.
    /// </summary>
    private UnityEngine.Vector3 tmpVec;
    private UnityEngine.Vector3 tmpVec2;
    [System.NonSerialized]
    public static float BASE_SPEED=10f;
    [System.NonSerialized]
    public static float Y_SPEED=6f;
    [System.NonSerialized]
    public static int DIR_RIGHT=1;
    [System.NonSerialized]
    public static int DIR_LEFT;
    [System.NonSerialized]
    public static int ZOMBIE_SCORE=15;
    [System.NonSerialized]
    public static int VAMPIRE_SCORE=25;
    [System.NonSerialized]
    public static int WEREWOLF_SCORE=35;
    [System.NonSerialized]
    public static int CROW_SCORE=20;
    [System.NonSerialized]
    public static int finalDestinationRequest;
    [System.NonSerialized]
    public static int enemyLatestScore;
    [System.NonSerialized]
    public static bool enemyIsHeadShot;
    [System.NonSerialized]
    public static KnifeHandler[] knivesPool=new KnifeHandler[15];
    [System.NonSerialized]
    public static FxPlayerHitHandler[] fxPlayerHitPool=new FxPlayerHitHandler[5];
    private UnityEngine.Renderer objectRenderer;
    private UnityEngine.Transform objectTransform;
    /// <summary>
    /// Body models. InitElement shows only fullbodyTransform, and Update swaps in a one-arm or
    /// armless model as arms are lost. Update uses them without null checks, so enemies that can
    /// lose an arm and live need them assigned.
    /// </summary>
    public UnityEngine.Transform fullbodyTransform;
    public UnityEngine.Transform armDxOnlyTransform;
    public UnityEngine.Transform armSxOnlyTransform;
    public UnityEngine.Transform armlessTransform;
    public UnityEngine.Transform shadowTransform;
    /// <summary>
    /// Root trigger box. InitElement sizes it to the start pose; Update widens it for a ceiling
    /// fall and narrows it again on landing.
    /// </summary>
    public UnityEngine.BoxCollider rootCollider;
    /// <summary>
    /// Last ragdoll spawned at death; OnDestroy destroys it.
    /// </summary>
    private UnityEngine.Transform ragdollTransform;
    /// <summary>
    /// Enemy last met in OnTriggerStay.
    /// </summary>
    private EnemyHandler otherEnemyScript;
    /// <summary>
    /// Maiden under attack. It is set on entering a maiden range and cleared once her hp reaches
    /// zero, or by FreeElement.
    /// </summary>
    private MaidenHandler currentMaidenScript;
    /// <summary>
    /// Spawn station; its stationState decides when BORN can end.
    /// </summary>
    private StationHandler currentStationScript;
    /// <summary>
    /// Stump effects shown when the matching arm is lost without the enemy dying.
    /// </summary>
    public UnityEngine.ParticleSystem rightParticles;
    public UnityEngine.ParticleSystem leftParticles;
    /// <summary>
    /// ragdollPrefab is spawned at death. knifePrefab and fxBloodPlayerHitPrefab are only used to
    /// fill the shared pools.
    /// </summary>
    public UnityEngine.Transform ragdollPrefab;
    public UnityEngine.Transform knifePrefab;
    public UnityEngine.Transform fxBloodPlayerHitPrefab;
    /// <summary>
    /// Empty hook that Start calls after it reads objectTransform and baseScale; a subclass can
    /// override it.
    /// </summary>
    public virtual void LoadInGameAssets ()
    {
    }
    
    /// <summary>
    /// Empty hook that OnDestroy calls after the ragdoll is destroyed.
    /// </summary>
    public virtual void UnloadInGameAssets ()
    {
    }
    
    /// <summary>
    /// Returns the enemy to the pool. It clears the last spawn's flags and references and
    /// deactivates the object, which also stops Update and the trigger callbacks until InitElement
    /// activates it again. It needs objectTransform, so it can run only after Start.
    /// </summary>
    public virtual void FreeElement ()
    {
        isAssigned=false;
        isFree=true;
        isVisible=false;
        currentMaidenScript=null;
        currentStationScript=null;
        otherEnemyScript=null;
        objectTransform.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Resets every per-spawn field and configures the enemy for one spawn. pathNodes must hold at
    /// least one node, because node 0 is read for the initial facing. When staticGen is true,
    /// station must be non-null, because its delay is read. station is also kept as
    /// currentStationScript, which Update reads every frame while BORN, so it must be non-null in
    /// either case.
    /// </summary>
    public virtual void InitElement (UnityEngine.Vector3 pos, UnityEngine.Vector3 rot, int startState, float baseSpeed, int spawnPriority, UnityEngine.Transform[] pathNodes, StationHandler station, bool staticGen)
    {
        isFree=false;
        // BORN keeps the enemy in place until its station is live and the delay is over; hits
        // still count during it.
        state=BORN;
        priority=spawnPriority;
        destinationReached=false;
        destinationIsPlayer=false;
        destinationIsMaiden=false;
        currentPathID=0;
        // Only the array reference is kept, so the caller must not change the nodes while the
        // enemy uses them.
        pathNodeList=pathNodes;
        waitTimer=0;
        finalDestination=UnityEngine.Vector3.zero;
        needOrientation=false;
        damageDone=false;
        jumpAcc=1f;
        startJumpY=0;
        killedByPowers=false;
        delayTimer=0;
        // Station-made enemies wait the station's delay once the station is live; others go LIVE
        // on the first counted frame.
        if (staticGen)
        {
            delayTimerTTL=station.stationEnemyDelayTTL;
        }
        else
        {
            delayTimerTTL=0;
        }
        attackTimerTTL=1f;
        // Up to stage 11 the first attack waits one full attackTimerTTL of standing. From stage 12
        // attackTimer starts full, so the first attack comes on the first standing frame.
        if (StageHandler.currentStage<=11)
        {
            attackTimer=0;
        }
        else
        {
            attackTimer=attackTimerTTL;
        }
        knifeCreated=false;
        // Hits that arrived while the enemy was in the pool are dropped.
        enemyHeadHit=enemyBodyHit=enemyArmLeftHit=enemyArmRightHit=false;
        // Kept so that Update can poll the station's state while BORN.
        currentStationScript=station;
        dirVector=UnityEngine.Vector3.zero;
        angleRot=0;
        tmpVec=UnityEngine.Vector3.zero;
        objectTransform.position=pos;
        objectTransform.localEulerAngles=rot;
        // Restores the scale read in Start.
        objectTransform.localScale=baseScale;
        // speed starts at 0 and Update builds it up, so each spawn starts from standing.
        maxSpeed=baseSpeed;
        speed=0;
        // Speed range of each type. For example, a baseSpeed of 8 gives 2 for a zombie and 6 for
        // the others, and a baseSpeed of 1 gives 1, 2.5, 2 and 3. Any other type keeps baseSpeed.
        if (enemyType==ZOMBIE)
        {
            maxSpeed=UnityEngine.Mathf.Clamp(maxSpeed, 1f, 2f);
        }
        else if (enemyType==VAMPIRE)
        {
            maxSpeed=UnityEngine.Mathf.Clamp(maxSpeed, 2.5f, 6f);
        }
        else if (enemyType==WEREWOLF)
        {
            maxSpeed=UnityEngine.Mathf.Clamp(maxSpeed, 2f, 6f);
        }
        else if (enemyType==CROW)
        {
            maxSpeed=UnityEngine.Mathf.Clamp(maxSpeed, 3f, 6f);
        }
        // Faces node 0 on the ground plane at once, so the first moving frame already heads for
        // it.
        dirVector.x=pathNodeList[currentPathID].position.x-objectTransform.position.x;
        dirVector.z=pathNodeList[currentPathID].position.z-objectTransform.position.z;
        dirVector.Normalize();
        float dirAngle = UnityEngine.Vector3.Angle(dirVector, objectTransform.forward);
        // For an exactly opposite direction, a half turn about the vertical axis is used, because
        // RotateTowards has no single plane to turn in between opposite vectors.
        if (UnityEngine.Mathf.Approximately(dirAngle, 180f))
        {
            objectTransform.Rotate(0, 180f, 0);
        }
        else
        {
            // A maximum of 360 radians lets the call turn all the way in one step.
            newDir=UnityEngine.Vector3.RotateTowards(objectTransform.forward, dirVector, 360f, 0);
            objectTransform.rotation=UnityEngine.Quaternion.LookRotation(newDir);
        }
        // The object is activated only once its pose is set.
        objectTransform.gameObject.SetActive(true);
        // Shows only the full model; the one-arm and armless models and the stump effects from the
        // last spawn are hidden.
        if (fullbodyTransform!=null)
        {
            if (!fullbodyTransform.gameObject.activeSelf)
            {
                fullbodyTransform.gameObject.SetActive(true);
            }
        }
        if (armDxOnlyTransform!=null)
        {
            if (armDxOnlyTransform.gameObject.activeSelf)
            {
                armDxOnlyTransform.gameObject.SetActive(false);
            }
        }
        if (armSxOnlyTransform!=null)
        {
            if (armSxOnlyTransform.gameObject.activeSelf)
            {
                armSxOnlyTransform.gameObject.SetActive(false);
            }
        }
        if (armlessTransform!=null)
        {
            if (armlessTransform.gameObject.activeSelf)
            {
                armlessTransform.gameObject.SetActive(false);
            }
        }
        // leftParticles is toggled under the rightParticles check, so the two must be assigned
        // together.
        if (rightParticles!=null)
        {
            if (rightParticles.gameObject.activeSelf)
            {
                rightParticles.gameObject.SetActive(false);
            }
            if (leftParticles.gameObject.activeSelf)
            {
                leftParticles.gameObject.SetActive(false);
            }
        }
        // A Stay speed of 0 differs from both marker values Update checks (1 in normal time, 0.5
        // in time freeze). The next unpaused Update therefore sets every clip speed afresh for
        // this spawn.
        this.animation["Stay"].speed=0;
        enemyStartState=startState;
        // Zombie setup. A level other than 1 or 2 keeps the hit points and strength left from the
        // previous spawn.
        if (enemyType==ZOMBIE)
        {
            if (enemyLevel==1)
            {
                headHp=1;
                rightArmHp=1;
                leftArmHp=1;
                bodyHp=3;
                enemyStrength=1;
            }
            else if (enemyLevel==2)
            {
                headHp=1;
                rightArmHp=1;
                leftArmHp=1;
                bodyHp=6;
                enemyStrength=2;
            }
            // Walking zombies use a standing box 1.7 high around a center at 0.
            if (enemyStartState==WALK || enemyStartState==RUN)
            {
                tmpVec.x=0;
                tmpVec.y=0;
                tmpVec.z=0;
                rootCollider.center=tmpVec;
                tmpVec.x=0.48f;
                tmpVec.y=1.7f;
                tmpVec.z=0.81f;
                rootCollider.size=tmpVec;
                subStateArray[0]=subStateArray[1]=WALK;
                this.animation["Walk"].speed=maxSpeed;
            }
            else if (enemyStartState==CRAWL)
            {
                // Crawlers use a box 2 high with its center raised to 0.9, and slot 1 keeps CRAWL,
                // which the death and model-swap code test for.
                tmpVec.x=0;
                tmpVec.y=0.9f;
                tmpVec.z=0;
                rootCollider.center=tmpVec;
                tmpVec.x=0.48f;
                tmpVec.y=2f;
                tmpVec.z=0.81f;
                rootCollider.size=tmpVec;
                subStateArray[0]=subStateArray[1]=CRAWL;
                this.animation["Crawl"].speed=0.3f;
            }
            else if (enemyStartState==STAND_UP)
            {
                // Stand-up zombies start in the StandUp clip, which Update holds at 10% while
                // BORN, and walk once it ends.
                tmpVec.x=0;
                tmpVec.y=0;
                tmpVec.z=0;
                rootCollider.center=tmpVec;
                tmpVec.x=0.48f;
                tmpVec.y=1.7f;
                tmpVec.z=0.81f;
                rootCollider.size=tmpVec;
                subStateArray[0]=enemyStartState;
                subStateArray[1]=WALK;
                this.animation["StandUp"].speed=1.5f;
            }
            // Jump plays at 1.2 times speed whatever the start state.
            this.animation["Jump"].speed=1.2f;
        }
        else if (enemyType==WEREWOLF || enemyType==VAMPIRE)
        {
            // From stage 16 werewolves use level 3, whose 2 head hit points take two head shots at
            // a shootDamage of 1.
            if (StageHandler.currentStage>=16 && enemyType==WEREWOLF)
            {
                enemyLevel=3;
            }
            if (enemyLevel==1)
            {
                headHp=1;
                rightArmHp=1;
                leftArmHp=1;
                bodyHp=3;
                enemyStrength=1;
            }
            else if (enemyLevel==2)
            {
                headHp=1;
                rightArmHp=1;
                leftArmHp=1;
                bodyHp=6;
                enemyStrength=2;
            }
            else if (enemyLevel==3)
            {
                headHp=2;
                rightArmHp=1;
                leftArmHp=1;
                bodyHp=6;
                enemyStrength=2;
            }
            // Vampires get the standing box size; their box center is not changed.
            if (enemyType==VAMPIRE)
            {
                tmpVec=rootCollider.size;
                tmpVec.x=0.48f;
                tmpVec.y=1.7f;
                tmpVec.z=0.81f;
                rootCollider.size=tmpVec;
            }
            // Vampires and werewolves have no walk clip here, so a WALK start runs.
            if (enemyStartState==WALK)
            {
                subStateArray[0]=subStateArray[1]=RUN;
            }
            else if (enemyStartState==RUN)
            {
                subStateArray[0]=subStateArray[1]=RUN;
            }
            else if (enemyStartState==STAND_UP)
            {
                subStateArray[0]=enemyStartState;
                subStateArray[1]=RUN;
                this.animation["StandUp"].speed=1.5f;
            }
            else if (enemyStartState==SPIDER_WALK)
            {
                // Ceiling walkers start 1.38 above the camera height; the end of Update keeps them
                // rolled 180 degrees while CeilingWalk plays.
                subStateArray[0]=subStateArray[1]=enemyStartState;
                this.animation["CeilingWalk"].speed=0.3f;
                float topPosY = PlayerHandler.cameraTransform.position.y + 1.38f;
                UnityEngine.Vector3 tmpPos = objectTransform.position;
                tmpPos.y=topPosY;
                objectTransform.position=tmpPos;
            }
            else if (enemyStartState==KNIFE_ATTACK)
            {
                // Knife throwers stand and throw. Slot 1 holds KNIFE_ATTACK, which the hit code
                // maps back to STAY, and the full attackTimer starts the first throw as soon as
                // the enemy is LIVE.
                subStateArray[0]=STAY;
                subStateArray[1]=KNIFE_ATTACK;
                attackTimer=attackTimerTTL;
            }
            // fallAcc is reset for vampires and werewolves; the other types never reach the fall
            // code.
            fallAcc=0;
            this.animation["Jump"].speed=1.2f;
        }
        else if (enemyType==CROW)
        {
            // From stage 16 crows use level 2, which only shortens the wait before take-off: 0.4
            // to 0.8 seconds instead of 1 to 2.
            if (StageHandler.currentStage>=16)
            {
                enemyLevel=2;
            }
            if (enemyLevel==1)
            {
                headHp=1;
                rightArmHp=1;
                leftArmHp=1;
                bodyHp=1;
                enemyStrength=1;
                stayTimeTTL=UnityEngine.Random.Range(1f, 2f);
            }
            else if (enemyLevel==2)
            {
                headHp=1;
                rightArmHp=1;
                leftArmHp=1;
                bodyHp=1;
                enemyStrength=1;
                stayTimeTTL=UnityEngine.Random.Range(0.4f, 0.8f);
            }
            stayTimer=0;
            yRotAcc=0;
            // Crows hover in STAY until stayTimeTTL has passed.
            subStateArray[0]=subStateArray[1]=STAY;
        }
        // Starts the first action's clip with no blend, so a reused enemy does not blend in from
        // its last life's clip.
        if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==STAY)
        {
            if (!this.animation.IsPlaying("Stay"))
            {
                this.animation.CrossFade("Stay", 0);
            }
        }
        else if (subStateArray[0]==CRAWL)
        {
            if (!this.animation.IsPlaying("Crawl"))
            {
                this.animation.CrossFade("Crawl", 0);
            }
        }
        else if (subStateArray[0]==STAND_UP)
        {
            if (!this.animation.IsPlaying("StandUp"))
            {
                this.animation.CrossFade("StandUp", 0);
            }
        }
        else if (subStateArray[0]==SPIDER_WALK)
        {
            if (!this.animation.IsPlaying("CeilingWalk"))
            {
                this.animation.CrossFade("CeilingWalk", 0);
            }
        }
    }
    
    /// <summary>
    /// Runs once per enemy. It caches the transform and scale, fills the shared pools if they are
    /// empty, and frees the enemy at the end, so a new enemy waits inactive until InitElement.
    /// </summary>
    public virtual void Start ()
    {
        objectTransform=transform;
        // Read before any InitElement changes it, as the scale each spawn restores.
        baseScale=objectTransform.localScale;
        LoadInGameAssets();
        int i;
        // The pool is built once for all enemies. If the knife in slot 0 has been destroyed,
        // Unity's object equality makes it compare as null, and the pool is filled again.
        if (knivesPool[0]==null && knifePrefab!=null)
        {
            i=0;
	        while (i<knivesPool.Length)
            {
                UnityEngine.Transform newKnife = (UnityEngine.Transform)UnityEngine.Object.Instantiate(knifePrefab, knifePrefab.position, knifePrefab.rotation);
                // The parent is looked up by path on every pass; it must exist, since .transform
                // is read from the result.
                newKnife.parent=UnityEngine.GameObject.Find("Game/Stage_Fx").transform;
                knivesPool[i]=(KnifeHandler)newKnife.GetComponent(typeof(KnifeHandler));
                // Pooled knives start free and inactive, as the enemies below, until InitElement.
                knivesPool[i].FreeElement();
                i++;
            }
        }
        if (fxPlayerHitPool[0]==null && fxBloodPlayerHitPrefab!=null)
        {
            i=0;
	        while (i<fxPlayerHitPool.Length)
            {
                UnityEngine.Transform newFxPlayerHit = (UnityEngine.Transform)UnityEngine.Object.Instantiate(fxBloodPlayerHitPrefab, fxBloodPlayerHitPrefab.position, fxBloodPlayerHitPrefab.rotation);
                newFxPlayerHit.parent=UnityEngine.GameObject.Find("Game/Stage_Fx").transform;
                fxPlayerHitPool[i]=(FxPlayerHitHandler)newFxPlayerHit.GetComponent(typeof(FxPlayerHitHandler));
                fxPlayerHitPool[i].FreeElement();
                i++;
            }
        }
        // Deactivates the new enemy until it is spawned.
        FreeElement();
    }
    
    /// <summary>
    /// Per-frame driver. A paused frame only stops sound and clips. Otherwise the clip speeds are
    /// set when the time mode has changed, and then the branch for state runs: BORN waits and takes
    /// hits, LIVE plays, moves and attacks, DEAD scores and frees the enemy. Time freeze halves
    /// every clip speed and every move.
    /// </summary>
    public virtual void Update ()
    {
        // While paused no state logic runs, and every clip of the type is stopped at speed 0.
        if (LoopHandler.gameInPause)
        {
            // Mute marks the sound as paused by this code, so the resume branch only restarts
            // sounds paused here.
            if (this.audio!=null && this.audio.clip!=null)
            {
	            if (this.audio.isPlaying)
                {
                    this.audio.Pause();
                    this.audio.mute=true;
                }
            }
            // Setting Stay to 0 also makes the speed tables below run again on resume.
            if (enemyType==ZOMBIE)
            {
                this.animation["AttackL"].speed=0;
                this.animation["AttackR"].speed=0;
                this.animation["Crawl"].speed=0;
                this.animation["GroundAttack"].speed=0;
                this.animation["Hit"].speed=0;
                this.animation["Jump"].speed=0;
                this.animation["StandUp"].speed=0;
                this.animation["Stay"].speed=0;
                this.animation["Walk"].speed=0;
            }
            else if (enemyType==VAMPIRE)
            {
                this.animation["AttackL"].speed=0;
                this.animation["AttackR"].speed=0;
                this.animation["Hit"].speed=0;
                this.animation["Jump"].speed=0;
                this.animation["StandUp"].speed=0;
                this.animation["Stay"].speed=0;
                this.animation["Run"].speed=0;
                this.animation["CeilingWalk"].speed=0;
                this.animation["Fall"].speed=0;
                this.animation["Landing"].speed=0;
                this.animation["Throw"].speed=0;
            }
            else if (enemyType==WEREWOLF)
            {
                this.animation["AttackL"].speed=0;
                this.animation["AttackR"].speed=0;
                this.animation["Hit"].speed=0;
                this.animation["Jump"].speed=0;
                this.animation["StandUp"].speed=0;
                this.animation["Stay"].speed=0;
                this.animation["Run"].speed=0;
                this.animation["Bite"].speed=0;
            }
            else if (enemyType==CROW)
            {
                this.animation["Stay"].speed=0;
                this.animation["Fly"].speed=0;
            }
        }
        else
        {
            if (this.audio!=null && this.audio.clip!=null)
            {
		        // Restarts only a sound that this code muted, then unmutes it.
		        if (!this.audio.isPlaying && this.audio.mute)
                {
                    this.audio.Play();
                    this.audio.mute=false;
                }
            }
	        // Speeds are written only when Stay's speed does not show the current mode (1 in
	        // normal time, 0.5 in time freeze), so these tables run once per change of mode.
	        if (!PlayerHandler.timeFreezeActive)
            {
	            if (this.animation["Stay"].speed!=1f)
                {
	                if (enemyType==ZOMBIE)
                    {
                        this.animation["AttackL"].speed=1f;
                        this.animation["AttackR"].speed=1f;
                        if (subStateArray[0]==CRAWL)
                        {
                            // Crawl and ceiling clips depend on waitTimer: at zero or above the
                            // enemy is held and the clip plays slowly.
                            if (!(waitTimer<0))
                            {
                                this.animation["Crawl"].speed=0.3f;
                            }
                            else
                            {
                                this.animation["Crawl"].speed=maxSpeed*1.3f;
                            }
                        }
                        this.animation["GroundAttack"].speed=1f;
                        this.animation["Hit"].speed=1f;
                        this.animation["Jump"].speed=1.2f;
                        this.animation["Stay"].speed=1f;
                        // Walk playback follows top speed; for example, a maxSpeed of 2 gives 2.8.
                        this.animation["Walk"].speed=maxSpeed*1.4f;
                    }
                    else if (enemyType==VAMPIRE)
                    {
                        this.animation["AttackL"].speed=1f;
                        this.animation["AttackR"].speed=1f;
                        this.animation["Hit"].speed=1f;
                        this.animation["Jump"].speed=1.2f;
                        this.animation["Stay"].speed=1f;
                        // Run playback is 0.3 times top speed, but at least 1: a maxSpeed of 2.5
                        // gives 0.75, raised to 1, and a maxSpeed of 6 gives 1.8.
                        this.animation["Run"].speed=0.3f*maxSpeed;
                        if (!(this.animation["Run"].speed>=1f))
                        {
                            this.animation["Run"].speed=1f;
                        }
                        if (subStateArray[0]==SPIDER_WALK)
                        {
                            if (!(waitTimer<0))
                            {
                                this.animation["CeilingWalk"].speed=0.3f;
                            }
                            else
                            {
                                this.animation["CeilingWalk"].speed=1f*maxSpeed;
                            }
                        }
                        this.animation["Fall"].speed=1f;
                        this.animation["Landing"].speed=1.5f;
                        this.animation["Throw"].speed=1f;
                    }
                    else if (enemyType==WEREWOLF)
                    {
                        this.animation["AttackL"].speed=1f;
                        this.animation["AttackR"].speed=1f;
                        this.animation["Hit"].speed=1f;
                        this.animation["Jump"].speed=1.2f;
                        this.animation["Stay"].speed=1f;
                        this.animation["Run"].speed=0.3f*maxSpeed;
                        if (!(this.animation["Run"].speed>=1f))
                        {
                            this.animation["Run"].speed=1f;
                        }
                        this.animation["Bite"].speed=1f;
                    }
                    else if (enemyType==CROW)
                    {
                        this.animation["Stay"].speed=1f;
                        // Fly playback: a maxSpeed of 3 gives 0.99, and a maxSpeed of 6 gives
                        // 1.98, capped at 1.1.
                        this.animation["Fly"].speed=UnityEngine.Mathf.Clamp(0.33f*maxSpeed, 0, 1.1f);
                    }
                }
	            // StandUp is left alone while BORN, because the BORN branch holds it at 10% with
	            // speed 0.
	            if (enemyType==ZOMBIE || enemyType==VAMPIRE || enemyType==WEREWOLF)
                {
	                if (state!=BORN)
                    {
                        this.animation["StandUp"].speed=1.5f;
                    }
                }
            }
            else
            {
                // Time freeze uses the same tables at half speed, with Stay at 0.5 as the marker.
                if (this.animation["Stay"].speed!=0.5f)
                {
                    if (enemyType==ZOMBIE)
                    {
                        this.animation["AttackL"].speed=0.5f;
                        this.animation["AttackR"].speed=0.5f;
                        if (subStateArray[0]==CRAWL)
                        {
                            if (!(waitTimer<0))
                            {
                                this.animation["Crawl"].speed=0.15f;
                            }
                            else
                            {
                                this.animation["Crawl"].speed=maxSpeed*0.65f;
                            }
                        }
                        this.animation["GroundAttack"].speed=0.5f;
                        this.animation["Hit"].speed=0.5f;
                        this.animation["Jump"].speed=0.6f;
                        this.animation["Stay"].speed=0.5f;
                        this.animation["Walk"].speed=maxSpeed*0.7f;
                    }
                    else if (enemyType==VAMPIRE)
                    {
                        this.animation["AttackL"].speed=0.5f;
                        this.animation["AttackR"].speed=0.5f;
                        this.animation["Hit"].speed=0.5f;
		                this.animation["Jump"].speed=0.6f;
                        this.animation["Stay"].speed=0.5f;
                        this.animation["Run"].speed=0.15f*maxSpeed;
                        if (!(this.animation["Run"].speed>=0.5f))
                        {
                            this.animation["Run"].speed=0.5f;
                        }
                        if (subStateArray[0]==SPIDER_WALK)
                        {
                            if (!(waitTimer<0))
                            {
                                this.animation["CeilingWalk"].speed=0.15f;
                            }
                            else
                            {
                                this.animation["CeilingWalk"].speed=0.5f*maxSpeed;
                            }
                        }
                        this.animation["Fall"].speed=0.5f;
                        this.animation["Landing"].speed=0.75f;
                        this.animation["Throw"].speed=0.5f;
                    }
                    else if (enemyType==WEREWOLF)
                    {
                        this.animation["AttackL"].speed=0.5f;
                        this.animation["AttackR"].speed=0.5f;
                        this.animation["Hit"].speed=0.5f;
                        this.animation["Jump"].speed=0.6f;
                        this.animation["Stay"].speed=0.5f;
                        this.animation["Run"].speed=0.15f*maxSpeed;
                        if (!(this.animation["Run"].speed>=0.5f))
                        {
                            this.animation["Run"].speed=0.5f;
                        }
                        this.animation["Bite"].speed=0.5f;
                    }
                    else if (enemyType==CROW)
                    {
                        this.animation["Stay"].speed=0.5f;
                        this.animation["Fly"].speed=UnityEngine.Mathf.Clamp(0.165f*maxSpeed, 0, 1.1f);
                    }
                }
                if (enemyType==ZOMBIE || enemyType==VAMPIRE || enemyType==WEREWOLF)
                {
                    if (state!=BORN)
                    {
                        this.animation["StandUp"].speed=0.75f;
                    }
                }
            }
            float deltaT = UnityEngine.Time.deltaTime;
            // Caps the step at 0.0625 seconds, so a frame of 0.2 seconds moves the enemy no
            // further than a frame at 16 frames per second.
            if (deltaT>0.0625f)
            {
                deltaT=0.0625f;
            }
            // rdmPick is reused for the critical-hit roll and for the attack choice.
            int rdmPick=0;
            RagdollHandler ragdollScript=null;
            UnityEngine.Transform objRot;
            if (state==BORN)
            {
                // The delay only counts while PlayerHandler.subState is NONE and the station is
                // live; otherwise BORN goes on.
                if (PlayerHandler.subState==PlayerHandler.NONE && currentStationScript.stationState==StationHandler.LIVE)
                {
                    delayTimer+=deltaT;
                    // A delayTimerTTL of 0 ends BORN on the first counted frame.
                    if (delayTimer>=delayTimerTTL)
                    {
                        // On a one-node path the enemy is already on its last leg, so the final
                        // turn is set up here rather than in the path code.
                        if (currentPathID==pathNodeList.Length-1)
                        {
                            needOrientation=true;
                            finalDestination=pathNodeList[currentPathID].position;
                        }
                        if (enemyType==ZOMBIE)
                        {
                            AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_ZOMBIE);
                        }
                        else if (enemyType==WEREWOLF)
                        {
                            AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_WEREWOLF);
                        }
                        else if (enemyType==CROW)
                        {
                            AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_CROW);
                        }
                        // Crawlers start crawling at their top speed when they wake.
                        if (subStateArray[0]==CRAWL)
                        {
                            this.animation["Crawl"].speed=maxSpeed;
                        }
                        state=LIVE;
                    }
                }
                // While BORN the start clip keeps playing; the stand-up clip is frozen at 10%
                // until the enemy goes live.
                if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==STAY)
                {
                    if (!this.animation.IsPlaying("Stay"))
                    {
                        this.animation.CrossFade("Stay", 0);
                    }
                }
                else if (subStateArray[0]==CRAWL)
                {
                    if (!this.animation.IsPlaying("Crawl"))
                    {
                        this.animation.CrossFade("Crawl", 0);
                    }
                }
                else if (subStateArray[0]==STAND_UP)
                {
                    if (this.animation["StandUp"].normalizedTime>=0.1f)
                    {
                        this.animation["StandUp"].normalizedTime=0.1f;
                        this.animation["StandUp"].speed=0;
                    }
                }
                else if (subStateArray[0]==HIT)
                {
                    // A critical hit during BORN plays Hit and, once it is done, goes back to slot
                    // 1, or to STAY for knife throwers, whose slot 1 code has no branch of its
                    // own.
                    if (!this.animation.IsPlaying("Hit"))
                    {
                        this.animation.CrossFade("Hit", 0.3f);
                    }
                    // Hit ends at 100% for zombies and vampires and at 80% for werewolves.
                    if (this.animation["Hit"].normalizedTime>=1f && (enemyType==ZOMBIE || enemyType==VAMPIRE) || this.animation["Hit"].normalizedTime>=0.8f && enemyType==WEREWOLF)
                    {
                        if (subStateArray[1]==KNIFE_ATTACK)
                        {
                            subStateArray[0]=STAY;
                        }
                        else
                        {
                            subStateArray[0]=subStateArray[1];
                        }
                    }
                }
                else if (subStateArray[0]==SPIDER_WALK)
                {
                    if (!this.animation.IsPlaying("CeilingWalk"))
                    {
                        this.animation.CrossFade("CeilingWalk", 0);
                    }
                }
	            // Only one hit flag is applied per frame, in the order body, right arm, left arm,
	            // head.
	            if (enemyBodyHit)
                {
                    // bodyHp drops on every hit. At a shootDamage of 1, a level 1 zombie dies from
                    // three body shots, from a shot to each arm, or from one head shot.
                    bodyHp-=PlayerHandler.shootDamage;
                    enemyBodyHit=false;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==ATTACK_LEFT || subStateArray[0]==ATTACK_RIGHT || subStateArray[0]==ATTACK_BITE || subStateArray[0]==STAY)
                    {
                        // Random.Range on ints leaves out the top value, giving 0 to 99, so a
                        // shootCriticalHit of 10 makes 11 rolls in 100 a critical hit. Only a
                        // walking, running, attacking, biting or standing enemy can be knocked
                        // into HIT.
                        rdmPick=UnityEngine.Random.Range(0, 100);
                        if (rdmPick<=PlayerHandler.shootCriticalHit)
                        {
                            subStateArray[0]=HIT;
                        }
                    }
                }
                else if (enemyArmRightHit)
                {
                    rightArmHp-=PlayerHandler.shootDamage;
                    bodyHp-=PlayerHandler.shootDamage;
                    enemyArmRightHit=false;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==ATTACK_LEFT || subStateArray[0]==ATTACK_RIGHT || subStateArray[0]==ATTACK_BITE || subStateArray[0]==STAY)
                    {
                        rdmPick=UnityEngine.Random.Range(0, 100);
                        if (rdmPick<=PlayerHandler.shootCriticalHit)
                        {
                            subStateArray[0]=HIT;
                        }
                    }
                }
                else if (enemyArmLeftHit)
                {
                    leftArmHp-=PlayerHandler.shootDamage;
                    bodyHp-=PlayerHandler.shootDamage;
                    enemyArmLeftHit=false;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==ATTACK_LEFT || subStateArray[0]==ATTACK_RIGHT || subStateArray[0]==ATTACK_BITE || subStateArray[0]==STAY)
                    {
                        rdmPick=UnityEngine.Random.Range(0, 100);
                        if (rdmPick<=PlayerHandler.shootCriticalHit)
                        {
                            subStateArray[0]=HIT;
                        }
                    }
                }
                else if (enemyHeadHit)
                {
                    headHp-=PlayerHandler.shootDamage;
                    bodyHp-=PlayerHandler.shootDamage;
                    enemyHeadHit=false;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==ATTACK_LEFT || subStateArray[0]==ATTACK_RIGHT || subStateArray[0]==ATTACK_BITE || subStateArray[0]==STAY)
                    {
                        rdmPick=UnityEngine.Random.Range(0, 100);
                        if (rdmPick<=PlayerHandler.shootCriticalHit)
                        {
                            subStateArray[0]=HIT;
                        }
                    }
                }
                // Death rule: head gone, body gone, or both arms gone for any type but werewolves,
                // which live on without arms and bite.
                if (headHp<=0 || ((rightArmHp<=0 && leftArmHp<=0) && enemyType!=WEREWOLF) || bodyHp<=0)
                {
                    state=DEAD;
                    // Crawlers' ragdolls start one unit behind the enemy, tipped 70 degrees about
                    // x.
                    if (subStateArray[1]==CRAWL)
                    {
                        ragdollTransform=(UnityEngine.Transform)UnityEngine.Object.Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
                        ragdollTransform.position=ragdollTransform.position-objectTransform.forward*1f;
                        tmpVec=objectTransform.eulerAngles;
                        tmpVec.x=70f;
                        ragdollTransform.eulerAngles=tmpVec;
                    }
                    else if (subStateArray[1]==SPIDER_WALK)
                    {
                        // Ceiling walkers' ragdolls start one unit higher, with their first child
                        // set to x 270 and z 180.
                        ragdollTransform=(UnityEngine.Transform)UnityEngine.Object.Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
                        objRot=ragdollTransform.GetChild(0);
                        float offsetTop = ragdollTransform.position.y+1f;
                        UnityEngine.Vector3 tmpPos=ragdollTransform.position;
                        tmpPos.y=offsetTop;
                        ragdollTransform.position=tmpPos;
                        tmpVec=objRot.eulerAngles;
                        tmpVec.x=270f;
                        tmpVec.z=180f;
                        objRot.eulerAngles=tmpVec;
                    }
                    else
                    {
                        ragdollTransform=(UnityEngine.Transform)UnityEngine.Object.Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
                    }
                    // Parented to the enemy's parent, not to the enemy, so it stays when
                    // FreeElement deactivates the enemy.
                    ragdollTransform.parent=objectTransform.parent;
                    // For all types but crows, the ragdoll hides each part whose hit points ran
                    // out and starts that part's blood effect.
                    if (enemyType!=CROW)
                    {
                        ragdollScript=(RagdollHandler)ragdollTransform.GetComponent(typeof(RagdollHandler));
                        if (headHp<=0)
                        {
	                        ragdollScript.headGO.SetActive(false);
	                        ragdollScript.headParticles.gameObject.SetActive(true);
                        }
                        if (rightArmHp<=0)
                        {
	                        ragdollScript.rightArmGO.SetActive(false);
	                        ragdollScript.rightParticles.gameObject.SetActive(true);
                        }
                        if (leftArmHp<=0)
                        {
	                        ragdollScript.leftArmGO.SetActive(false);
	                        ragdollScript.leftParticles.gameObject.SetActive(true);
                        }
                    }
                }
                // Model swaps for arms lost without dying.
                if (state!=DEAD)
                {
	                // Other types die once both arms are gone, so they only need the one-arm
	                // models.
	                if (enemyType!=WEREWOLF)
                    {
	                    // A lost right arm shows armSxOnlyTransform, except for crawlers, knife
	                    // throwers and an enemy in a ground attack, which keep their model.
	                    if (rightArmHp<=0 && !armSxOnlyTransform.gameObject.activeSelf && subStateArray[1]!=CRAWL && subStateArray[0]!=ATTACK_GROUND && subStateArray[1]!=KNIFE_ATTACK)
                        {
                            fullbodyTransform.gameObject.SetActive(false);
                            armSxOnlyTransform.gameObject.SetActive(true);
	                        rightParticles.gameObject.SetActive(true);
                        }
                        else if (leftArmHp<=0 && !armDxOnlyTransform.gameObject.activeSelf)
                        {
                            fullbodyTransform.gameObject.SetActive(false);
                            armDxOnlyTransform.gameObject.SetActive(true);
                            leftParticles.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
	                    // Werewolves live on with no arms, so they get the armless model and both
	                    // stump effects.
	                    if (rightArmHp<=0 && leftArmHp<=0)
                        {
		                    if (!armlessTransform.gameObject.activeSelf)
                            {
                                fullbodyTransform.gameObject.SetActive(false);
                                armSxOnlyTransform.gameObject.SetActive(false);
                                armDxOnlyTransform.gameObject.SetActive(false);
                                armlessTransform.gameObject.SetActive(true);
	                            rightParticles.gameObject.SetActive(true);
                                leftParticles.gameObject.SetActive(true);
                            }
                        }
                        else if (rightArmHp<=0 && !armSxOnlyTransform.gameObject.activeSelf)
                        {
                            fullbodyTransform.gameObject.SetActive(false);
                            armSxOnlyTransform.gameObject.SetActive(true);
                            rightParticles.gameObject.SetActive(true);
                        }
                        else if (leftArmHp<=0 && !armDxOnlyTransform.gameObject.activeSelf)
                        {
                            fullbodyTransform.gameObject.SetActive(false);
                            armDxOnlyTransform.gameObject.SetActive(true);
                            leftParticles.gameObject.SetActive(true);
                        }
                    }
                }
            }
            else if (state==LIVE)
            {
	            // Ground types play the clip for slot 0 here; crows run the flight branch below
	            // instead.
	            if (enemyType!=CROW)
                {
                    if (subStateArray[0]==STAY)
                    {
	                    // Knife throwers throw whenever attackTimer fills, whether or not they
	                    // have a destination.
	                    if (subStateArray[1]==KNIFE_ATTACK)
                        {
                            attackTimer+=deltaT;
		                    // A throw starts when attackTimer is full. At the end of the clip
		                    // attackTimer resets, so each throw comes one attackTimerTTL after the
		                    // last one ended.
		                    if (attackTimer>=attackTimerTTL)
                            {
		                        // Starting the clip resets knifeCreated, so each throw spawns at
		                        // most one knife.
		                        if (!this.animation.IsPlaying("Throw"))
                                {
                                    this.animation.CrossFade("Throw", 0.5f);
                                    knifeCreated=false;
                                }
                                else
                                {
			                        if (this.animation["Throw"].normalizedTime>=1f)
                                    {
                                        attackTimer=0;
                                    }
                                    else
					                {
						                // The knife spawns at 40% of the throw, at the enemy's
						                // position and with its local rotation.
						                if (this.animation["Throw"].normalizedTime>=0.4f && !knifeCreated)
                                        {
                                            int j = 0;
				                            // This takes the first free knife. If all 15 are busy,
				                            // no knife is thrown, but the sound still plays once.
				                            while (j<knivesPool.Length)
                                            {
                                                if (knivesPool[j].isFree)
                                                {
                                                    tmpVec=objectTransform.position;
                                                    knivesPool[j].InitElement(tmpVec.x, tmpVec.y, tmpVec.z, objectTransform.localEulerAngles);
                                                    break;
                                                }
                                                j++;
                                            }
				                            knifeCreated=true;
					                        AudioManager.PlaySoundFX(AudioManager.ENEMY_SHOOT);
						                }
					                }
		                        }
	                        }
                            else if (!this.animation.IsPlaying("Stay"))
                            {
                                // Between throws the thrower stands in Stay.
                                this.animation.CrossFade("Stay", 0.5f);
                            }
	                    }
                        else
                        {
	                        if (!this.animation.IsPlaying("Stay"))
                            {
                                this.animation.CrossFade("Stay", 0.5f);
                            }
	                    }
                    }
                    else if (subStateArray[0]==WALK)
                    {
                        if (!this.animation.IsPlaying("Walk"))
                        {
                            this.animation.CrossFade("Walk", 0.3f);
                        }
                    }
                    else if (subStateArray[0]==RUN)
                    {
                        if (!this.animation.IsPlaying("Run"))
                        {
                            this.animation.CrossFade("Run", 0.3f);
                        }
                    }
                    else if (subStateArray[0]==CRAWL)
                    {
                        if (!this.animation.IsPlaying("Crawl"))
                        {
                            this.animation.CrossFade("Crawl", 0);
                        }
                    }
                    else if (subStateArray[0]==JUMP_RISE || subStateArray[0]==JUMP_FALL)
                    {
                        if (!this.animation.IsPlaying("Jump"))
                        {
                            this.animation.CrossFade("Jump", 0.2f);
                        }
                    }
                    else if (subStateArray[0]==STAND_UP)
                    {
                        if (!this.animation.IsPlaying("StandUp"))
                        {
                            this.animation.CrossFade("StandUp", 0);
                        }
                        // When StandUp finishes, the enemy goes on to slot 1, which is WALK or
                        // RUN.
                        if (this.animation["StandUp"].normalizedTime>=1f)
                        {
                            subStateArray[0]=subStateArray[1];
                        }
                    }
                    else if (subStateArray[0]==ATTACK_RIGHT)
                    {
                        if (!this.animation.IsPlaying("AttackR"))
                        {
                            this.animation.CrossFade("AttackR", 0.3f);
                        }
	                    // Damage lands once, at the strike point of the clip: 33% for zombies and
	                    // vampires, 27% for werewolves.
	                    if (!damageDone)
                        {
                            if (this.animation["AttackR"].normalizedTime>=0.33f && (enemyType==ZOMBIE || enemyType==VAMPIRE))
                            {
	                            damageDone=true;
                                // With the right arm gone the attack still plays but deals
                                // nothing; damageDone is set either way.
                                if (rightArmHp>0)
                                {
                                    // The player loses enemyStrength hp unless invincible, and the
                                    // first free hit effect starts.
                                    if (destinationIsPlayer && !PlayerHandler.isInvincible)
                                    {
                                        PlayerHandler.hp-=enemyStrength;
                                        PlayerHandler.isHit=true;
                                        int j = 0;
                                        while (j<fxPlayerHitPool.Length)
                                        {
                                            if (fxPlayerHitPool[j].isFree)
                                            {
                                                fxPlayerHitPool[j].InitElement();
                                                break;
                                            }
                                            j++;
                                        }
                                        AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGED);
                                    }
                                    else if (destinationIsMaiden && currentMaidenScript!=null)
                                    {
                                        // A maiden takes the same damage.
                                        currentMaidenScript.hp=currentMaidenScript.hp-enemyStrength;
                                    }
                                }
                            }
                            else if (this.animation["AttackR"].normalizedTime>=0.27f && enemyType==WEREWOLF)
                            {
                                damageDone=true;
                                if (rightArmHp>0)
                                {
                                    if (destinationIsPlayer && !PlayerHandler.isInvincible)
                                    {
                                        PlayerHandler.hp-=enemyStrength;
                                        PlayerHandler.isHit=true;
                                        int j = 0;
                                        while (j<fxPlayerHitPool.Length)
                                        {
                                            if (fxPlayerHitPool[j].isFree)
                                            {
                                                fxPlayerHitPool[j].InitElement();
                                                break;
                                            }
                                            j++;
                                        }
                                        AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGED);
                                    }
                                    else if (destinationIsMaiden && currentMaidenScript!=null)
                                    {
                                        currentMaidenScript.hp=currentMaidenScript.hp-enemyStrength;
                                    }
                                }
                            }
                        }
	                    // The attack ends at 100% for zombies and vampires and at 70% for
	                    // werewolves, then slot 1 resumes.
	                    if (this.animation["AttackR"].normalizedTime>=1f && (enemyType==ZOMBIE || enemyType==VAMPIRE) || this.animation["AttackR"].normalizedTime>=0.7f && enemyType==WEREWOLF)
                        {
                            subStateArray[0]=subStateArray[1];
                        }
                    }
                    else if (subStateArray[0]==ATTACK_LEFT)
                    {
                        if (!this.animation.IsPlaying("AttackL"))
                        {
                            this.animation.CrossFade("AttackL", 0.3f);
                        }
	                    // Mirrors the right attack, gated by leftArmHp instead.
	                    if (!damageDone)
                        {
                            if (this.animation["AttackL"].normalizedTime>=0.33f && (enemyType==ZOMBIE || enemyType==VAMPIRE))
                            {
	                            damageDone=true;
                                if (leftArmHp>0)
                                {
                                    if (destinationIsPlayer && !PlayerHandler.isInvincible)
                                    {
                                        PlayerHandler.hp-=enemyStrength;
                                        PlayerHandler.isHit=true;
                                        int j = 0;
                                        while (j<fxPlayerHitPool.Length)
                                        {
                                            if (fxPlayerHitPool[j].isFree)
                                            {
                                                fxPlayerHitPool[j].InitElement();
                                                break;
                                            }
                                            j++;
                                        }
                                        AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGED);
                                    }
                                    else if (destinationIsMaiden && currentMaidenScript!=null)
                                    {
                                        currentMaidenScript.hp=currentMaidenScript.hp-enemyStrength;
                                    }
                                }
                            }
                            else if (this.animation["AttackL"].normalizedTime>=0.27f && enemyType==WEREWOLF)
                            {
                                damageDone=true;
                                if (leftArmHp>0)
                                {
                                    if (destinationIsPlayer && !PlayerHandler.isInvincible)
                                    {
                                        PlayerHandler.hp-=enemyStrength;
                                        PlayerHandler.isHit=true;
                                        int j = 0;
                                        while (j<fxPlayerHitPool.Length)
                                        {
                                            if (fxPlayerHitPool[j].isFree)
                                            {
                                                fxPlayerHitPool[j].InitElement();
                                                break;
                                            }
                                            j++;
                                        }
                                        AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGED);
                                    }
                                    else if (destinationIsMaiden && currentMaidenScript!=null)
                                    {
                                        currentMaidenScript.hp=currentMaidenScript.hp-enemyStrength;
                                    }
                                }
                            }
                        }
	                    if (this.animation["AttackL"].normalizedTime>=1f && (enemyType==ZOMBIE || enemyType==VAMPIRE) || this.animation["AttackL"].normalizedTime>=0.7f && enemyType==WEREWOLF)
                        {
                            subStateArray[0]=subStateArray[1];
                        }
                    }
                    else if (subStateArray[0]==ATTACK_BITE)
                    {
                        if (!this.animation.IsPlaying("Bite"))
                        {
                            this.animation.CrossFade("Bite", 0.3f);
                        }
                        if (!damageDone)
                        {
                            // The bite strikes at 43% and deals enemyStrength plus one; for
                            // example, a level 3 werewolf bites for 3.
                            if (this.animation["Bite"].normalizedTime>=0.43f)
                            {
                                damageDone=true;
                                if (destinationIsPlayer && !PlayerHandler.isInvincible)
                                {
                                    PlayerHandler.hp-=enemyStrength+1;
                                    PlayerHandler.isHit=true;
                                    int j = 0;
                                    while (j<fxPlayerHitPool.Length)
                                    {
                                        if (fxPlayerHitPool[j].isFree)
                                        {
                                            fxPlayerHitPool[j].InitElement();
                                            break;
                                        }
                                        j++;
                                    }
                                    AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGED);
                                }
                                else if (destinationIsMaiden && currentMaidenScript!=null)
                                {
                                    currentMaidenScript.hp=currentMaidenScript.hp-(enemyStrength+1);
                                }
                            }
                        }
                        if (this.animation["Bite"].normalizedTime>=1f)
                        {
                            subStateArray[0]=subStateArray[1];
                        }
                    }
                    else if (subStateArray[0]==ATTACK_GROUND)
                    {
                        if (!this.animation.IsPlaying("GroundAttack"))
                        {
                            this.animation.CrossFade("GroundAttack", 0.3f);
                        }
                        if (!damageDone)
                        {
                            // The crawler's ground attack strikes at 90% and needs no arm.
                            if (this.animation["GroundAttack"].normalizedTime>=0.9f)
                            {
                                damageDone=true;
                                if (destinationIsPlayer && !PlayerHandler.isInvincible)
                                {
                                    PlayerHandler.hp-=enemyStrength;
                                    PlayerHandler.isHit=true;
                                    int j = 0;
                                    while (j<fxPlayerHitPool.Length)
                                    {
                                        if (fxPlayerHitPool[j].isFree)
                                        {
                                            fxPlayerHitPool[j].InitElement();
                                            break;
                                        }
                                        j++;
                                    }
                                    AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGED);
                                }
                                else if (destinationIsMaiden && currentMaidenScript!=null)
                                {
                                    currentMaidenScript.hp=currentMaidenScript.hp-enemyStrength;
                                }
                            }
                        }
                        if (this.animation["GroundAttack"].normalizedTime>=1f)
                        {
                            subStateArray[0]=subStateArray[1];
                        }
                    }
                    else if (subStateArray[0]==HIT)
                    {
                        if (!this.animation.IsPlaying("Hit"))
                        {
                            this.animation.CrossFade("Hit", 0.3f);
                        }
                        if (this.animation["Hit"].normalizedTime>=1f && (enemyType==ZOMBIE || enemyType==VAMPIRE) || this.animation["Hit"].normalizedTime>=0.8f && enemyType==WEREWOLF)
                        {
                            // Knife throwers go to STAY, not to slot 1, because no branch plays
                            // KNIFE_ATTACK as slot 0.
                            if (subStateArray[1]==KNIFE_ATTACK)
                            {
                                subStateArray[0]=STAY;
                            }
                            else
                            {
                                subStateArray[0]=subStateArray[1];
                            }
                        }
                    }
                    else if (subStateArray[0]==SPIDER_WALK)
                    {
                        if (!this.animation.IsPlaying("CeilingWalk"))
                        {
                            this.animation.CrossFade("CeilingWalk", 0);
                        }
                    }
                    else if (subStateArray[0]==FALL)
                    {
                        if (!this.animation.IsPlaying("Fall"))
                        {
                            this.animation.CrossFade("Fall", 0.3f);
                        }
                    }
                }
                else if (!destinationReached)
                {
                    // A crow waits stayTimeTTL seconds, then takes off in FLOAT.
                    if (!(stayTimer>=stayTimeTTL))
                    {
                        stayTimer+=deltaT;
                        if (stayTimer>=stayTimeTTL)
                        {
                            subStateArray[0]=subStateArray[1]=FLOAT;
                        }
                    }
	                if (subStateArray[0]==FLOAT)
                    {
                        if (!this.animation.IsPlaying("Fly"))
                        {
                            this.animation.CrossFade("Fly", 0.3f);
                        }
                    }
                    if (this.animation.IsPlaying("Fly"))
                    {
	                    // Climbing: while below camera height and before bobbing has begun, the
	                    // crow rises 2 units per second (1 in time freeze), and is stopped at
	                    // camera height.
	                    if (!(objectTransform.position.y>=PlayerHandler.cameraTransform.position.y+0f) && UnityEngine.Mathf.Approximately(yRotAcc, 0))
                        {
                            if (!PlayerHandler.timeFreezeActive)
                            {
                                float flyOffset = objectTransform.position.y+2f*deltaT;
                                UnityEngine.Vector3 tmpPos=objectTransform.position;
                                tmpPos.y=flyOffset;
                                objectTransform.position=tmpPos;
                            }
                            else
                            {
                                float flyOffset = objectTransform.position.y+deltaT;
                                UnityEngine.Vector3 tmpPos=objectTransform.position;
                                tmpPos.y=flyOffset;
                                objectTransform.position=tmpPos;
                            }
		                    // Clamps the climb at camera height.
		                    if (objectTransform.position.y>=PlayerHandler.cameraTransform.position.y+0f)
                            {
                                float newOffset = PlayerHandler.cameraTransform.position.y;
                                UnityEngine.Vector3 tmpPos=objectTransform.position;
                                tmpPos.y=newOffset;
                                objectTransform.position=tmpPos;
                            }
                        }
                        else
                        {
                            // Once at camera height, yRotAcc starts counting and the crow bobs 0.1
                            // above and below it, one cycle every 2π/15, about 0.42 seconds. With
                            // yRotAcc above 0 this branch keeps running.
                            yRotAcc+=deltaT;
                            float flyOffset = PlayerHandler.cameraTransform.position.y + UnityEngine.Mathf.Sin(yRotAcc*15f)*0.1f;
                            UnityEngine.Vector3 tmpPos=objectTransform.localPosition;
                            tmpPos.y=flyOffset;
                            objectTransform.localPosition=tmpPos;
                        }
                    }
                }
	            // Same hit handling as in BORN, plus a moan for the type; a vampire moans only
	            // when its subtype is VAMPIRE_M or VAMPIRE_F.
	            if (enemyBodyHit)
                {
                    bodyHp-=PlayerHandler.shootDamage;
                    enemyBodyHit=false;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==ATTACK_LEFT || subStateArray[0]==ATTACK_RIGHT || subStateArray[0]==ATTACK_BITE || subStateArray[0]==STAY)
                    {
                        rdmPick=UnityEngine.Random.Range(0, 100);
                        if (rdmPick<=PlayerHandler.shootCriticalHit)
                        {
                            subStateArray[0]=HIT;
                        }
                    }
                    if (enemyType==ZOMBIE)
                    {
                        AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_ZOMBIE);
                    }
                    else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_M)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE);
                    }
                    else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_F)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE_FEM);
                    }
                    else if (enemyType==WEREWOLF)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_WEREWOLF);
                    }
                    else if (enemyType==CROW)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_CROW);
                    }
                }
                else if (enemyArmRightHit)
                {
                    rightArmHp-=PlayerHandler.shootDamage;
                    bodyHp-=PlayerHandler.shootDamage;
                    enemyArmRightHit=false;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==ATTACK_LEFT || subStateArray[0]==ATTACK_RIGHT || subStateArray[0]==ATTACK_BITE || subStateArray[0]==STAY)
                    {
                        rdmPick=UnityEngine.Random.Range(0, 100);
                        if (rdmPick<=PlayerHandler.shootCriticalHit)
                        {
                            subStateArray[0]=HIT;
                        }
                    }
                    if (enemyType==ZOMBIE)
                    {
                        AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_ZOMBIE);
                    }
                    else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_M)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE);
                    }
                    else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_F)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE_FEM);
                    }
                    else if (enemyType==WEREWOLF)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_WEREWOLF);
                    }
                    else if (enemyType==CROW)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_CROW);
                    }
                }
                else if (enemyArmLeftHit)
                {
                    leftArmHp-=PlayerHandler.shootDamage;
                    bodyHp-=PlayerHandler.shootDamage;
                    enemyArmLeftHit=false;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==ATTACK_LEFT || subStateArray[0]==ATTACK_RIGHT || subStateArray[0]==ATTACK_BITE || subStateArray[0]==STAY)
                    {
                        rdmPick=UnityEngine.Random.Range(0, 100);
                        if (rdmPick<=PlayerHandler.shootCriticalHit)
                        {
                            subStateArray[0]=HIT;
                        }
                    }
                    if (enemyType==ZOMBIE)
                    {
                        AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_ZOMBIE);
                    }
                    else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_M)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE);
                    }
                    else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_F)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE_FEM);
                    }
                    else if (enemyType==WEREWOLF)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_WEREWOLF);
                    }
                    else if (enemyType==CROW)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_CROW);
                    }
                }
                else if (enemyHeadHit)
                {
                    headHp-=PlayerHandler.shootDamage;
                    bodyHp-=PlayerHandler.shootDamage;
                    enemyHeadHit=false;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==ATTACK_LEFT || subStateArray[0]==ATTACK_RIGHT || subStateArray[0]==ATTACK_BITE || subStateArray[0]==STAY)
                    {
                        rdmPick=UnityEngine.Random.Range(0, 100);
                        if (rdmPick<=PlayerHandler.shootCriticalHit)
                        {
                            subStateArray[0]=HIT;
                        }
                    }
                    if (enemyType==ZOMBIE)
                    {
                        AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_ZOMBIE);
                    }
                    else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_M)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE);
                    }
                    else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_F)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE_FEM);
                    }
                    else if (enemyType==WEREWOLF)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_WEREWOLF);
                    }
                    else if (enemyType==CROW)
                    {
		                AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_CROW);
                    }
                }
                // Same death rule and ragdoll setup as in BORN.
                if (headHp<=0 || ((rightArmHp<=0 && leftArmHp<=0) && enemyType!=WEREWOLF) || bodyHp<=0)
                {
                    state=DEAD;
                    if (subStateArray[1]==CRAWL)
                    {
                        ragdollTransform=(UnityEngine.Transform)UnityEngine.Object.Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
                        ragdollTransform.position=ragdollTransform.position-objectTransform.forward*1f;
                        tmpVec=objectTransform.eulerAngles;
                        tmpVec.x=70f;
                        ragdollTransform.eulerAngles=tmpVec;
                    }
                    else if (subStateArray[1]==SPIDER_WALK)
                    {
                        ragdollTransform=(UnityEngine.Transform)UnityEngine.Object.Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
                        objRot=ragdollTransform.GetChild(0);
                        float inverseOffset = ragdollTransform.position.y+1f;
                        UnityEngine.Vector3 tmpPos=ragdollTransform.position;
                        tmpPos.y=inverseOffset;
                        ragdollTransform.position=tmpPos;
                        tmpVec=objRot.eulerAngles;
                        tmpVec.x=270f;
                        tmpVec.z=180f;
                        objRot.eulerAngles=tmpVec;
                    }
                    else
                    {
                        ragdollTransform=(UnityEngine.Transform)UnityEngine.Object.Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
                    }
                    ragdollTransform.parent=objectTransform.parent;
                    if (enemyType!=CROW)
                    {
                        ragdollScript=(RagdollHandler)ragdollTransform.GetComponent(typeof(RagdollHandler));
                        if (headHp<=0)
                        {
                            ragdollScript.headGO.SetActive(false);
                            ragdollScript.headParticles.gameObject.SetActive(true);
                        }
                        if (rightArmHp<=0)
                        {
                            ragdollScript.rightArmGO.SetActive(false);
                            ragdollScript.rightParticles.gameObject.SetActive(true);
                        }
                        if (leftArmHp<=0)
                        {
                            ragdollScript.leftArmGO.SetActive(false);
                            ragdollScript.leftParticles.gameObject.SetActive(true);
                        }
                    }
                }
                // Same model swaps as in BORN.
                if (state!=DEAD)
                {
                    if (enemyType!=WEREWOLF)
                    {
                        if (rightArmHp<=0 && !armSxOnlyTransform.gameObject.activeSelf && subStateArray[1]!=CRAWL && subStateArray[0]!=ATTACK_GROUND && subStateArray[1]!=KNIFE_ATTACK)
                        {
                            fullbodyTransform.gameObject.SetActive(false);
                            armSxOnlyTransform.gameObject.SetActive(true);
	                        rightParticles.gameObject.SetActive(true);
                        }
                        else if (leftArmHp<=0 && !armDxOnlyTransform.gameObject.activeSelf)
                        {
                            fullbodyTransform.gameObject.SetActive(false);
                            armDxOnlyTransform.gameObject.SetActive(true);
                            leftParticles.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (rightArmHp<=0 && leftArmHp<=0)
                        {
                            if (!armlessTransform.gameObject.activeSelf)
	                        {
                                fullbodyTransform.gameObject.SetActive(false);
                                armSxOnlyTransform.gameObject.SetActive(false);
                                armDxOnlyTransform.gameObject.SetActive(false);
                                armlessTransform.gameObject.SetActive(true);
	                            rightParticles.gameObject.SetActive(true);
                                leftParticles.gameObject.SetActive(true);
                            }
                        }
                        else if (rightArmHp<=0 && !armSxOnlyTransform.gameObject.activeSelf)
                        {
                            fullbodyTransform.gameObject.SetActive(false);
                            armSxOnlyTransform.gameObject.SetActive(true);
                            rightParticles.gameObject.SetActive(true);
                        }
                        else if (leftArmHp<=0 && !armDxOnlyTransform.gameObject.activeSelf)
                        {
                            fullbodyTransform.gameObject.SetActive(false);
                            armDxOnlyTransform.gameObject.SetActive(true);
                            leftParticles.gameObject.SetActive(true);
                        }
                    }
                }
                // When the attacked maiden's hp runs out, the enemy lets her go and moves on.
                if (currentMaidenScript!=null)
                {
                    if (currentMaidenScript.hp<=0)
                    {
                        // A vampire hands the maiden the rest of its path, from its current node
                        // to the end, and sets her VAMPIRIZED.
                        if (enemyType==VAMPIRE && currentMaidenScript.state!=MaidenHandler.DEAD)
                        {
                            UnityEngine.Transform[] vampirePathNodeList=null;
                            int i=currentPathID;
                            // currentPathID never passes the last index, so nodesLeft is at least
                            // 1; for example, a 5-node path at node 3 hands over nodes 3 and 4.
                            int nodesLeft=pathNodeList.Length-currentPathID;
                            if (nodesLeft>0)
                            {
                                vampirePathNodeList=new UnityEngine.Transform[nodesLeft];
                            }
                            else
                            {
                                vampirePathNodeList=new UnityEngine.Transform[1];
                            }
                            for (int k=0; k<nodesLeft; k++)
                            {
                                vampirePathNodeList[k]=pathNodeList[i];
                                i++;
                            }
                            currentMaidenScript.subState=MaidenHandler.VAMPIRIZED;
                            currentMaidenScript.enemyVampirePathNodeList=vampirePathNodeList;
                        }
                        // Clearing destinationReached restarts path following.
                        currentMaidenScript=null;
                        destinationReached=false;
                        destinationIsMaiden=false;
                        // Zombies walk and the others run again; a jump in progress is left to
                        // finish first.
                        if (enemyType==ZOMBIE && subStateArray[0]!=JUMP_RISE && subStateArray[0]!=JUMP_FALL)
                        {
                            subStateArray[0]=subStateArray[1]=WALK;
                        }
                        else if (enemyType==WEREWOLF || enemyType==VAMPIRE)
                        {
                            if (subStateArray[0]!=JUMP_RISE && subStateArray[0]!=JUMP_FALL)
                            {
                                subStateArray[0]=subStateArray[1]=RUN;
                            }
                        }
                    }
                }
                float jumpSpeed = 0;
                // Jump rise: climbs at Y_SPEED times jumpAcc, halved in time freeze, and holds the
                // Jump clip at no more than 40%.
                if (subStateArray[0]==JUMP_RISE)
                {
                    if (!PlayerHandler.timeFreezeActive)
                    {
                        float jumpRiseOffset = objectTransform.position.y+Y_SPEED*jumpAcc*deltaT;
                        UnityEngine.Vector3 tmpPos=objectTransform.position;
                        tmpPos.y=jumpRiseOffset;
                        objectTransform.position=tmpPos;
                    }
                    else
                    {
                        float jumpRiseOffset = objectTransform.position.y+Y_SPEED*jumpAcc*deltaT*0.5f;
                        UnityEngine.Vector3 tmpPos=objectTransform.position;
                        tmpPos.y=jumpRiseOffset;
                        objectTransform.position=tmpPos;
                    }
                    if (!(this.animation["Jump"].normalizedTime<=0.4f))
                    {
                        this.animation["Jump"].normalizedTime=0.4f;
                    }
                    // At one unit above the start height the rise ends and the fall phase begins.
                    if (!(objectTransform.position.y<startJumpY+1f))
                    {
                        float jumpRiseOffset = startJumpY+1f;
                        UnityEngine.Vector3 tmpPos=objectTransform.position;
                        tmpPos.y=jumpRiseOffset;
                        objectTransform.position=tmpPos;
                        subStateArray[0]=JUMP_FALL;
                    }
                    // Forward motion during the jump only happens while not held, at speed clamped
                    // to 3 to 5, so even a zombie at speed 1 jumps forward at 3.
                    if (!destinationReached)
                    {
                        if (!(waitTimer>=0))
                        {
                            jumpSpeed=UnityEngine.Mathf.Clamp(speed, 3f, 5f);
                            if (!PlayerHandler.timeFreezeActive)
                            {
                                objectTransform.position=objectTransform.position+jumpSpeed*dirVector*deltaT;
                            }
                            else
                            {
                                objectTransform.position=objectTransform.position+jumpSpeed*dirVector*deltaT*0.5f;
                            }
                        }
                    }
                }
                else if (subStateArray[0]==JUMP_FALL)
                {
                    // jumpAcc drops 5 per second within 1 to -2: after 0.2 seconds the vertical
                    // speed is 0, and after 0.6 seconds it is 12 downward.
                    if (!PlayerHandler.timeFreezeActive)
                    {
                        jumpAcc=UnityEngine.Mathf.Clamp(jumpAcc-5f*deltaT, -2f, 1f);
                    }
                    else
                    {
                        jumpAcc=UnityEngine.Mathf.Clamp(jumpAcc-5f*deltaT*0.5f, -2f, 1f);
                    }
                    if (!PlayerHandler.timeFreezeActive)
                    {
                        float jumpFallOffset = objectTransform.position.y+Y_SPEED*jumpAcc*deltaT;
                        UnityEngine.Vector3 tmpPos=objectTransform.position;
                        tmpPos.y=jumpFallOffset;
                        objectTransform.position=tmpPos;
                    }
                    else
                    {
                        float jumpFallOffset = objectTransform.position.y+Y_SPEED*jumpAcc*deltaT*0.5f;
                        UnityEngine.Vector3 tmpPos=objectTransform.position;
                        tmpPos.y=jumpFallOffset;
                        objectTransform.position=tmpPos;
                    }
                    // Caps the peak at 1.5 above the start height.
                    if (!(objectTransform.position.y<startJumpY+1.5f))
                    {
                        float jumpFallOffset = startJumpY+1.5f;
                        UnityEngine.Vector3 tmpPos=objectTransform.position;
                        tmpPos.y=jumpFallOffset;
                        objectTransform.position=tmpPos;
                    }
                    // While still rising, the clip is held at 40%.
                    if (!(jumpAcc<=0) && !(this.animation["Jump"].normalizedTime<=0.4f))
                    {
                        this.animation["Jump"].normalizedTime=0.4f;
                    }
                    // At or below the start height the enemy is held on the ground; once the clip
                    // has finished, slot 1 resumes and jumpAcc is reset for the next jump.
                    if (objectTransform.position.y<=startJumpY)
                    {
                        float jumpFallOffset = startJumpY;
                        UnityEngine.Vector3 tmpPos=objectTransform.position;
                        tmpPos.y=jumpFallOffset;
                        objectTransform.position=tmpPos;
                        if (!(this.animation["Jump"].normalizedTime<1f))
                        {
                            subStateArray[0]=subStateArray[1];
                            jumpAcc=1f;
                        }
                    }
                    if (!destinationReached)
                    {
                        // Forward motion stops at 70% of the clip.
                        if (!(this.animation["Jump"].normalizedTime>=0.7f) && !(waitTimer>=0))
                        {
                            jumpSpeed=UnityEngine.Mathf.Clamp(speed, 3f, 5f);
                            if (!PlayerHandler.timeFreezeActive)
                            {
                                objectTransform.position=objectTransform.position+jumpSpeed*dirVector*deltaT;
                            }
                            else
                            {
                                objectTransform.position=objectTransform.position+jumpSpeed*dirVector*deltaT*0.5f;
                            }
                        }
                    }
                }
                // Counted down on every LIVE frame; zero or above means held.
                waitTimer-=deltaT;
                // While held, crawl and ceiling clips slow to 0.3, or to 0.15 in time freeze.
                if (waitTimer>=0)
                {
                    if (!PlayerHandler.timeFreezeActive)
                    {
                        if (subStateArray[0]==CRAWL && !(this.animation["Crawl"].speed<=0.3f))
                        {
                            this.animation["Crawl"].speed=0.3f;
                        }
                        else if (subStateArray[0]==SPIDER_WALK && !(this.animation["CeilingWalk"].speed<=0.3f))
                        {
                            this.animation["CeilingWalk"].speed=0.3f;
                        }
                    }
                    else
                    {
                        if (subStateArray[0]==CRAWL && !(this.animation["Crawl"].speed<=0.15f))
                        {
                            this.animation["Crawl"].speed=0.15f;
                        }
                        else if (subStateArray[0]==SPIDER_WALK && !(this.animation["CeilingWalk"].speed<=0.15f))
                        {
                            this.animation["CeilingWalk"].speed=0.15f;
                        }
                    }
                }
                else
                {
                    // Speed grows by 5 per second up to maxSpeed; for example, it goes from 0 to a
                    // maxSpeed of 2 in 0.4 seconds.
                    if (!(speed>=maxSpeed))
                    {
                        speed+=5f*deltaT;
                        if (!(speed<=maxSpeed))
                        {
                            speed=maxSpeed;
                        }
                    }
                    // A STAY set by OnTriggerStay ends here once the hold is over; knife throwers
                    // keep standing.
                    if (subStateArray[0]==STAY)
                    {
                        if (subStateArray[1]!=KNIFE_ATTACK)
                        {
                            subStateArray[0]=subStateArray[1];
                        }
                    }
                    // Crawl and ceiling clips speed up with speed; for example, a speed of 2 gives
                    // a crawl speed of 2.6.
                    if (!PlayerHandler.timeFreezeActive)
                    {
                        if (subStateArray[0]==CRAWL && !(this.animation["Crawl"].speed>=speed))
                        {
                            this.animation["Crawl"].speed=speed*1.3f;
                        }
                        else if (subStateArray[0]==SPIDER_WALK && !(this.animation["CeilingWalk"].speed>=speed))
                        {
                            this.animation["CeilingWalk"].speed=speed;
                        }
                    }
                    else
                    {
                        if (subStateArray[0]==CRAWL && !(this.animation["Crawl"].speed>=speed*0.65f))
                        {
                            this.animation["Crawl"].speed=speed*0.65f;
                        }
                        else if (subStateArray[0]==SPIDER_WALK && !(this.animation["CeilingWalk"].speed>=speed*0.5f))
                        {
                            this.animation["CeilingWalk"].speed=speed*0.5f;
                        }
                    }
                    // Path following, for moving actions only.
                    if (!destinationReached)
                    {
                        if (subStateArray[0]==WALK || subStateArray[0]==RUN || subStateArray[0]==CRAWL || subStateArray[0]==SPIDER_WALK || subStateArray[0]==FLOAT)
                        {
                            // Distance is measured on the ground plane by zeroing both heights.
                            tmpVec=objectTransform.position;
                            tmpVec2=pathNodeList[currentPathID].position;
                            tmpVec.y=tmpVec2.y=0;
                            // Within 0.1 of the node the enemy arrives there.
                            if (!(UnityEngine.Vector3.Distance(tmpVec, tmpVec2)>=0.1f))
                            {
                                // Before the last node the index moves on and the enemy is snapped
                                // onto the node it reached, keeping its height. At the last node
                                // nothing happens here, so the enemy stands within 0.1 of it.
                                if (currentPathID<pathNodeList.Length-1)
                                {
                                    currentPathID+=1;
                                    tmpVec=pathNodeList[currentPathID-1].position;
                                    tmpVec.y=objectTransform.position.y;
                                    objectTransform.position=tmpVec;
                                    // On entering the last leg the final spot is picked.
                                    if (currentPathID==pathNodeList.Length-1)
                                    {
                                        // As finalDestinationRequest cycles, three enemies that
                                        // enter their last leg one after another head for the
                                        // node, 0.8 right of the camera, and 0.8 left of it.
                                        if (finalDestinationRequest==0)
                                        {
                                            needOrientation=true;
                                            finalDestination=pathNodeList[currentPathID].position;
                                        }
                                        else if (finalDestinationRequest==1)
                                        {
                                            needOrientation=true;
                                            finalDestination=PlayerHandler.cameraTransform.position+PlayerHandler.cameraTransform.right*0.8f;
                                        }
                                        else if (finalDestinationRequest==2)
                                        {
                                            needOrientation=true;
                                            finalDestination=PlayerHandler.cameraTransform.position-PlayerHandler.cameraTransform.right*0.8f;
                                        }
                                        finalDestinationRequest+=1;
                                        if (finalDestinationRequest==3)
                                        {
                                            finalDestinationRequest=0;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                float rotSpeed = 0;
                                // On the last leg the enemy heads for finalDestination and turns
                                // at 3 plus speed radians per second, capped at 6; for example, a
                                // speed of 2 gives 5.
                                if (currentPathID==pathNodeList.Length-1)
                                {
                                    dirVector.x=finalDestination.x-objectTransform.position.x;
                                    dirVector.z=finalDestination.z-objectTransform.position.z;
                                    dirVector.Normalize();
                                    rotSpeed=UnityEngine.Mathf.Clamp(3f+speed, 3f, 6f);
                                    newDir=UnityEngine.Vector3.RotateTowards(objectTransform.forward, dirVector, deltaT*rotSpeed, 0);
                                    objectTransform.rotation=UnityEngine.Quaternion.LookRotation(newDir);
                                    if (!PlayerHandler.timeFreezeActive)
                                    {
                                        // The enemy moves along dirVector, not along its facing,
                                        // so it goes straight at the target while still turning
                                        // toward it.
                                        objectTransform.position=objectTransform.position+speed*dirVector*deltaT;
                                    }
                                    else
                                    {
                                        objectTransform.position=objectTransform.position+speed*dirVector*deltaT*0.5f;
                                    }
                                }
                                else
                                {
                                    // On other legs it heads for the current node and turns at a
                                    // fixed 4 radians per second.
                                    dirVector.x=pathNodeList[currentPathID].position.x-objectTransform.position.x;
                                    dirVector.z=pathNodeList[currentPathID].position.z-objectTransform.position.z;
                                    dirVector.Normalize();
                                    rotSpeed=UnityEngine.Mathf.Clamp(3f+speed, 3f, 6f);
                                    newDir=UnityEngine.Vector3.RotateTowards(objectTransform.forward, dirVector, deltaT*4, 0);
                                    objectTransform.rotation=UnityEngine.Quaternion.LookRotation(newDir);
                                    if (!PlayerHandler.timeFreezeActive)
                                    {
                                        objectTransform.position=objectTransform.position+speed*dirVector*deltaT;
                                    }
                                    else
                                    {
                                        objectTransform.position=objectTransform.position+speed*dirVector*deltaT*0.5f;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // After reaching its destination, the enemy first turns to face its node;
                        // it does not turn while jumping or standing up.
                        if (needOrientation)
                        {
                            if (subStateArray[0]!=JUMP_RISE && subStateArray[0]!=JUMP_FALL && subStateArray[0]!=STAND_UP)
                            {
                                // Faces pathNodeList[currentPathID], not finalDestination.
                                dirVector=pathNodeList[currentPathID].position-objectTransform.position;
                                dirVector.y=0;
                                dirVector.Normalize();
                                float rotSpeed = UnityEngine.Mathf.Clamp(3f+speed, 3f, 6f);
                                newDir=UnityEngine.Vector3.RotateTowards(objectTransform.forward, dirVector, deltaT*rotSpeed, 0);
                                objectTransform.rotation=UnityEngine.Quaternion.LookRotation(newDir);
                                // The turn is done when the facing is within 0.01 of the
                                // direction. Ground walkers then stand in STAY, where the attack
                                // timer runs.
                                if (!((dirVector-objectTransform.forward).sqrMagnitude>0.0001f))
                                {
                                    needOrientation=false;
                                    if (subStateArray[1]!=CRAWL && subStateArray[0]!=SPIDER_WALK && subStateArray[0]!=FALL && subStateArray[0]!=LANDING && enemyType!=CROW)
                                    {
                                        subStateArray[0]=subStateArray[1]=STAY;
                                    }
                                }
                                // A crow keeps flying along dirVector while it turns.
                                if (enemyType==CROW)
                                {
                                    if (!PlayerHandler.timeFreezeActive)
                                    {
                                        objectTransform.position=objectTransform.position+speed*dirVector*deltaT;
                                    }
                                    else
                                    {
                                        objectTransform.position=objectTransform.position+speed*dirVector*deltaT*0.5f;
                                    }
                                }
                            }
                        }
                        else if (subStateArray[0]==STAY && enemyType!=CROW)
                        {
                            // An attack is chosen every attackTimerTTL. Zombies and vampires roll
                            // 0 or 1, werewolves 0, 1 or 2; roll 0 tries the right arm first, roll
                            // 1 the left first, roll 2 bites, and an enemy with no arms bites.
                            // Zombies and vampires die with both arms gone, so only werewolves
                            // bite.
                            attackTimer+=deltaT;
                            if (attackTimer>=attackTimerTTL)
                            {
                                attackTimer=0;
                                damageDone=false;
                                rdmPick=0;
                                if (enemyType==ZOMBIE || enemyType==VAMPIRE)
                                {
                                    rdmPick=UnityEngine.Random.Range(0, 2);
                                }
                                else if (enemyType==WEREWOLF)
                                {
                                    rdmPick=UnityEngine.Random.Range(0, 3);
                                }
                                if (rdmPick==0)
                                {
                                    if (rightArmHp>0)
                                    {
                                        subStateArray[0]=ATTACK_RIGHT;
                                    }
                                    else if (leftArmHp>0)
                                    {
                                        subStateArray[0]=ATTACK_LEFT;
                                    }
                                    else
                                    {
                                        subStateArray[0]=ATTACK_BITE;
                                    }
                                }
                                else if (rdmPick==1)
                                {
                                    if (leftArmHp>0)
                                    {
                                        subStateArray[0]=ATTACK_LEFT;
                                    }
                                    else if (rightArmHp>0)
                                    {
                                        subStateArray[0]=ATTACK_RIGHT;
                                    }
                                    else
                                    {
                                        subStateArray[0]=ATTACK_BITE;
                                    }
                                }
                                else if (rdmPick==2)
                                {
                                    subStateArray[0]=ATTACK_BITE;
                                }
                            }
                        }
                        else if (subStateArray[0]==CRAWL)
                        {
                            if (!PlayerHandler.timeFreezeActive)
                            {
                                if (subStateArray[0]==CRAWL && !(this.animation["Crawl"].speed<=0.3f))
                                {
                                    this.animation["Crawl"].speed=0.3f;
                                }
                            }
                            else
                            {
                                if (subStateArray[0]==CRAWL && !(this.animation["Crawl"].speed<=0.15f))
                                {
                                    this.animation["Crawl"].speed=0.15f;
                                }
                            }
                            // A crawler at its destination slows its clip and strikes the ground
                            // every attackTimerTTL.
                            attackTimer+=deltaT;
                            if (attackTimer>=attackTimerTTL)
                            {
                                attackTimer=0;
                                damageDone=false;
                                subStateArray[0]=ATTACK_GROUND;
                            }
                        }
                        else if (subStateArray[0]==SPIDER_WALK)
                        {
                            // A ceiling walker at its destination checks a capsule of radius 0.5
                            // from 1 to 3 units below it, on the enemy layer.
                            tmpVec=tmpVec2=objectTransform.position;
                            tmpVec.y=tmpVec.y-1f;
                            tmpVec2.y=tmpVec.y-2f;
                            // With another enemy below, it waits half a second and checks again.
                            if (UnityEngine.Physics.CheckCapsule(tmpVec, tmpVec2, 0.5f, layerMask))
                            {
                                waitTimer=0.5f;
                                speed=0;
                            }
                            else
                            {
                                // Otherwise it drops: its roll is undone and the box is widened to
                                // 1.1 by 5, only once, since z is then 5.
                                this.animation.CrossFade("Fall", 0.3f);
                                subStateArray[0]=subStateArray[1]=FALL;
                                tmpVec=objectTransform.localEulerAngles;
                                tmpVec.z=0;
                                objectTransform.localEulerAngles=tmpVec;
                                tmpVec=rootCollider.size;
                                if (!(tmpVec.z>=5f))
                                {
                                    tmpVec.x=1.1f;
                                    tmpVec.z=5f;
                                    rootCollider.size=tmpVec;
                                }
                            }
                        }
                        else if (subStateArray[0]==FALL)
                        {
                            // fallAcc grows 20 per second and the enemy drops by fallAcc per
                            // second. At a steady camera height, the fall from 1.38 above the
                            // camera to 1.6 below it, 2.98 units, takes about 0.55 seconds.
                            if (!PlayerHandler.timeFreezeActive)
                            {
                                fallAcc+=20f*deltaT;
                                float fallOffset = objectTransform.position.y-fallAcc*deltaT;
                                UnityEngine.Vector3 tmpPos=objectTransform.position;
                                tmpPos.y=fallOffset;
                                objectTransform.position=tmpPos;
                            }
                            else
                            {
                                fallAcc+=20f*deltaT*0.5f;
                                float fallOffset = objectTransform.position.y-fallAcc*deltaT*0.5f;
                                UnityEngine.Vector3 tmpPos=objectTransform.position;
                                tmpPos.y=fallOffset;
                                objectTransform.position=tmpPos;
                            }
                            // At 1.6 below the camera height the enemy lands.
                            if (!(objectTransform.position.y>PlayerHandler.cameraTransform.position.y-1.6f))
                            {
                                float fallOffset = PlayerHandler.cameraTransform.position.y-1.6f;
                                UnityEngine.Vector3 tmpPos=objectTransform.position;
                                tmpPos.y=fallOffset;
                                objectTransform.position=tmpPos;
                                subStateArray[0]=subStateArray[1]=LANDING;
                            }
                        }
                        else if (subStateArray[0]==LANDING)
                        {
                            // The Landing clip starts once, and the box gets its standing
                            // footprint back.
                            if (!this.animation.IsPlaying("Landing"))
                            {
                                this.animation.CrossFade("Landing", 0);
                                tmpVec=rootCollider.size;
                                tmpVec.x=0.48f;
                                tmpVec.z=0.81f;
                                rootCollider.size=tmpVec;
                            }
                            // After landing the enemy stands, then attacks like any other ground
                            // enemy.
                            if (this.animation["Landing"].normalizedTime>=1f)
                            {
                                subStateArray[0]=subStateArray[1]=STAY;
                            }
                        }
                        else if (enemyType==CROW)
                        {
                            // A crow at its destination flies along dirVector while climbing 2
                            // units per second.
                            if (!PlayerHandler.timeFreezeActive)
                            {
                                tmpVec=speed*dirVector*deltaT;
                                tmpVec.y=tmpVec.y+2f*deltaT;
                            }
                            else
                            {
                                tmpVec=speed*dirVector*deltaT*0.5f;
                                tmpVec.y=tmpVec.y+2f*deltaT*0.5f;
                            }
                            objectTransform.position=objectTransform.position+tmpVec;
                            // At 1.3 times the camera height, for example 2.08 for a camera at
                            // 1.6, the crow hurts the player and frees itself at once, so it adds
                            // no score and no kill count.
                            if (!(objectTransform.position.y<PlayerHandler.cameraTransform.position.y*1.3f))
                            {
                                if (!PlayerHandler.isInvincible)
                                {
                                    PlayerHandler.hp-=enemyStrength;
                                    PlayerHandler.isHit=true;
                                    AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGED);
                                }
                                FreeElement();
                            }
                        }
                    }
                }
            }
            else if (state==DEAD)
            {
                // Score for the kill: the type's base score times 8 for a head kill, 4 when both
                // arms are gone, and 2 for a body kill with one arm gone. For example, a zombie
                // head kill gives 120, and a werewolf with both arms off gives 140.
                int enemyScore=0;
                if (enemyType==ZOMBIE)
                {
                    enemyScore=ZOMBIE_SCORE;
                }
                else if (enemyType==VAMPIRE)
                {
                    enemyScore=VAMPIRE_SCORE;
                }
                else if (enemyType==WEREWOLF)
                {
                    enemyScore=WEREWOLF_SCORE;
                }
                else if (enemyType==CROW)
                {
                    enemyScore=CROW_SCORE;
                }
                // The checks run head, arms, body, so a kill with several parts gone gets the
                // largest of their multipliers.
                if (headHp<=0)
                {
                    enemyScore*=8;
                    enemyIsHeadShot=true;
                    ScoreHandler.ComputeScore(enemyScore, true, new UnityEngine.Vector3(0, 0.01f, 0));
                    if (!killedByPowers)
                    {
                        // Energy charge is 0.1, 0.06 or 0.04 times one plus energyChargeFactor;
                        // explosion kills add none.
                        PlayerHandler.energyCharge+=0.1f+0.1f*PlayerHandler.energyChargeFactor;
                    }
                }
                else if (rightArmHp<=0 && leftArmHp<=0)
                {
                    enemyScore*=4;
                    enemyIsHeadShot=false;
                    ScoreHandler.ComputeScore(enemyScore, true, new UnityEngine.Vector3(0, 0.01f, 0));
                    if (!killedByPowers)
                    {
                        PlayerHandler.energyCharge+=0.06f+0.06f*PlayerHandler.energyChargeFactor;
                    }
                }
                else if (bodyHp<=0)
                {
                    if (rightArmHp<=0 || leftArmHp<=0)
                    {
                        enemyScore*=2;
                    }
                    enemyIsHeadShot=false;
                    ScoreHandler.ComputeScore(enemyScore, true, new UnityEngine.Vector3(0, 0.01f, 0));
                    if (!killedByPowers)
                    {
                        PlayerHandler.energyCharge+=0.04f+0.04f*PlayerHandler.energyChargeFactor;
                    }
                }
                // The kill is counted, then the enemy goes back to the pool.
                ScoreHandler.enemiesKilledCount++;
                FreeElement();
            }
            // A ceiling walker's roll is forced to 180 every frame while CeilingWalk plays and
            // Fall does not; the drop code sets it back to 0.
            if (this.animation.IsPlaying("CeilingWalk") && !this.animation.IsPlaying("Fall"))
            {
                tmpVec=objectTransform.localEulerAngles;
                tmpVec.z=180f;
                objectTransform.localEulerAngles=tmpVec;
            }
        }
    }
    
    /// <summary>
    /// Unity calls these when a renderer on the object becomes visible or invisible to a camera;
    /// both are empty and virtual.
    /// </summary>
    public virtual void OnBecameVisible ()
    {
    }
    
    public virtual void OnBecameInvisible ()
    {
    }
    
    /// <summary>
    /// Destroys the last ragdoll, which lives under the enemy's parent rather than under the enemy,
    /// then runs the unload hook.
    /// </summary>
    public virtual void OnDestroy ()
    {
        if (ragdollTransform!=null)
        {
            UnityEngine.Object.Destroy(ragdollTransform.gameObject);
        }
        UnloadInGameAssets();
    }
    
    /// <summary>
    /// Reacts to triggers entered during BORN or LIVE.
    /// </summary>
    public virtual void OnTriggerEnter (UnityEngine.Collider other)
    {
        if (state==LIVE || state==BORN)
        {
            int otherLayer = other.gameObject.layer;
	        // An explosion zeroes bodyHp, so the death check in the next Update kills the enemy,
	        // and killedByPowers keeps the kill from adding energy.
	        if (otherLayer==StageHandler.EXPLOSION)
            {
	            bodyHp=0;
                killedByPowers=true;
		        AudioManager.PlaySoundFX(AudioManager.ENEMY_SMASH);
                if (enemyType==ZOMBIE)
                {
                    AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_ZOMBIE);
                }
                else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_M)
                {
		            AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE);
                }
                else if (enemyType==VAMPIRE && enemySubType==VAMPIRE_F)
                {
		            AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_VAMPIRE_FEM);
                }
                else if (enemyType==WEREWOLF)
                {
		            AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_WEREWOLF);
                }
                else if (enemyType==CROW)
                {
		            AudioManager.PlaySoundFX(AudioManager.ENEMY_MOAN_CROW);
                }
            }
            else if (otherLayer==StageHandler.PLAYER && state==LIVE)
            {
                // Touching the player counts only on the last leg.
                if (currentPathID==pathNodeList.Length-1)
                {
                    destinationReached=true;
                    destinationIsPlayer=true;
                    if (!PlayerHandler.timeFreezeActive)
                    {
                        // Steps back by one frame's movement, using the unclamped Time.deltaTime,
                        // to undo the last step into the player.
                        objectTransform.position=objectTransform.position-speed*dirVector*UnityEngine.Time.deltaTime;
                    }
                    else
                    {
                        objectTransform.position=objectTransform.position-speed*dirVector*UnityEngine.Time.deltaTime*0.5f;
                    }
                    // The lowered priority makes enemies behind this one wait for it in
                    // OnTriggerStay, and destinationReached keeps this one from waiting for
                    // others.
                    priority-=100;
		            // Same three-way choice of final spot as in the path code; needOrientation
		            // starts the turn in Update.
		            if (finalDestinationRequest==0)
                    {
                        needOrientation=true;
                        finalDestination=pathNodeList[currentPathID].position;
                    }
                    else if (finalDestinationRequest==1)
                    {
                        needOrientation=true;
                        finalDestination=PlayerHandler.cameraTransform.position+PlayerHandler.cameraTransform.right*0.8f;
                    }
                    else if (finalDestinationRequest==2)
                    {
                        needOrientation=true;
                        finalDestination=PlayerHandler.cameraTransform.position-PlayerHandler.cameraTransform.right*0.8f;
                    }
                    finalDestinationRequest+=1;
                    if (finalDestinationRequest==3)
                    {
                        finalDestinationRequest=0;
                    }
                }
            }
            else if (otherLayer==StageHandler.MAIDEN_RANGE)
            {
                // A maiden range is taken in BORN as well as LIVE, and by crows too; the
                // MaidenHandler is read from the same collider.
                currentMaidenScript=(MaidenHandler)other.GetComponent(typeof(MaidenHandler));
                destinationReached=true;
                destinationIsMaiden=true;
		        if (finalDestinationRequest==0)
                {
                    needOrientation=true;
                    finalDestination=pathNodeList[currentPathID].position;
                }
                else if (finalDestinationRequest==1)
                {
                    needOrientation=true;
                    finalDestination=PlayerHandler.cameraTransform.position+PlayerHandler.cameraTransform.right*0.8f;
                }
                else if (finalDestinationRequest==2)
                {
                    needOrientation=true;
                    finalDestination=PlayerHandler.cameraTransform.position-PlayerHandler.cameraTransform.right*0.8f;
                }
                finalDestinationRequest+=1;
                if (finalDestinationRequest==3)
                {
                    finalDestinationRequest=0;
                }
            }
            else if (otherLayer==StageHandler.OBSTACLE)
	        {
                // A jumpable obstacle starts a jump for a ground type that is not already jumping;
                // the start height is kept for the rise and the landing.
                if (subStateArray[0]!=JUMP_RISE && subStateArray[0]!=JUMP_FALL && enemyType!=CROW)
                {
                    if (other.gameObject.CompareTag(StageHandler.JUMPABLE))
                    {
		                subStateArray[0]=JUMP_RISE;
                        startJumpY=objectTransform.position.y;
                    }
                }
	        }
        }
    }
    
    /// <summary>
    /// Unity calls this on each physics step while the triggers overlap; only LIVE enemies give
    /// way.
    /// </summary>
    public virtual void OnTriggerStay (UnityEngine.Collider other)
    {
        if (state==LIVE)
        {
            int otherLayer = other.gameObject.layer;
            // A collider on IGNORE_RAYCAST is looked up as an enemy through its parent, which must
            // exist; otherEnemyScript is null if that parent has no EnemyHandler.
            if (otherLayer!=StageHandler.PLAYER && otherLayer==StageHandler.IGNORE_RAYCAST)
            {
                otherEnemyScript=(EnemyHandler)other.transform.parent.GetComponent(typeof(EnemyHandler));
                // An enemy that has not reached its destination gives way to one with a lower
                // priority: it is held for half a second, and a walker or runner switches to STAY.
                // Enemies with equal priority never give way.
                if (otherEnemyScript!=null &&otherEnemyScript.priority<priority && !destinationReached && !this.animation.IsPlaying("CeilingWalk"))
                {
                    // Since this is set again on every step of contact, the enemy stays held until
                    // half a second after the contact ends.
                    waitTimer=0.5f;
                    speed=0;
                    if (subStateArray[0]==WALK || subStateArray[0]==RUN)
                    {
                        subStateArray[0]=STAY;
                    }
                }
                else if (otherEnemyScript!=null && this.animation.IsPlaying("CeilingWalk") && otherEnemyScript.animation.IsPlaying("CeilingWalk") && otherEnemyScript.priority<priority)
                {
                    // Ceiling walkers give way only to other ceiling walkers, by the same priority
                    // rule.
                    waitTimer=0.5f;
                    speed=0;
                }
            }
        }
    }
    
}
