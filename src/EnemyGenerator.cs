/*
 * Releases a fixed batch of pooled enemies for a station and reports when that batch is done,
 * using a small state machine driven by Update. Init must run first. It stores the station, takes
 * the enemy counts from the inspector (dynamic) or from child objects named after each enemy type
 * (static), and reserves that many enemies from EnemyPoolManager, trimming the counts to what the
 * pool returned. Each unpaused frame, genState moves from BORN to LIVE once the linked door, if
 * any, reads OPENED. In LIVE, a dynamic generator releases one enemy per timer interval at its own
 * position, in an order set by dynGenMode, while a static one starts an enemy on each child proxy.
 * Once every count is zero and no reserved enemy is busy, the state passes through DEAD to END,
 * and Clear later drops all references and disables the component.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Serializable lets Unity store the public settings below with the scene object that carries this
/// component.
/// </summary>
[Serializable]
public class EnemyGenerator : MonoBehaviour
{
    /// <summary>
    /// Lifecycle state, holding one of NONE, BORN, LIVE, DEAD or END. Init and Update set it, so it
    /// is hidden in the inspector. Update acts only in BORN, LIVE and DEAD, so a generator left in
    /// NONE or END does nothing each frame.
    /// </summary>
    [HideInInspector]
    public int genState;
    /// <summary>
    /// The state, type and mode values are plain static ints compared by value. NonSerialized keeps
    /// Unity from storing them with each object.
    /// </summary>
    [NonSerialized]
    public static int NONE = -1;
    [NonSerialized]
    public static int BORN = 0;
    [NonSerialized]
    public static int LIVE = 1;
    [NonSerialized]
    public static int DEAD = 2;
    [NonSerialized]
    public static int END = 3;
    /// <summary>
    /// Chooses DYNAMIC, where enemies come out of this object's position on a timer, or STATIC,
    /// where each child proxy gets one enemy at its own position.
    /// </summary>
    public int genType;
    /// <summary>
    /// Values for genType, compared in Init and Update.
    /// </summary>
    [NonSerialized]
    public static int STATIC = 1;
    [NonSerialized]
    public static int DYNAMIC = 0;
    /// <summary>
    /// Read only by GenerateDynamicEnemy, right after each dynamic spawn, to pick which enemy type
    /// must come out next.
    /// </summary>
    public int dynGenMode;
    /// <summary>
    /// Mode values for dynGenMode: SEQUENCE_FULL drains one type at a time, SEQUENCE_EACH rotates
    /// types, RANDOMIZE_FULL picks a type with equal odds, and RANDOMIZE_WEIGHTED picks in
    /// proportion to the remaining counts.
    /// </summary>
    [NonSerialized]
    public static int DYN_SEQUENCE_EACH = 1;
    [NonSerialized]
    public static int DYN_SEQUENCE_FULL = 0;
    [NonSerialized]
    public static int DYN_RANDOMIZE_FULL = 2;
    [NonSerialized]
    public static int DYN_RANDOMIZE_WEIGHTED = 3;
    /// <summary>
    /// Seconds between dynamic spawns. Each wait lasts this value plus additionalTTL.
    /// </summary>
    public float basicGenTTL = 1f;
    /// <summary>
    /// Upper bound of a random extra delay that is redrawn after each dynamic spawn. At zero or
    /// below it, no draw happens and additionalTTL keeps its constructor value of 0.
    /// </summary>
    public float extraRandomGenTTL;
    /// <summary>
    /// Enemies still to spawn, one count per type. DYNAMIC takes them from the inspector. STATIC
    /// has Init overwrite them by counting named children. Init then caps them to the pool lists,
    /// and each spawn lowers one, so all four reach zero once the batch is out.
    /// </summary>
    public int enemyZombieCount;
    public int enemyVampireCount;
    public int enemyWerewolfCount;
    public int enemyCrowCount;
    /// <summary>
    /// Start state and base speed are passed unchanged to EnemyHandler.InitElement for every enemy
    /// this generator starts.
    /// </summary>
    public int enemyStartState;
    public float enemyBaseSpeed;
    /// <summary>
    /// Handed to every spawned enemy. In STATIC mode, its first node is also the point that proxies
    /// are sorted toward.
    /// </summary>
    public Transform[] pathNodeList = new Transform[0];
    /// <summary>
    /// Optional door that gates BORN. The generator calls its Init while it reads CLOSED and waits
    /// for it to read OPENED before leaving BORN.
    /// </summary>
    public DoorHandler doorToOpen;
    /// <summary>
    /// Station given to Init. It is passed to every spawned enemy, and each static spawn adds delay
    /// to its stationEnemyDelayTTL.
    /// </summary>
    private StationHandler currentStation;
    /// <summary>
    /// STATIC only: child transforms named after an enemy type, sorted nearest-first to
    /// pathNodeList[0]. Each proxy is renamed once it has spawned its enemy.
    /// </summary>
    private Transform[] enemyProxyList;
    /// <summary>
    /// Enemies reserved from the pool by Init, one array per type. An array may be null when the
    /// pool returns none, so every use checks the array, and each entry is checked for null and
    /// isFree.
    /// </summary>
    private EnemyHandler[] enemyZombieList;
    private EnemyHandler[] enemyVampireList;
    private EnemyHandler[] enemyWerewolfList;
    private EnemyHandler[] enemyCrowList;
    /// <summary>
    /// Time gathered toward the next dynamic spawn. All four types share this timer, and it
    /// restarts from zero at each release.
    /// </summary>
    private float waitTimer;
    /// <summary>
    /// Random extra wait for the next dynamic spawn, drawn from 0 to extraRandomGenTTL.
    /// </summary>
    private float additionalTTL;
    /// <summary>
    /// Type that must spawn next in dynamic mode. NONE lets the first type, in the order zombie,
    /// vampire, werewolf, crow, that still has enemies go next.
    /// </summary>
    private int currentEnemySeq;

    /// <summary>
    /// Cached in Awake. It is the spawn point for dynamic enemies and the root of the child search
    /// in Init.
    /// </summary>
    private Transform objectTransform;

    private Transform camTransform;

    // Constructors //
    public EnemyGenerator()
    {
        // Every generator starts in NONE, so Update does nothing until Init is called. Unity then
        // applies the serialized inspector values over these public defaults.
        this.genState = NONE;
        this.genType = DYNAMIC;
        this.dynGenMode = DYN_SEQUENCE_FULL;
        this.basicGenTTL = 1f;
        this.pathNodeList = new Transform[0];
        this.enemyProxyList = null;
        this.enemyZombieList = null;
        this.enemyVampireList = null;
        this.enemyWerewolfList = null;
        this.enemyCrowList = null;
        this.waitTimer = 0f;
        this.additionalTTL = 0f;
        // With NONE, the first dynamic spawn goes to the first type with a count, checked in the
        // order zombie, vampire, werewolf, crow.
        this.currentEnemySeq = NONE;
    }

    // Methods //
    public virtual void Awake()
    {
        // Cache the transform once, since Init, Update and GenerateDynamicEnemy all read it.
        this.objectTransform = base.transform;
        // Camera.main must exist when Awake runs, or this line throws before the renderer below is
        // handled.
        this.camTransform = Camera.main.transform.parent;
        // The generator's own renderer only marks its place for debugging. It is hidden unless
        // debug mode is on, and Update tints it grey when the generator reaches END.
        if (!StageHandler.debugModeOn) base.renderer.enabled = false;
    }

    /// <summary>
    /// Init must come before any other work. It re-enables the component, which Clear turns off,
    /// and sets BORN so the next Update starts the door check.
    /// </summary>
    public virtual void Init(StationHandler station)
    {
        base.enabled = true;
        this.genState = BORN;
        // In STATIC mode, the inspector counts are zeroed and rebuilt from the children, so the
        // enemy markers placed under this object decide the batch size.
        if (this.genType == STATIC)
        {
            this.enemyZombieCount = 0;
            this.enemyVampireCount = 0;
            this.enemyWerewolfCount = 0;
            this.enemyCrowCount = 0;
            // GetComponentsInChildren returns this object's own transform and all of its
            // descendants. Only those whose name equals one of the four StageHandler enemy names
            // are counted. Example: two children named StageHandler.ZOMBIE, one named
            // StageHandler.CROW and one with any other name give counts 2, 0, 0 and 1.
            Component[] enemyGenChilds = this.objectTransform.GetComponentsInChildren(typeof(Transform));
            for (int countIndex = 0; countIndex < enemyGenChilds.Length; countIndex++)
            {
                Component child = enemyGenChilds[countIndex];
                if (((Transform)child).gameObject.name == StageHandler.ZOMBIE)
                {
                    this.enemyZombieCount++;
                    continue;
                }
                if (((Transform)child).gameObject.name == StageHandler.VAMPIRE)
                {
                    this.enemyVampireCount++;
                    continue;
                }
                if (((Transform)child).gameObject.name == StageHandler.WEREWOLF)
                {
                    this.enemyWerewolfCount++;
                    continue;
                }
                if (((Transform)child).gameObject.name == StageHandler.CROW)
                {
                    this.enemyCrowCount++;
                    continue;
                }
            }
            // A second pass over the same array uses the same name test, so counter ends exactly
            // at the proxy array's length.
            int counter = 0;
            this.enemyProxyList = new Transform[this.enemyZombieCount + this.enemyVampireCount + this.enemyWerewolfCount + this.enemyCrowCount];
            for (int proxyIndex = 0; proxyIndex < enemyGenChilds.Length; proxyIndex++)
            {
                Component child = enemyGenChilds[proxyIndex];
                if (child.gameObject.name == StageHandler.ZOMBIE || child.gameObject.name == StageHandler.VAMPIRE || child.gameObject.name == StageHandler.WEREWOLF || child.gameObject.name == StageHandler.CROW)
                {
                    this.enemyProxyList[counter] = (Transform)child;
                    counter++;
                }
            }
            // Sorting puts the proxies nearest the first path node first, so they claim enemies
            // and priority numbers before farther ones. When there are two or more proxies,
            // pathNodeList needs at least one node.
            this.SortProxyByDistance();
        }
        // Reserve enemies per type. Each count is then replaced by the length of the returned
        // array, or 0 for null, so the batch shrinks to what the pool gave. Example: asking for 5
        // zombies and receiving an array of 3 leaves enemyZombieCount at 3.
        this.enemyZombieList = EnemyPoolManager.FetchFreeEnemiesFromPool(this.enemyZombieCount, EnemyHandler.ZOMBIE);
        this.enemyVampireList = EnemyPoolManager.FetchFreeEnemiesFromPool(this.enemyVampireCount, EnemyHandler.VAMPIRE);
        this.enemyWerewolfList = EnemyPoolManager.FetchFreeEnemiesFromPool(this.enemyWerewolfCount, EnemyHandler.WEREWOLF);
        this.enemyCrowList = EnemyPoolManager.FetchFreeEnemiesFromPool(this.enemyCrowCount, EnemyHandler.CROW);
        if ((this.enemyZombieList != null)) this.enemyZombieCount = this.enemyZombieList.Length; else this.enemyZombieCount = 0;
        if ((this.enemyVampireList != null)) this.enemyVampireCount = this.enemyVampireList.Length; else this.enemyVampireCount = 0;
        if ((this.enemyWerewolfList != null)) this.enemyWerewolfCount = this.enemyWerewolfList.Length; else this.enemyWerewolfCount = 0;
        if ((this.enemyCrowList != null)) this.enemyCrowCount = this.enemyCrowList.Length; else this.enemyCrowCount = 0;
        // Stored last. InitElement calls and the static delay increments use it from the first
        // LIVE frame on.
        this.currentStation = station;
    }

    /// <summary>
    /// Advances the lifecycle once per frame while the component is enabled. BORN waits for the
    /// door, LIVE spawns and watches for the batch to finish, and DEAD turns into END. Each branch
    /// returns or ends right after setting the new state, so the next state acts on the following
    /// frame.
    /// </summary>
    public virtual void Update()
    {
        // While the game is paused nothing advances, including the dynamic spawn timer.
        if (LoopHandler.gameInPause) return;
        float deltaTime = Time.deltaTime;
        // Clamp the frame step to 0.0625 seconds, so one long frame moves the spawn timer only a
        // little. A 0.2-second frame counts as 0.0625.
        if ((deltaTime > 0.0625f)) deltaTime = 0.0625f;
        EnemyHandler[] enemyElementList = null;

        // BORN: no enemies come out until the door condition below holds.
        if (this.genState == BORN)
        {
            // Init is called on a linked door whenever it reads CLOSED at the start of a BORN
            // frame. A door in any other state is left alone and simply waited on.
            if ((this.doorToOpen != null && this.doorToOpen.state == DoorHandler.CLOSED)) this.doorToOpen.Init();

            // With enemies to spawn the next state is LIVE; with none it goes straight to DEAD.
            // Both wait for the door to read OPENED, and with no door the switch happens on the
            // first BORN frame.
            if (((((this.enemyZombieCount + this.enemyVampireCount + this.enemyWerewolfCount) + this.enemyCrowCount) > 0)))
            {
                if ((this.doorToOpen == null || (this.doorToOpen != null && this.doorToOpen.state == DoorHandler.OPENED))) this.genState = LIVE;
                return;
            }
            if ((this.doorToOpen == null || (this.doorToOpen != null && this.doorToOpen.state == DoorHandler.OPENED))) this.genState = DEAD;
            return;
        }
        else
        {
            // LIVE: release enemies, then check whether the whole batch is over.
            if (this.genState == LIVE)
            {
                // Dynamic mode releases at most one enemy per frame, paced by its timer.
                if (this.genType == DYNAMIC) this.GenerateDynamicEnemy(deltaTime);
                else if (this.genType == STATIC)
                {
                    // Static mode walks every proxy each frame, so every proxy whose type still
                    // has a free enemy spawns in the same frame, nearest to the first path node
                    // first.
                    int k = 0;
                    Transform[] proxyList = this.enemyProxyList;
                    for (k = 0; k < proxyList.Length; k++)
                    {
                        Transform proxy = proxyList[k];
                        enemyElementList = null;
                        // The list is chosen from the proxy's name alone. A proxy already renamed
                        // to StageHandler.PROXY matches none of these names as long as PROXY
                        // differs from them, so it gets no list and is skipped.
                        if (proxy.gameObject.name == StageHandler.ZOMBIE) enemyElementList = this.enemyZombieList;
                        else if (proxy.gameObject.name == StageHandler.VAMPIRE) enemyElementList = this.enemyVampireList;
                        else if (proxy.gameObject.name == StageHandler.WEREWOLF) enemyElementList = this.enemyWerewolfList;
                        else if (proxy.gameObject.name == StageHandler.CROW) enemyElementList = this.enemyCrowList;
                        if ((enemyElementList != null))
                        {
                            foreach (EnemyHandler enemy in enemyElementList)
                            {
                                // Only the first free enemy in the list is used for this proxy. If
                                // none is free, the proxy keeps its name and is tried again next
                                // frame.
                                if (((enemy != null && enemy.isFree)))
                                {
                                    // The enemy starts at the proxy's position. The last argument
                                    // is true here and false in every dynamic spawn.
                                    enemy.InitElement(proxy.position, Vector3.zero, this.enemyStartState, this.enemyBaseSpeed, StageHandler.enemyPriorityCounter, this.pathNodeList, this.currentStation, true);
                                    // The count to lower is found by checking which of the four
                                    // arrays was picked for this proxy.
                                    if (enemyElementList == this.enemyZombieList) this.enemyZombieCount--;
                                    else if (enemyElementList == this.enemyVampireList) this.enemyVampireCount--;
                                    else if (enemyElementList == this.enemyWerewolfList) this.enemyWerewolfCount--;
                                    else if (enemyElementList == this.enemyCrowList) this.enemyCrowCount--;
                                    // Renaming the proxy is what stops later passes from spawning
                                    // on it again.
                                    proxy.gameObject.name = StageHandler.PROXY;
                                    // Each started enemy takes the current shared priority number,
                                    // then the counter moves on, so enemies started later get
                                    // higher numbers.
                                    StageHandler.enemyPriorityCounter++;
                                    // Each static spawn adds 0.2 seconds to the station's
                                    // stationEnemyDelayTTL. Three proxies spawning in one frame
                                    // add 0.6.
                                    this.currentStation.stationEnemyDelayTTL += 0.2f;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Zero counts only mean every enemy has been released. The batch ends once no
                // reserved enemy is busy, so each list is scanned for one that is not free.
                if (((this.enemyZombieCount + this.enemyVampireCount + this.enemyWerewolfCount + this.enemyCrowCount) <= 0))
                {
                    // The flags start true, so a null list counts as clear.
                    bool isZombieFree = true;
                    bool isVampireFree = true;
                    bool isWerewolfFree = true;
                    bool isCrowFree = true;
                    if ((this.enemyZombieList != null))
                    {
                        foreach (EnemyHandler enemy in this.enemyZombieList)
                        {
                            if (enemy != null && !enemy.isFree)
                            {
                                isZombieFree = false;
                                break;
                            }
                        }
                    }
                    if ((this.enemyVampireList != null))
                    {
                        foreach (EnemyHandler enemy in this.enemyVampireList)
                        {
                            if (enemy != null && !enemy.isFree)
                            {
                                isVampireFree = false;
                                break;
                            }
                        }
                    }
                    if ((this.enemyWerewolfList != null))
                    {
                        foreach (EnemyHandler enemy in this.enemyWerewolfList)
                        {
                            if (enemy != null && !enemy.isFree)
                            {
                                isWerewolfFree = false;
                                break;
                            }
                        }
                    }
                    if ((this.enemyCrowList != null))
                    {
                        foreach (EnemyHandler enemy in this.enemyCrowList)
                        {
                            if (enemy != null && !enemy.isFree)
                            {
                                isCrowFree = false;
                                break;
                            }
                        }
                    }
                    // All four lists must be clear; null entries count as free. Until then the
                    // generator stays in LIVE and rescans every frame.
                    if (isZombieFree)
                    {
                        if (isVampireFree)
                        {
                            if (isWerewolfFree)
                            {
                                if (isCrowFree)
                                {
                                    // The next frame moves DEAD on to END.
                                    this.genState = DEAD;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // DEAD lasts one frame and becomes END. After that no branch of Update matches,
                // and the generator idles until Clear or another Init.
                if (this.genState == DEAD)
                {
                    this.genState = END;
                    // In debug mode, the marker turns half-transparent grey to show the generator
                    // has finished.
                    if (StageHandler.debugModeOn) base.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Disables the component so Update stops, and drops every reference. pathNodeList and
    /// doorToOpen are set to null, and Init does not restore them, so they must be assigned again
    /// before reuse.
    /// </summary>
    public virtual void Clear()
    {
        base.enabled = false;
        this.enemyProxyList = null;
        this.pathNodeList = null;
        this.enemyZombieList = null;
        this.enemyVampireList = null;
        this.enemyWerewolfList = null;
        this.enemyCrowList = null;
        this.doorToOpen = null;
        this.currentStation = null;
    }

    /// <summary>
    /// Starts at most one enemy per call, at the generator's position. Four blocks check zombie,
    /// vampire, werewolf and crow in that order. The first type that has enemies left and is
    /// allowed by currentEnemySeq (that same type, or NONE) advances the shared timer and returns,
    /// so later types wait. When the timer reaches basicGenTTL plus additionalTTL, that type's
    /// count drops by one, its first free enemy is started, and dynGenMode sets currentEnemySeq for
    /// the next release.
    /// </summary>
    private void GenerateDynamicEnemy(float dt)
    {
        // Scratch values for the random modes. zombieLimit through crowLimit hold running totals
        // of the remaining counts.
        int availableProbRange = 0;
        int zombieLimit = 0;
        int vampireLimit = 0;
        int werewolfLimit = 0;
        int crowLimit = 0;
        int currentEnemyType = 0;
        // Zombie block, checked first, so under NONE zombies always go before the other types.
        if (this.enemyZombieCount > 0)
        {
            if ((this.currentEnemySeq == NONE || this.currentEnemySeq == EnemyHandler.ZOMBIE))
            {
                // Only the type allowed to spawn gathers time. With basicGenTTL 1 and
                // additionalTTL 0.4, a zombie comes out on the first frame where the total reaches
                // 1.4 seconds.
                this.waitTimer += dt;
                if (this.waitTimer >= this.basicGenTTL + this.additionalTTL)
                {
                    // The timer restarts from zero, so any time past the threshold is dropped
                    // rather than carried into the next wait.
                    this.waitTimer = 0f;
                    this.enemyZombieCount = this.enemyZombieCount - 1;
                    foreach (EnemyHandler enemy in this.enemyZombieList)
                    {
                        if ((enemy != null && enemy.isFree))
                        {
                            enemy.InitElement(this.objectTransform.position, Vector3.zero, this.enemyStartState, this.enemyBaseSpeed, StageHandler.enemyPriorityCounter, this.pathNodeList, this.currentStation, false);
                            // A new random delay from 0 to extraRandomGenTTL is drawn here and
                            // applies only to the next wait.
                            if ((this.extraRandomGenTTL > 0)) this.additionalTTL = UnityEngine.Random.Range(0f, this.extraRandomGenTTL);
                            // SEQUENCE_FULL clears the choice, so the fixed check order drains all
                            // zombies, then vampires, then werewolves, then crows.
                            if (this.dynGenMode == DYN_SEQUENCE_FULL) this.currentEnemySeq = NONE;
                            else if (this.dynGenMode == DYN_SEQUENCE_EACH)
                            {
                                // SEQUENCE_EACH moves to the next type after zombie that still has
                                // enemies, wrapping back to zombie. Example: with vampire,
                                // werewolf, crow and zombie counts 1, 0, 2 and 1 left, a vampire
                                // goes next. After it, werewolf is skipped and a crow follows.
                                if ((this.enemyVampireCount > 0)) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if ((this.enemyWerewolfCount > 0)) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if ((this.enemyCrowCount > 0)) this.currentEnemySeq = EnemyHandler.CROW;
                                else if ((this.enemyZombieCount > 0)) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else this.currentEnemySeq = NONE;
                            }
                            else if (this.dynGenMode == DYN_RANDOMIZE_FULL)
                            {
                                // Random.Range with int bounds draws 0 to 3, one value per type
                                // with equal odds. A draw on a type with no enemies left moves
                                // forward to the next type that has some, and 4 means none are
                                // left. Example: drawing 1 with no vampires but 2 werewolves
                                // becomes 2, so a werewolf goes next.
                                availableProbRange = UnityEngine.Random.Range(0, 4);
                                if ((this.enemyZombieCount == 0 && availableProbRange == 0))
                                {
                                    if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyVampireCount == 0 && availableProbRange == 1))
                                {
                                    if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyWerewolfCount == 0 && availableProbRange == 2))
                                {
                                    if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyCrowCount == 0 && availableProbRange == 3))
                                {
                                    if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else availableProbRange = 4;
                                }
                                // Map the index to a type. Index 4 clears the choice, and the
                                // caller's count checks then stop further spawns.
                                if (availableProbRange == 0) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if (availableProbRange == 1) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if (availableProbRange == 2) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if (availableProbRange == 3) this.currentEnemySeq = EnemyHandler.CROW;
                                else if (availableProbRange == 4) this.currentEnemySeq = NONE;
                            }
                            else if (this.dynGenMode == DYN_RANDOMIZE_WEIGHTED)
                            {
                                // Running totals of the remaining counts, taken after this spawn's
                                // decrement, set the width of each type's band.
                                zombieLimit = this.enemyZombieCount;
                                vampireLimit = zombieLimit + this.enemyVampireCount;
                                werewolfLimit = vampireLimit + this.enemyWerewolfCount;
                                crowLimit = werewolfLimit + this.enemyCrowCount;
                                // Random.Range with int bounds excludes the upper bound, so the
                                // draw runs from 0 to the enemy total minus one. Example: with
                                // zombie, vampire, werewolf and crow counts 2, 1, 0 and 3, the
                                // totals are 2, 3, 3 and 6 and the draw falls in 0..5.
                                availableProbRange = UnityEngine.Random.Range(0, crowLimit);
                                // The bands use the running totals as half-open upper limits. With
                                // totals 2, 3, 3 and 6, zombie takes 0..1, vampire takes 2,
                                // werewolf gets no value and crow takes 3..5. Each band falls
                                // through to the next type that still has enemies left, so an
                                // exhausted type is never chosen while another remains.
                                if (availableProbRange >= 0 && availableProbRange < zombieLimit)
                                {
                                    if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= zombieLimit && availableProbRange < vampireLimit)
                                {
                                    if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= vampireLimit && availableProbRange < werewolfLimit)
                                {
                                    if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= werewolfLimit && availableProbRange < crowLimit)
                                {
                                    if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else currentEnemyType = 4;
                                }
                                else currentEnemyType = 4;
                                // Type index 0 to 3 maps to zombie, vampire, werewolf and crow.
                                // Index 4 means no enemies remain and clears the choice.
                                if (currentEnemyType == 0) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if (currentEnemyType == 1) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if (currentEnemyType == 2) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if (currentEnemyType == 3) this.currentEnemySeq = EnemyHandler.CROW;
                                else if (currentEnemyType == 4) this.currentEnemySeq = NONE;
                            }
                            // The priority counter moves on only when an enemy was actually
                            // started.
                            StageHandler.enemyPriorityCounter++;
                            // Stopping at the first free enemy keeps each timer interval to one
                            // release.
                            break;
                        }
                    }
                }
                // Returning while still waiting keeps a later type in the order from spawning in
                // the same frame.
                return;
            }
        }
        // Vampire block. It is reached only when no zombie is due, either because none are left or
        // because currentEnemySeq names another type. It repeats the zombie steps for the vampire
        // list.
        if (this.enemyVampireCount > 0)
        {
            // Vampires gather time only under NONE or when chosen by the previous spawn.
            if ((this.currentEnemySeq == NONE || this.currentEnemySeq == EnemyHandler.VAMPIRE))
            {
                this.waitTimer += dt;
                if (this.waitTimer >= this.basicGenTTL + this.additionalTTL)
                {
                    this.waitTimer = 0f;
                    this.enemyVampireCount = this.enemyVampireCount - 1;
                    foreach (EnemyHandler enemy in this.enemyVampireList)
                    {
                        if ((enemy != null && enemy.isFree))
                        {
                            enemy.InitElement(this.objectTransform.position, Vector3.zero, this.enemyStartState, this.enemyBaseSpeed, StageHandler.enemyPriorityCounter, this.pathNodeList, this.currentStation, false);
                            if ((this.extraRandomGenTTL > 0)) this.additionalTTL = UnityEngine.Random.Range(0f, this.extraRandomGenTTL);
                            if (this.dynGenMode == DYN_SEQUENCE_FULL) this.currentEnemySeq = NONE;
                            else if (this.dynGenMode == DYN_SEQUENCE_EACH)
                            {
                                // After a vampire, the rotation tries werewolf, crow and zombie,
                                // then vampire again.
                                if ((this.enemyWerewolfCount > 0)) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if ((this.enemyCrowCount > 0)) this.currentEnemySeq = EnemyHandler.CROW;
                                else if ((this.enemyZombieCount > 0)) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if ((this.enemyVampireCount > 0)) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else this.currentEnemySeq = NONE;
                            }
                            else if (this.dynGenMode == DYN_RANDOMIZE_FULL)
                            {
                                availableProbRange = UnityEngine.Random.Range(0, 4);
                                if ((this.enemyZombieCount == 0 && availableProbRange == 0))
                                {
                                    if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyVampireCount == 0 && availableProbRange == 1))
                                {
                                    if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyWerewolfCount == 0 && availableProbRange == 2))
                                {
                                    if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyCrowCount == 0 && availableProbRange == 3))
                                {
                                    if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else availableProbRange = 4;
                                }
                                if (availableProbRange == 0) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if (availableProbRange == 1) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if (availableProbRange == 2) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if (availableProbRange == 3) this.currentEnemySeq = EnemyHandler.CROW;
                                else if (availableProbRange == 4) this.currentEnemySeq = NONE;
                            }
                            else if (this.dynGenMode == DYN_RANDOMIZE_WEIGHTED)
                            {
                                zombieLimit = this.enemyZombieCount;
                                vampireLimit = zombieLimit + this.enemyVampireCount;
                                werewolfLimit = vampireLimit + this.enemyWerewolfCount;
                                crowLimit = werewolfLimit + this.enemyCrowCount;
                                availableProbRange = UnityEngine.Random.Range(1, ((zombieLimit + vampireLimit) + werewolfLimit) + crowLimit);
                                if (availableProbRange >= 1 && availableProbRange < zombieLimit)
                                {
                                    if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= zombieLimit && availableProbRange < vampireLimit)
                                {
                                    if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= vampireLimit && availableProbRange < werewolfLimit)
                                {
                                    if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= werewolfLimit && availableProbRange < crowLimit)
                                {
                                    if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else currentEnemyType = 4;
                                }
                                else currentEnemyType = 4;
                                if (currentEnemyType == 0) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if (currentEnemyType == 1) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if (currentEnemyType == 2) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if (currentEnemyType == 3) this.currentEnemySeq = EnemyHandler.CROW;
                                else if (currentEnemyType == 4) this.currentEnemySeq = NONE;
                            }
                            StageHandler.enemyPriorityCounter++;
                            break;
                        }
                    }
                }
                // Returning here stops werewolves and crows from sharing this frame.
                return;
            }
        }
        // Werewolf block. It follows the same steps and is reached when neither zombies nor
        // vampires are due.
        if (this.enemyWerewolfCount > 0)
        {
            if ((this.currentEnemySeq == NONE || this.currentEnemySeq == EnemyHandler.WEREWOLF))
            {
                this.waitTimer += dt;
                if (this.waitTimer >= this.basicGenTTL + this.additionalTTL)
                {
                    this.waitTimer = 0f;
                    this.enemyWerewolfCount = this.enemyWerewolfCount - 1;
                    foreach (EnemyHandler enemy in this.enemyWerewolfList)
                    {
                        if ((enemy != null && enemy.isFree))
                        {
                            enemy.InitElement(this.objectTransform.position, Vector3.zero, this.enemyStartState, this.enemyBaseSpeed, StageHandler.enemyPriorityCounter, this.pathNodeList, this.currentStation, false);
                            if ((this.extraRandomGenTTL > 0)) this.additionalTTL = UnityEngine.Random.Range(0f, this.extraRandomGenTTL);
                            if (this.dynGenMode == DYN_SEQUENCE_FULL) this.currentEnemySeq = NONE;
                            else if (this.dynGenMode == DYN_SEQUENCE_EACH)
                            {
                                // After a werewolf, the rotation tries crow, zombie and vampire,
                                // then werewolf again.
                                if ((this.enemyCrowCount > 0)) this.currentEnemySeq = EnemyHandler.CROW;
                                else if ((this.enemyZombieCount > 0)) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if ((this.enemyVampireCount > 0)) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if ((this.enemyWerewolfCount > 0)) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else this.currentEnemySeq = NONE;
                            }
                            else if (this.dynGenMode == DYN_RANDOMIZE_FULL)
                            {
                                availableProbRange = UnityEngine.Random.Range(0, 4);
                                if ((this.enemyZombieCount == 0 && availableProbRange == 0))
                                {
                                    if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyVampireCount == 0 && availableProbRange == 1))
                                {
                                    if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyWerewolfCount == 0 && availableProbRange == 2))
                                {
                                    if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyCrowCount == 0 && availableProbRange == 3))
                                {
                                    if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else availableProbRange = 4;
                                }
                                if (availableProbRange == 0) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if (availableProbRange == 1) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if (availableProbRange == 2) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if (availableProbRange == 3) this.currentEnemySeq = EnemyHandler.CROW;
                                else if (availableProbRange == 4) this.currentEnemySeq = NONE;
                            }
                            else if (this.dynGenMode == DYN_RANDOMIZE_WEIGHTED)
                            {
                                zombieLimit = this.enemyZombieCount;
                                vampireLimit = zombieLimit + this.enemyVampireCount;
                                werewolfLimit = vampireLimit + this.enemyWerewolfCount;
                                crowLimit = werewolfLimit + this.enemyCrowCount;
                                availableProbRange = UnityEngine.Random.Range(1, ((zombieLimit + vampireLimit) + werewolfLimit) + crowLimit);
                                if (availableProbRange >= 1 && availableProbRange < zombieLimit)
                                {
                                    if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= zombieLimit && availableProbRange < vampireLimit)
                                {
                                    if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= vampireLimit && availableProbRange < werewolfLimit)
                                {
                                    if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= werewolfLimit && availableProbRange < crowLimit)
                                {
                                    if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else currentEnemyType = 4;
                                }
                                else currentEnemyType = 4;
                                if (currentEnemyType == 0) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if (currentEnemyType == 1) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if (currentEnemyType == 2) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if (currentEnemyType == 3) this.currentEnemySeq = EnemyHandler.CROW;
                                else if (currentEnemyType == 4) this.currentEnemySeq = NONE;
                            }
                            StageHandler.enemyPriorityCounter++;
                            break;
                        }
                    }
                }
                // Returning here stops crows from sharing this frame.
                return;
            }
        }
        // Crow block, checked last. Under SEQUENCE_FULL, crows come out only after all other
        // counts are zero.
        if (this.enemyCrowCount > 0)
        {
            if ((this.currentEnemySeq == NONE || this.currentEnemySeq == EnemyHandler.CROW))
            {
                this.waitTimer += dt;
                if (this.waitTimer >= this.basicGenTTL + this.additionalTTL)
                {
                    this.waitTimer = 0f;
                    this.enemyCrowCount = this.enemyCrowCount - 1;
                    foreach (EnemyHandler enemy in this.enemyCrowList)
                    {
                        if ((enemy != null && enemy.isFree))
                        {
                            enemy.InitElement(this.objectTransform.position, Vector3.zero, this.enemyStartState, this.enemyBaseSpeed, StageHandler.enemyPriorityCounter, this.pathNodeList, this.currentStation, false);
                            if ((this.extraRandomGenTTL > 0)) this.additionalTTL = UnityEngine.Random.Range(0f, this.extraRandomGenTTL);
                            if (this.dynGenMode == DYN_SEQUENCE_FULL) this.currentEnemySeq = NONE;
                            else if (this.dynGenMode == DYN_SEQUENCE_EACH)
                            {
                                // After a crow, the rotation wraps to zombie first, then vampire,
                                // werewolf and crow.
                                if ((this.enemyZombieCount > 0)) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if ((this.enemyVampireCount > 0)) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if ((this.enemyWerewolfCount > 0)) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if ((this.enemyCrowCount > 0)) this.currentEnemySeq = EnemyHandler.CROW;
                                else this.currentEnemySeq = NONE;
                            }
                            else if (this.dynGenMode == DYN_RANDOMIZE_FULL)
                            {
                                availableProbRange = UnityEngine.Random.Range(0, 4);
                                if ((this.enemyZombieCount == 0 && availableProbRange == 0))
                                {
                                    if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyVampireCount == 0 && availableProbRange == 1))
                                {
                                    if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyWerewolfCount == 0 && availableProbRange == 2))
                                {
                                    if ((this.enemyCrowCount > 0)) availableProbRange = 3;
                                    else if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else availableProbRange = 4;
                                }
                                else if ((this.enemyCrowCount == 0 && availableProbRange == 3))
                                {
                                    if ((this.enemyZombieCount > 0)) availableProbRange = 0;
                                    else if ((this.enemyVampireCount > 0)) availableProbRange = 1;
                                    else if ((this.enemyWerewolfCount > 0)) availableProbRange = 2;
                                    else availableProbRange = 4;
                                }
                                if (availableProbRange == 0) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if (availableProbRange == 1) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if (availableProbRange == 2) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if (availableProbRange == 3) this.currentEnemySeq = EnemyHandler.CROW;
                                else if (availableProbRange == 4) this.currentEnemySeq = NONE;
                            }
                            else if (this.dynGenMode == DYN_RANDOMIZE_WEIGHTED)
                            {
                                zombieLimit = this.enemyZombieCount;
                                vampireLimit = zombieLimit + this.enemyVampireCount;
                                werewolfLimit = vampireLimit + this.enemyWerewolfCount;
                                crowLimit = werewolfLimit + this.enemyCrowCount;
                                availableProbRange = UnityEngine.Random.Range(1, ((zombieLimit + vampireLimit) + werewolfLimit) + crowLimit);
                                if (availableProbRange >= 1 && availableProbRange < zombieLimit)
                                {
                                    if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= zombieLimit && availableProbRange < vampireLimit)
                                {
                                    if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= vampireLimit && availableProbRange < werewolfLimit)
                                {
                                    if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else currentEnemyType = 4;
                                }
                                else if (availableProbRange >= werewolfLimit && availableProbRange < crowLimit)
                                {
                                    if ((this.enemyCrowCount > 0)) currentEnemyType = 3;
                                    else if ((this.enemyZombieCount > 0)) currentEnemyType = 0;
                                    else if ((this.enemyVampireCount > 0)) currentEnemyType = 1;
                                    else if ((this.enemyWerewolfCount > 0)) currentEnemyType = 2;
                                    else currentEnemyType = 4;
                                }
                                else currentEnemyType = 4;
                                if (currentEnemyType == 0) this.currentEnemySeq = EnemyHandler.ZOMBIE;
                                else if (currentEnemyType == 1) this.currentEnemySeq = EnemyHandler.VAMPIRE;
                                else if (currentEnemyType == 2) this.currentEnemySeq = EnemyHandler.WEREWOLF;
                                else if (currentEnemyType == 3) this.currentEnemySeq = EnemyHandler.CROW;
                                else if (currentEnemyType == 4) this.currentEnemySeq = NONE;
                            }
                            StageHandler.enemyPriorityCounter++;
                            break;
                        }
                    }
                }
                // When no block matches, the call does nothing, and the timer stays where it was.
                return;
            }
        }
    }

    /// <summary>
    /// Bubble sort of enemyProxyList by straight-line distance to pathNodeList[0], nearest first.
    /// It repeats passes until one pass makes no swap. Example: distances 5, 2 and 8 become 2, 5
    /// and 8 after one swap, and a second pass confirms the order. Equal distances are never
    /// swapped, so those proxies keep their child order.
    /// </summary>
    private void SortProxyByDistance()
    {
        bool swapped = true;
        while (swapped)
        {
            swapped = false;

            // With fewer than two proxies, the loop body never runs and pathNodeList is not read.
            for (int i = 0; i < this.enemyProxyList.Length - 1; i++)
            {
                Transform current = this.enemyProxyList[i];
                Transform next = this.enemyProxyList[i + 1];
                float currentDistance = Vector3.Distance(current.position, this.pathNodeList[0].position);
                float nextDistance = Vector3.Distance(next.position, this.pathNodeList[0].position);
                // The strict comparison is what keeps equal distances in place and lets the passes
                // stop.
                if (currentDistance > nextDistance)
                {
                    this.enemyProxyList[i] = next;
                    this.enemyProxyList[i + 1] = current;
                    swapped = true;
                }
            }
        }
    }

    public virtual void Main()
    {
    }

}
