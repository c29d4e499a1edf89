/// <summary>
/// Runs one play session of a stage as a per-frame state machine driven by the static stageState.
/// Init puts the camera node in its in-game pose and sets INITIALIZING, and the first Update then
/// starts the helper scripts, spawns the player and sight, and builds the stage chosen by
/// currentStage. WAITING holds until the start text reports DONE, and UPDATING walks the player
/// through the stage's stations in ascending stationID order. Clear sets CLEARING, so the next
/// Update disables the component, while ClearFinal destroys every child and restores the menu
/// camera and render settings. SaveData turns the finished run into coins, stars, unlocks and
/// leaderboard posts.
/// </summary>
[System.Serializable]
public class StageHandler : UnityEngine.MonoBehaviour {
    [System.NonSerialized]
    public static System.Int32 IGNORE_RAYCAST = 2;
    [System.NonSerialized]
    public static System.Int32 PLAYER = 8;
    [System.NonSerialized]
    public static System.Int32 STATION = 9;
    [System.NonSerialized]
    public static System.Int32 ENEMY_GEN = 10;
    [System.NonSerialized]
    public static System.Int32 OBSTACLE = 11;
    [System.NonSerialized]
    public static System.Int32 PATH = 12;
    [System.NonSerialized]
    public static System.Int32 ENEMY = 13;
    [System.NonSerialized]
    public static System.Int32 RAGDOLL = 14;
    [System.NonSerialized]
    public static System.Int32 PLANE = 15;
    [System.NonSerialized]
    public static System.Int32 MAIDEN_RANGE = 16;
    [System.NonSerialized]
    public static System.Int32 MAIDEN_TARGET = 17;
    [System.NonSerialized]
    public static System.Int32 ELEMENTS_ACTIVATOR = 18;
    [System.NonSerialized]
    public static System.Int32 KIT = 19;
    [System.NonSerialized]
    public static System.Int32 EXPLOSION = 20;
    [System.NonSerialized]
    public static System.Int32 ENEMY_SHOOT = 21;
    [System.NonSerialized]
    public static System.String NEED_DESTROY = "need_destroy";
    [System.NonSerialized]
    public static System.String LIGHT_OBJECT = "light_object";
    [System.NonSerialized]
    public static System.String ENEMY_FULL = "en_full";
    [System.NonSerialized]
    public static System.String ENEMY_HEAD = "en_head";
    [System.NonSerialized]
    public static System.String ENEMY_BODY = "en_body";
    [System.NonSerialized]
    public static System.String ENEMY_ARM_RIGHT = "en_arm_rx";
    [System.NonSerialized]
    public static System.String ENEMY_ARM_LEFT = "en_arm_lx";
    [System.NonSerialized]
    public static System.String JUMPABLE = "jumpable";
    [System.NonSerialized]
    public static System.String PROXY = "Proxy";
    [System.NonSerialized]
    public static System.String ZOMBIE = "Zombie";
    [System.NonSerialized]
    public static System.String VAMPIRE = "Vampire";
    [System.NonSerialized]
    public static System.String WEREWOLF = "Werewolf";
    [System.NonSerialized]
    public static System.String CROW = "Crow";
    [System.NonSerialized]
    public static System.String MAIDEN = "Maiden";
    /// <summary>
    /// Values for stageState (NONE, then INITIALIZING, WAITING, UPDATING, CLEARING); INITIALIZING
    /// has no initializer, so it is 0.
    /// </summary>
    [System.NonSerialized]
    public static System.Int32 NONE = -1;
    [System.NonSerialized]
    public static System.Int32 INITIALIZING;
    [System.NonSerialized]
    public static System.Int32 WAITING = 1;
    [System.NonSerialized]
    public static System.Int32 UPDATING = 2;
    [System.NonSerialized]
    public static System.Int32 CLEARING = 3;
    [System.NonSerialized]
    public static UnityEngine.Vector3 CAM_MENU_POS = new UnityEngine.Vector3(0f, 0f, 5f);
    [System.NonSerialized]
    public static UnityEngine.Vector3 CAM_MENU_ROT = new UnityEngine.Vector3(0f, -180f, 0f);
    [System.NonSerialized]
    public static UnityEngine.Vector3 CAM_INGAME_POS = new UnityEngine.Vector3(0f, 4f, 0f);
    [System.NonSerialized]
    public static UnityEngine.Vector3 CAM_INGAME_ROT = new UnityEngine.Vector3(20f, 180f, 0f);
    [System.NonSerialized]
    public static System.Single STAGE_Z_POS;
    /// <summary>
    /// Values compared against EnvHandler.envType in SetupEnvRenderSettings; the ENV_ values below
    /// are compared against envTime, and ENV_DAY, like BEGINNER_MODE, is 0 by default.
    /// </summary>
    [System.NonSerialized]
    public static System.Int32 STAGE_EXTERIOR = 1;
    [System.NonSerialized]
    public static System.Int32 STAGE_CASTLE_MAIN = 2;
    [System.NonSerialized]
    public static System.Int32 STAGE_CASTLE_DUNGEON = 3;
    [System.NonSerialized]
    public static System.Int32 ENV_DAY;
    [System.NonSerialized]
    public static System.Int32 ENV_SUNSET = 1;
    [System.NonSerialized]
    public static System.Int32 ENV_NIGHT = 2;
    [System.NonSerialized]
    public static System.Int32 BEGINNER_MODE;
    [System.NonSerialized]
    public static System.Int32 ADVANCED_MODE = 1;
    /// <summary>
    /// Every StationHandler found under the current stage instance, sorted ascending by stationID;
    /// currentStationID indexes into it and ClearFinal sets it to null.
    /// </summary>
    private StationHandler[] stageStationList;
    private System.Int32 currentStationID;
    public Simple2TextHandler startGameTextScript;
    public LevelsConfigurator levelConfigScript;
    public EnemyPoolManager enemyPoolScript;
    public ScoreHandler scoreScript;
    private EnvHandler envScript;
    private UnityEngine.Transform playerTransform;
    private PlayerHandler playerScript;
    private UnityEngine.Transform sightTransform;
    private UnityEngine.Transform cameraTransform;
    private UnityEngine.Transform colliderPlaneTransform;
    private UnityEngine.Transform stageTransform;
    private UnityEngine.Transform objectTransform;
    /// <summary>
    /// Prefab the current stage was instantiated from, either one of stage12Prefab–stage16Prefab or
    /// the result of Resources.Load.
    /// </summary>
    private UnityEngine.Transform currentStagePrefab;
    /// <summary>
    /// Far lightmap loaded with the stage; SetupEnvRenderSettings installs it only when it is not
    /// null.
    /// </summary>
    private UnityEngine.Texture2D lightmapCurrentStage;
    /// <summary>
    /// Optional references for stages 12–16; when set, CreateStage uses them instead of loading
    /// from Resources, and UnloadUnusedGameAssets may null them.
    /// </summary>
    public UnityEngine.Transform stage12Prefab;
    public UnityEngine.Transform stage13Prefab;
    public UnityEngine.Transform stage14Prefab;
    public UnityEngine.Transform stage15Prefab;
    public UnityEngine.Transform stage16Prefab;
    public UnityEngine.GameObject dayLight;
    public UnityEngine.GameObject sunsetLight;
    public UnityEngine.GameObject nightLight;
    public UnityEngine.Transform skyDayTransform;
    public UnityEngine.Transform skySunsetTransform;
    public UnityEngine.Transform skyNightTransform;
    public UnityEngine.Transform playerPrefab;
    public UnityEngine.Transform sightPrefab;
    [System.NonSerialized]
    public static System.Int32 stageState = NONE;
    [System.NonSerialized]
    public static System.Int32 stageMode = NONE;
    /// <summary>
    /// Stage number 1–20 that the INITIALIZING step builds and SaveData scores; it must be set
    /// before Init, and Clear(true) resets it to NONE.
    /// </summary>
    [System.NonSerialized]
    public static System.Int32 currentStage = NONE;
    [System.NonSerialized]
    public static UnityEngine.Vector3 lastPlayerPos = UnityEngine.Vector3.zero;
    [System.NonSerialized]
    public static System.Int32 MSG_NONE = -1;
    [System.NonSerialized]
    public static System.Int32 needMessageType = MSG_NONE;
    /// <summary>
    /// Star total SaveData requires before it unlocks a stage; at the default -1 any total,
    /// including 0, passes the test.
    /// </summary>
    [System.NonSerialized]
    public static System.Int32 starsNeededForNextStage = -1;
    [System.NonSerialized]
    public static System.Boolean debugModeOn;
    [System.NonSerialized]
    public static System.Boolean playerRecreated;
    [System.NonSerialized]
    public static System.Int32 enemyPriorityCounter;
    /// <summary>
    /// Marks that no station is selected yet; CreateStage sets it to 0 once the station list
    /// exists.
    /// </summary>
    public StageHandler() {
        currentStationID = NONE;
    }
    /// <summary>
    /// Caches the parent of the main camera as cameraTransform, so later code positions and rotates
    /// that node and the camera follows; this needs a main camera that has a parent.
    /// </summary>
    public void Awake() {
        objectTransform = transform;
        cameraTransform = UnityEngine.Camera.main.transform.parent;
        AdjustUIToCurrentScreen();
    }
    public void AdjustUIToCurrentScreen() {
        var screenAR = LoopHandler.yHeight / LoopHandler.xWidth;
        // scale according to the standard AR = 1.5
        var scaleFactorY = screenAR / 1.5f;
        // correct factor
        var scaleFactorCorrection = 1f;
        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2) scaleFactorCorrection = 1f;
        else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3) scaleFactorCorrection = 0.98f;
        else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10) scaleFactorCorrection = 1f;
        else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3) scaleFactorCorrection = 1f;
        else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B) scaleFactorCorrection = 1f;
        else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9) scaleFactorCorrection = 1f;
        else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_9_5) scaleFactorCorrection = 1f;
        scaleFactorY *= scaleFactorCorrection;
    }
    public void LoadInGameAssets() {
    }
    public void UnloadInGameAssets() {
    }
    /// <summary>
    /// Counts stages whose unlock state is 0 or more. When that count is below 9, or the platform
    /// is iOS, it drops the stage 12–16 references and asks Unity to unload unreferenced assets and
    /// the runtime to collect garbage. For example, with 5 stages unlocked the references go, and
    /// CreateStage then falls back to Resources.Load for those stages.
    /// </summary>
    public void UnloadUnusedGameAssets() {
        var count = 0;
        for (var i = 0; i < LoopHandler.stagesUnlockedState.Length; i++) if (LoopHandler.stagesUnlockedState[i] >=  0) count += 1;
        if (count < 9 || LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS) {
            stage12Prefab =  null;
            stage13Prefab =  null;
            stage14Prefab =  null;
            stage15Prefab =  null;
            stage16Prefab =  null;
            UnityEngine.Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
    public void WarmUp() {
    }
    /// <summary>
    /// Spawns the player and the sight at their prefabs' own positions and rotations under this
    /// object, so the child sweep in ClearFinal also removes them; playerScript must exist before
    /// Update calls SetNextStation.
    /// </summary>
    public void CreatePlayer() {
        playerTransform = ((UnityEngine.Transform)(UnityEngine.MonoBehaviour.Instantiate(playerPrefab, playerPrefab.position, playerPrefab.rotation)));
        playerTransform.parent = objectTransform;
        playerScript = (PlayerHandler)playerTransform.GetComponent(typeof(PlayerHandler));
        sightTransform = ((UnityEngine.Transform)(UnityEngine.MonoBehaviour.Instantiate(sightPrefab, sightPrefab.position, sightPrefab.rotation)));
        sightTransform.parent = objectTransform;
    }
    /// <summary>
    /// Passes straight to the player script, so CreatePlayer must already have run.
    /// </summary>
    public void ResumeStage() {
        playerScript.RegeneratePlayer();
    }
    /// <summary>
    /// Chooses the prefab and far lightmap by stageID, instantiates the stage under this object,
    /// then prepares its environment and stations. Only IDs 1–20 set a prefab; any other value
    /// leaves currentStagePrefabLocal null, and the .transform access then throws. Stages 12–16
    /// prefer the serialized reference when it is still set.
    /// </summary>
    public void CreateStage(System.Int32 stageID) {
        UnityEngine.GameObject currentStagePrefabLocal =  null;
        if (stageID ==  1) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-01")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg01")));
        }
        else if (stageID ==  2) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-02")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg02")));
        }
        else if (stageID ==  3) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-03")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg03")));
        }
        else if (stageID ==  4) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-04")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg04")));
        }
        else if (stageID ==  5) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-05")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg05")));
        }
        else if (stageID ==  6) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-06")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg06")));
        }
        else if (stageID ==  7) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-07")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg07")));
        }
        else if (stageID ==  8) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-08")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg08")));
        }
        else if (stageID ==  9) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-09")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg09")));
        }
        else if (stageID ==  10) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-10")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg10")));
        }
        else if (stageID ==  11) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-11")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg11")));
        }
        else if (stageID ==  12) {
            if ((stage12Prefab != null)) currentStagePrefabLocal = stage12Prefab.gameObject;
            else currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-12-Castle")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg12")));
        }
        else if (stageID ==  13) {
            if ((stage13Prefab != null)) currentStagePrefabLocal = stage13Prefab.gameObject;
            else currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-13-Castle")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg13")));
        }
        else if (stageID ==  14) {
            if ((stage14Prefab != null)) currentStagePrefabLocal = stage14Prefab.gameObject;
            else currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-14-Castle")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg14")));
        }
        else if (stageID ==  15) {
            if ((stage15Prefab != null)) currentStagePrefabLocal = stage15Prefab.gameObject;
            else currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-15-Castle")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg15")));
        }
        else if (stageID ==  16) {
            if ((stage16Prefab != null)) currentStagePrefabLocal = stage16Prefab.gameObject;
            else currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-16-Castle")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg16")));
        }
        else if (stageID ==  17) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-17-Dungeon")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg17")));
        }
        else if (stageID ==  18) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-18-Dungeon")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg18")));
        }
        else if (stageID ==  19) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-19-Dungeon")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg19")));
        }
        else if (stageID ==  20) {
            currentStagePrefabLocal = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Stages/Stage-20-Dungeon")));
            lightmapCurrentStage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Stages/Light-Mapping/LightmapFar-0-Stg20")));
        }
        // From here on, stageID no longer matters: the same setup runs for every stage.
        currentStagePrefab = currentStagePrefabLocal.transform;
        stageTransform = ((UnityEngine.Transform)(UnityEngine.MonoBehaviour.Instantiate(currentStagePrefab, currentStagePrefab.position, currentStagePrefab.rotation)));
        stageTransform.parent = objectTransform;
        // The stage root must carry an EnvHandler; its envType and envTime choose the lighting,
        // and Update also reads envType for footstep sounds.
        envScript = (EnvHandler)stageTransform.GetComponent(typeof(EnvHandler));
        envScript.Init();
        // Passing true includes inactive stations, and each one is switched active before use.
        var componentArray = stageTransform.GetComponentsInChildren(typeof(StationHandler), true);
        stageStationList = new StationHandler[componentArray.Length];
        for (var i = 0; i < stageStationList.Length; i++) {
            stageStationList[i] = componentArray[i] as StationHandler;
            stageStationList[i].gameObject.SetActive(true);
        }
        // Update moves this child every frame, so each stage prefab needs a direct child named
        // ColliderPlane.
        colliderPlaneTransform = stageTransform.Find("ColliderPlane");
        currentStationID = 0;
        // Sorting must run before Update reads stageStationList[0], because
        // GetComponentsInChildren order follows the hierarchy, not stationID.
        SortStationsByIDs();
        // Fog is switched here from the stage's setting, and SetupEnvRenderSettings then fills in
        // its color and distances.
        UnityEngine.RenderSettings.fog = envScript.useFog;
        SetupEnvRenderSettings();
    }
    /// <summary>
    /// Puts the camera node in the in-game pose and enables the effect objects, then enables this
    /// component and sets INITIALIZING. The heavier setup waits for the next Update, so
    /// currentStage has to be valid by then.
    /// </summary>
    public void Init() {
        cameraTransform.position = CAM_INGAME_POS;
        cameraTransform.eulerAngles = CAM_INGAME_ROT;
        UnityEngine.Camera.main.transform.localEulerAngles = UnityEngine.Vector3.zero;
        var stageFxTransform = UnityEngine.GameObject.Find("Game/CameraNode/Camera/Stage_Fx").transform;
        var gameFxTransform = UnityEngine.GameObject.Find("Game/Stage_Fx").transform;
        var componentsInChildren01 = stageFxTransform.GetComponentsInChildren(typeof(UnityEngine.Transform), true);
        var componentsInChildren02 = gameFxTransform.GetComponentsInChildren(typeof(UnityEngine.Transform), true);
        // Activates every descendant of the camera's Stage_Fx except Stage_Fx itself, whose own
        // active state is left unchanged.
        for (var irs = 0; irs < componentsInChildren01.Length; irs++) if ((componentsInChildren01[irs] as UnityEngine.Transform) != stageFxTransform) (componentsInChildren01[irs] as UnityEngine.Transform).gameObject.SetActive(true);
        // Under Game/Stage_Fx only objects named FxHellBlast are activated; all other children
        // keep their state.
        for (var irs = 0; irs < componentsInChildren02.Length; irs++) if ((componentsInChildren02[irs] as UnityEngine.Transform).gameObject.name ==  "FxHellBlast") (componentsInChildren02[irs] as UnityEngine.Transform).gameObject.SetActive(true);
        LoadInGameAssets();
        WarmUp();
        enabled = true;
        stageState = INITIALIZING;
    }
    /// <summary>
    /// While the game is paused this returns at once, so no phase advances.
    /// </summary>
    public void Update() {
        if (LoopHandler.gameInPause) return;
        var deltaTime = UnityEngine.Time.deltaTime;
        if ((deltaTime > 0.0625f)) deltaTime = 0.0625f;
        // The order below matters: the pools and scores are set up first, then CreatePlayer, then
        // CreateStage, because SetNextStation and SetFootstepSFX need both the player script and
        // the sorted stations. The three sky objects are centered on the camera in x and z and
        // keep their own height.
        if (stageState ==  INITIALIZING) {
            startGameTextScript.Init(Simple2TextHandler.TYPE_NOTIFY_01);
            levelConfigScript.Init();
            enemyPoolScript.Init();
            scoreScript.Init();
            CreatePlayer();
            CreateStage(currentStage);
            playerScript.SetNextStation(stageStationList[currentStationID], true);
            playerScript.SetFootstepSFX(envScript.envType);
            skyDayTransform.position = new UnityEngine.Vector3(cameraTransform.position.x, skyDayTransform.position.y, cameraTransform.position.z);
            skySunsetTransform.position = new UnityEngine.Vector3(cameraTransform.position.x, skySunsetTransform.position.y, cameraTransform.position.z);
            skyNightTransform.position = new UnityEngine.Vector3(cameraTransform.position.x, skyNightTransform.position.y, cameraTransform.position.z);
            stageState = WAITING;
        }
        else if (stageState ==  WAITING) {
            // Stays in WAITING, doing nothing, until the start text finishes; the player is
            // released only then.
            if ((startGameTextScript.state ==  Simple2TextHandler.DONE)) {
                startGameTextScript.Clear();
                playerScript.GoNow();
                stageState = UPDATING;
            }
        }
        else if (stageState ==  UPDATING) {
            // When how-to hints are enabled, each entry in the first HOW_TO_COUNT - 9 slots that
            // is still NOT_SHOWN_YET requests a how-to pause, is marked SHOWED_ONCE and is stored
            // under a key built as "howTo" + k + "-show", for example "howTo2-show" for k = 2.
            for (var k = 0; k < LoopHandler.HOW_TO_COUNT - 9; k++) if ((LoopHandler.enableHowToPlay ==  1 && LoopHandler.howToTextsNeededList[k] == HowToPrefab.NOT_SHOWN_YET)) {
                LoopHandler.needHowToPlayPause = true;
                LoopHandler.howToTextsNeededList[k] = HowToPrefab.SHOWED_ONCE;
                UnityEngine.PlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("howTo", (object)k), "-show"), (System.Int32)(LoopHandler.howToTextsNeededList[(System.Int32)(k)]));
            }
            // A station that reaches END is cleared and the next one is handed to the player. If
            // the new station has awakeNextStation set, the station after it gets its enemy
            // generators, maidens and kits awakened ahead of time, each only if not already
            // awakened. With three stations, the ends of 0 and 1 advance the index, and the end of
            // station 2 raises the game-over and next-stage flags instead.
            if (stageStationList[currentStationID].stationState ==  StationHandler.END) {
                if ((currentStationID < stageStationList.Length - 1)) {
                    stageStationList[currentStationID].Clear();
                    currentStationID += 1;
                    playerScript.SetNextStation(stageStationList[currentStationID], false);
                    if (currentStationID < stageStationList.Length - 1 && stageStationList[currentStationID].awakeNextStation) {
                        if (stageStationList[currentStationID + 1].genAwakened == false) stageStationList[currentStationID + 1].AwakeStaticEnemyGen();
                        if (stageStationList[currentStationID + 1].maidenAwakened == false) stageStationList[currentStationID + 1].AwakeMaidens();
                        if (stageStationList[currentStationID + 1].kitAwakened == false) stageStationList[currentStationID + 1].AwakeKits();
                    }
                    // In debug mode this draws a red line between the previous and the new station
                    // for 5 seconds.
                    if (debugModeOn) UnityEngine.Debug.DrawLine(stageStationList[currentStationID - 1].transform.position, stageStationList[currentStationID].transform.position, UnityEngine.Color.red, 5);
                }
                else {
                    LoopHandler.needGameOverState = true;
                    LoopHandler.needNextStage = true;
                }
            }
            // Keeps the collider plane 1.6 below the camera node and leaves its x and z as they
            // are; at the in-game camera height of 4 the plane sits at y = 2.4.
            var yColPos = cameraTransform.position.y - 1.6f;
            var tempVec3 = colliderPlaneTransform.position;
            tempVec3.y = yColPos;
            colliderPlaneTransform.position =  tempVec3;
            // Because of the else-if chain, only the first active sky follows the camera in x and
            // z; SetupEnvRenderSettings activates at most one of them.
            if (skyDayTransform.gameObject.activeSelf) skyDayTransform.position = new UnityEngine.Vector3(cameraTransform.position.x, skyDayTransform.position.y, cameraTransform.position.z);
            else if (skySunsetTransform.gameObject.activeSelf) skySunsetTransform.position = new UnityEngine.Vector3(cameraTransform.position.x, skySunsetTransform.position.y, cameraTransform.position.z);
            else if (skyNightTransform.gameObject.activeSelf) skyNightTransform.position = new UnityEngine.Vector3(cameraTransform.position.x, skyNightTransform.position.y, cameraTransform.position.z);
        }
        else if (stageState ==  CLEARING) {
            // Turning the component off stops Update until Init enables it again.
            enabled = false;
            stageState = NONE;
        }
    }
    /// <summary>
    /// Starts teardown by setting CLEARING and resetting the session statics. With total false,
    /// stageMode and currentStage are kept for the next Init; with total true they return to NONE.
    /// </summary>
    public void Clear(System.Boolean total) {
        stageState = CLEARING;
        if (total) {
            stageMode = NONE;
            currentStage = NONE;
        }
        playerRecreated = false;
        lastPlayerPos = UnityEngine.Vector3.zero;
        needMessageType = MSG_NONE;
        enemyPriorityCounter = 0;
        starsNeededForNextStage = -1;
        levelConfigScript.Reset();
    }
    /// <summary>
    /// Releases the helper scripts, destroys the player, the sight and every other descendant, and
    /// then returns the camera and render settings to their menu state. GetComponentsInChildren
    /// includes this object's own transform, so the loop skips it; otherwise the handler would
    /// destroy itself. Unity's Destroy takes effect at the end of the frame, so destroying a child
    /// whose parent is also queued is harmless.
    /// </summary>
    public void ClearFinal() {
        levelConfigScript.Clear();
        enemyPoolScript.Clear();
        scoreScript.Clear(false);
        stageStationList =  null;
        if ((playerTransform != null)) UnityEngine.Object.Destroy(playerTransform.gameObject);
        if ((sightTransform != null)) UnityEngine.Object.Destroy(sightTransform.gameObject);
        var componentArray = GetComponentsInChildren(typeof(UnityEngine.Transform), true);
        UnityEngine.Transform childTransform =  null;
        System.Collections.IEnumerator childEnumerator = (System.Collections.IEnumerator) componentArray.GetEnumerator();
        while (childEnumerator.MoveNext()) {
            UnityEngine.Transform childTransformLocal = (UnityEngine.Transform) childEnumerator.Current;
            childTransform = childTransformLocal;
            if ((childTransform != objectTransform)) UnityEngine.Object.Destroy(childTransform.gameObject);
        }
        cameraTransform.position = CAM_MENU_POS;
        cameraTransform.eulerAngles = CAM_MENU_ROT;
        UnityEngine.Camera.main.transform.localEulerAngles = UnityEngine.Vector3.zero;
        // Turns off fog, sets a white ambient light and a black background, and hides and
        // recenters all skies and lights, undoing whatever SetupEnvRenderSettings set for the
        // stage.
        UnityEngine.RenderSettings.fog = false;
        UnityEngine.RenderSettings.ambientLight = UnityEngine.Color.white;
        UnityEngine.Camera.main.backgroundColor = UnityEngine.Color.black;
        dayLight.SetActive(false);
        sunsetLight.SetActive(false);
        nightLight.SetActive(false);
        skyDayTransform.position = UnityEngine.Vector3.zero;
        skySunsetTransform.position = UnityEngine.Vector3.zero;
        skyNightTransform.position = UnityEngine.Vector3.zero;
        skyDayTransform.gameObject.SetActive(false);
        skySunsetTransform.gameObject.SetActive(false);
        skyNightTransform.gameObject.SetActive(false);
        UnloadInGameAssets();
    }
    /// <summary>
    /// Destroys only descendants tagged need_destroy and leaves the stage and the player in place;
    /// this object's own transform is skipped.
    /// </summary>
    public void CleanUpScene() {
        var componentArray = GetComponentsInChildren(typeof(UnityEngine.Transform), true);
        UnityEngine.Transform childTransform =  null;
        System.Collections.IEnumerator childEnumerator = (System.Collections.IEnumerator) componentArray.GetEnumerator();
        while (childEnumerator.MoveNext()) {
            UnityEngine.Transform childTransformLocal = (UnityEngine.Transform) childEnumerator.Current;
            childTransform = childTransformLocal;
            if ((childTransform != objectTransform) && childTransform.CompareTag(NEED_DESTROY)) UnityEngine.Object.Destroy(childTransform.gameObject);
        }
    }
    /// <summary>
    /// Commits the finished run. Rewards are calculated first, and a dead player's stars drop to 0
    /// before they are stored. The integer score is posted to the leaderboard for currentStage, and
    /// coins, best stars, unlocks and the mission flag go to PlayerPrefs, which is flushed at the
    /// end. currentStage must be 1 or more, since it is used as currentStage - 1 in array indexes.
    /// </summary>
    public void SaveData() {
        levelConfigScript.CalculateLevelRewards(currentStage);
        if (PlayerHandler.state ==  PlayerHandler.DEAD) ScoreHandler.starsCollectedCount = 0;
        var tempScore = ((System.Int32)(ScoreHandler.currentScore));
        if (currentStage ==  1) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_01_HIGHSCORES_LB_ID);
        else if (currentStage ==  2) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_02_HIGHSCORES_LB_ID);
        else if (currentStage ==  3) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_03_HIGHSCORES_LB_ID);
        else if (currentStage ==  4) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_04_HIGHSCORES_LB_ID);
        else if (currentStage ==  5) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_05_HIGHSCORES_LB_ID);
        else if (currentStage ==  6) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_06_HIGHSCORES_LB_ID);
        else if (currentStage ==  7) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_07_HIGHSCORES_LB_ID);
        else if (currentStage ==  8) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_08_HIGHSCORES_LB_ID);
        else if (currentStage ==  9) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_09_HIGHSCORES_LB_ID);
        else if (currentStage ==  10) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_10_HIGHSCORES_LB_ID);
        else if (currentStage ==  11) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_11_HIGHSCORES_LB_ID);
        else if (currentStage ==  12) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_12_HIGHSCORES_LB_ID);
        else if (currentStage ==  13) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_13_HIGHSCORES_LB_ID);
        else if (currentStage ==  14) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_14_HIGHSCORES_LB_ID);
        else if (currentStage ==  15) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_15_HIGHSCORES_LB_ID);
        else if (currentStage ==  16) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_16_HIGHSCORES_LB_ID);
        else if (currentStage ==  17) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_17_HIGHSCORES_LB_ID);
        else if (currentStage ==  18) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_18_HIGHSCORES_LB_ID);
        else if (currentStage ==  19) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_19_HIGHSCORES_LB_ID);
        else if (currentStage ==  20) SocialGaming.PostScore(tempScore, SocialGaming.STAGE_20_HIGHSCORES_LB_ID);
        // The coin bonus is the score divided by 100, truncated and capped at 250. A score of
        // 12,345 gives 123, and 31,450 gives 314, capped to 250. With 20 bonus coins earned and a
        // bonusMoneyFactor of 1, the total is 20 + 250 + 250 = 520.
        var coinsBonus = ((System.Int32)(ScoreHandler.currentScore / 100f));
        if (coinsBonus > 250) coinsBonus = 250;
        ScoreHandler.coinsCollectedCount = ((System.Int32)(ScoreHandler.bonusCoinsEarned + coinsBonus + coinsBonus * PlayerHandler.bonusMoneyFactor));
        LoopHandler.availableCoins += ScoreHandler.coinsCollectedCount;
        LoopHandler.lastAvailableCoins = LoopHandler.availableCoins;
        // In stagesUnlockedState, -1 means locked, 0 unlocked with no stars, and a higher value
        // the best star count so far, which is only ever raised here.
        if (ScoreHandler.starsCollectedCount > LoopHandler.stagesUnlockedState[currentStage - 1]) LoopHandler.stagesUnlockedState[currentStage - 1] = ScoreHandler.starsCollectedCount;
        var totalStarsCollected = 0;
        // Adds up only positive entries, so locked stages at -1 never reduce the total.
        for (var k = 0; k < LoopHandler.stagesUnlockedState.Length; k++) if (LoopHandler.stagesUnlockedState[k] > 0) totalStarsCollected += LoopHandler.stagesUnlockedState[k];
        // Unlocks a locked stage whose predecessor has at least one star once the total is high
        // enough. With [3, 2, -1, -1], a total of 5 and a requirement of 4, index 2 becomes 0 and
        // is saved as "stage2State"; index 3 stays locked because its predecessor is now 0, not
        // above it.
        for (var k = 1; k < LoopHandler.stagesUnlockedState.Length; k++) if (LoopHandler.stagesUnlockedState[k - 1] > 0 && LoopHandler.stagesUnlockedState[k] ==  -1 && totalStarsCollected >= starsNeededForNextStage) {
            LoopHandler.stagesUnlockedState[k] = 0;
            UnityEngine.PlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("stage", (object)k), "State"), (System.Int32)(LoopHandler.stagesUnlockedState[(System.Int32)(k)]));
        }
        UnityEngine.PlayerPrefs.SetInt("availableCoins", (System.Int32)(LoopHandler.availableCoins));
        UnityEngine.PlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("stage", (object)(currentStage - 1)), "State"), (System.Int32)(LoopHandler.stagesUnlockedState[(System.Int32)(currentStage - 1)]));
        // Only a full three-star result sets the mission status for this stage to 1; lower results
        // leave the stored value untouched.
        if (ScoreHandler.starsCollectedCount ==  3) {
            LoopHandler.missionsGlobalStatus[currentStage - 1] = 1;
            UnityEngine.PlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("missionsGlobalStatus-", (object)(currentStage - 1)), (System.Int32)(LoopHandler.missionsGlobalStatus[(System.Int32)(currentStage - 1)]));
        }
        UnityEngine.PlayerPrefs.Save();
    }
    /// <summary>
    /// Picks the background color, linear fog range, ambient color and active light from the
    /// stage's envType and envTime. The fog color always matches the background, so distant
    /// geometry fades into it. Sky objects are enabled only for exterior stages and only when gfx
    /// quality is above 0. The main castle ignores envTime, and dungeons always use dayLight with
    /// different colors.
    /// </summary>
    private void SetupEnvRenderSettings() {
        var cam = UnityEngine.Camera.main;
        if (envScript.envType == STAGE_EXTERIOR) {
            if (envScript.envTime ==  ENV_DAY) {
                cam.backgroundColor = new UnityEngine.Color(0.172f, 0.172f, 0.172f, 1f);
                UnityEngine.RenderSettings.fogColor = cam.backgroundColor;
                UnityEngine.RenderSettings.fogMode = UnityEngine.FogMode.Linear;
                UnityEngine.RenderSettings.fogStartDistance = 5;
                UnityEngine.RenderSettings.fogEndDistance = 30;
                UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.560f, 0.627f, 0.760f, 1f);
                dayLight.SetActive(true);
                if (LoopHandler.gameGfxQuality > 0) skyDayTransform.gameObject.SetActive(true);
            }
            else if (envScript.envTime ==  ENV_SUNSET) {
                cam.backgroundColor = new UnityEngine.Color(0.184f, 0.074f, 0.031f, 1f);
                UnityEngine.RenderSettings.fogColor = cam.backgroundColor;
                UnityEngine.RenderSettings.fogMode = UnityEngine.FogMode.Linear;
                UnityEngine.RenderSettings.fogStartDistance = 5;
                UnityEngine.RenderSettings.fogEndDistance = 40;
                UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.588f, 0.274f, 0.380f, 1f);
                sunsetLight.SetActive(true);
                if (LoopHandler.gameGfxQuality > 0) skySunsetTransform.gameObject.SetActive(true);
            }
            else if (envScript.envTime ==  ENV_NIGHT) {
                cam.backgroundColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
                UnityEngine.RenderSettings.fogColor = cam.backgroundColor;
                UnityEngine.RenderSettings.fogMode = UnityEngine.FogMode.Linear;
                UnityEngine.RenderSettings.fogStartDistance = 5;
                UnityEngine.RenderSettings.fogEndDistance = 30;
                UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.1f, 0.352f, 0.784f, 1f);
                nightLight.SetActive(true);
                if (LoopHandler.gameGfxQuality > 0) skyNightTransform.gameObject.SetActive(true);
            }
        }
        else if (envScript.envType == STAGE_CASTLE_MAIN) {
            cam.backgroundColor = new UnityEngine.Color(0.03f, 0.03f, 0.030f, 1f);
            UnityEngine.RenderSettings.fogColor = cam.backgroundColor;
            UnityEngine.RenderSettings.fogMode = UnityEngine.FogMode.Linear;
            UnityEngine.RenderSettings.fogStartDistance = 4;
            UnityEngine.RenderSettings.fogEndDistance = 17;
            UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.180f, 0.260f, 0.320f, 1f);
            dayLight.SetActive(true);
        }
        else if (envScript.envType == STAGE_CASTLE_DUNGEON) {
            if (envScript.envTime ==  ENV_DAY) {
                cam.backgroundColor = new UnityEngine.Color(0.06f, 0.06f, 0.06f, 1f);
                UnityEngine.RenderSettings.fogColor = cam.backgroundColor;
                UnityEngine.RenderSettings.fogMode = UnityEngine.FogMode.Linear;
                UnityEngine.RenderSettings.fogStartDistance = 2;
                UnityEngine.RenderSettings.fogEndDistance = 15;
                UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.260f, 0.260f, 0.160f, 1f);
                dayLight.SetActive(true);
            }
            else if (envScript.envTime ==  ENV_SUNSET) {
                cam.backgroundColor = new UnityEngine.Color(0.2f, 0.4f, 0.2f, 1f);
                UnityEngine.RenderSettings.fogColor = cam.backgroundColor;
                UnityEngine.RenderSettings.fogMode = UnityEngine.FogMode.Linear;
                UnityEngine.RenderSettings.fogStartDistance = 2;
                UnityEngine.RenderSettings.fogEndDistance = 15;
                UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.1f, 0.540f, 0.180f, 1f);
                dayLight.SetActive(true);
            }
            else if (envScript.envTime ==  ENV_NIGHT) {
                cam.backgroundColor = new UnityEngine.Color(0.4f, 0.2f, 0.2f, 1f);
                UnityEngine.RenderSettings.fogColor = cam.backgroundColor;
                UnityEngine.RenderSettings.fogMode = UnityEngine.FogMode.Linear;
                UnityEngine.RenderSettings.fogStartDistance = 2;
                UnityEngine.RenderSettings.fogEndDistance = 15;
                UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(1f, 0.360f, 0.360f, 1f);
                dayLight.SetActive(true);
            }
        }
        // Replaces the scene's lightmaps with a single entry holding the stage's far lightmap, but
        // only when that texture was loaded.
        var lightmapData = new UnityEngine.LightmapData[1];
        lightmapData[0] = new UnityEngine.LightmapData();
        if ((lightmapCurrentStage != null)) {
            lightmapData[0].lightmapFar = lightmapCurrentStage;
            UnityEngine.LightmapSettings.lightmaps = lightmapData;
        }
    }
    /// <summary>
    /// Bubble-sorts stageStationList ascending by stationID, repeating passes until one makes no
    /// swap. For IDs [3, 1, 2], the first pass gives [1, 2, 3] and the second confirms it; equal
    /// IDs are never swapped, so their order is kept.
    /// </summary>
    private void SortStationsByIDs() {
        var done = false;
        while ((!done)) {
            done = true;
            for (var k = 0; k < stageStationList.Length - 1; k++) {
                var stat01 = stageStationList[k];
                var stat02 = stageStationList[k + 1];
                if (stat01.stationID > stat02.stationID) {
                    stageStationList[k] = stat02;
                    stageStationList[k + 1] = stat01;
                    done = false;
                }
            }
        }
    }
}
