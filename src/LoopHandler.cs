/*
 * Declares the state of a Unity MonoBehaviour in three groups: static flags, counters and screen
 * values reached through the type rather than an instance; private timers, counters, ad, purchase
 * and shop settings; and references to renderers, colliders, button and text handlers, transforms
 * and meshes in the scene. Public instance fields are serialized by Unity, so once the component
 * is saved in a scene the inspector's stored values and array lengths replace the initializers
 * written here. Private fields are not serialized, so their initializers apply on every load and
 * their object references stay null until code assigns them. Unity never serializes static fields,
 * and their values persist across scene loads.
 */
using UnityEngine;

[System.Serializable]
public partial class LoopHandler : MonoBehaviour {

    /// <summary>
    /// Unity never serializes static fields, so NonSerialized changes nothing here. These four ints
    /// have no initializer and read 0 until code assigns them, so until then they equal each other
    /// and STANDARD.
    /// </summary>
    [System.NonSerialized]
    public static int PLATFORM_IOS;
    [System.NonSerialized]
    public static int SPLASH_STATE;
    [System.NonSerialized]
    public static int ENTER_STATE;
    [System.NonSerialized]
    public static int HOW_TO_ON;

    /// <summary>
    /// The screen sizes and deviceScreenAR start at 0.0f and devicePlatform at 0. Dividing by an
    /// unset size or ratio gives infinity or NaN rather than an exception, as float division by
    /// zero does in C#.
    /// </summary>
    [System.NonSerialized]
    public static float xWidth;
    [System.NonSerialized]
    public static float yHeight;
    [System.NonSerialized]
    public static int devicePlatform;
    [System.NonSerialized]
    public static float deviceScreenAR;


    [System.NonSerialized]
    public static bool gameInPause;
    /// <summary>
    /// 0.0625 is 1/16 of a second, the interval of a 16-frames-per-second update. The field is
    /// static and not readonly, so any code can change it for every instance at once.
    /// </summary>
    [System.NonSerialized]
    public static float MAX_DELTA_TIME = 0.0625f;
    /// <summary>
    /// These request flags start false. Because they are static, any script can raise them through
    /// the type without a reference to the component, and they keep their last value across a scene
    /// reload unless code clears them.
    /// </summary>
    [System.NonSerialized]
    public static bool needButtonPressToContinue;
    [System.NonSerialized]
    public static bool needGamePauseState;
    [System.NonSerialized]
    public static bool needGameOverState;
    [System.NonSerialized]
    public static bool needHowToPlayPause;
    [System.NonSerialized]
    public static bool needNextStage;
    /// <summary>
    /// Null until assigned, so reading Length or an element before then throws
    /// NullReferenceException.
    /// </summary>
    [System.NonSerialized]
    public static int[] howToTextsNeededList;
    /// <summary>
    /// Vector2 is a struct, so this starts as (0, 0), and scaling by it before assignment shrinks
    /// sizes to zero.
    /// </summary>
    [System.NonSerialized]
    public static Vector2 scaleFactors;

    /// <summary>
    /// These private floats start at 0 and are not serialized, so each new instance starts from
    /// zero whatever the inspector holds.
    /// </summary>
    private float timer1;
    private float timer2;
    private float timer3;
    private float angleRot1;
    private float scaleValue;
    private float spinDir;
    private float acceleration;

    /// <summary>
    /// currentStageBlockId starts at 0. The three default scales start as (0, 0, 0) until code
    /// records real values.
    /// </summary>
    private int currentStageBlockId;
    private Vector3 defaultTitleScale;
    private Vector3 defaultRemoveAdsButtonScale;
    private Vector3 defaultBuyCoinsButtonScale;

    /// <summary>
    /// -1 differs from every count of zero or more, so the first comparison with a real shot or
    /// life count always finds a change.
    /// </summary>
    private int lastShotCount = -1;
    private int lastLifeCount = -1;
    /// <summary>
    /// These shopping, save and video flags are per instance and start false.
    /// </summary>
    private bool needInGameFadeIn;
    private bool isMainMenuShopping;
    private bool isInGameShopping;
    private bool isPlayerSaved;
    private bool isVideoWatched;

    private bool safeSavePause;
    /// <summary>
    /// Like the other statics, these text and power flags start false, are shared by every instance
    /// and outlive a scene reload.
    /// </summary>
    [System.NonSerialized]
    public static bool needEnemyScoreText;
    [System.NonSerialized]
    public static bool needGirlScoreText;
    [System.NonSerialized]
    public static bool needGirlScorePenaltyText;
    [System.NonSerialized]
    public static bool needCurrentMissionText;
    [System.NonSerialized]
    public static bool needPow01;
    [System.NonSerialized]
    public static bool needPow02;
    [System.NonSerialized]
    public static bool needPow03;
    [System.NonSerialized]
    public static bool needPow04;

    /// <summary>
    /// This starts true, so the licensed case holds until code sets it false. The billing and
    /// banner flags next to it start false.
    /// </summary>
    private bool isAppLicensed = true;
    private bool isInAppBillingSupported;
    [System.NonSerialized]
    public static bool isTablet;
    private bool isBannerCreated;
    /// <summary>
    /// adsRemoved is static, so its value is shared through the type and is not tied to this
    /// instance.
    /// </summary>
    [System.NonSerialized]
    public static bool adsRemoved;

    private bool requestInterstitial;
    private bool requestMoreApps;
    private bool requestVideo;
    /// <summary>
    /// Both start at 180, so the timer begins at its full span. The TTL is an ordinary private
    /// field, not a const, so code may change it.
    /// </summary>
    private float interstitialTimer = 180;
    private float INTERSTITIAL_TTL = 180;
    /// <summary>
    /// Each platform has one banner ID and one interstitial ID, Android and iOS. The fields are
    /// private, so the inspector cannot edit them.
    /// </summary>
    private string ADMOB_BANNER_ID_ANDROID = "YOUR_ADMOB_BANNER_ID_ANDROID";
    private string ADMOB_INTERSTITIAL_ID_ANDROID = "YOUR_ADMOB_INTERSTITIAL_ID_ANDROID";
    private string ADMOB_BANNER_ID_IOS = "YOUR_ADMOB_BANNER_ID_IOS";
    private string ADMOB_INTERSTITIAL_ID_IOS = "YOUR_ADMOB_INTERSTITIAL_ID_IOS";

    [System.NonSerialized]
    public static int STANDARD;
    /// <summary>
    /// This takes NONE (-1, LoopHandler.Constants.cs), which stays distinct from WATCH_VIDEO (1) and
    /// SHARE_ON_GOOGLE_PLUS (2), so the action can be told apart.
    /// </summary>
    private int saveMeForAction = NONE;
    private int WATCH_VIDEO = 1;
    private int SHARE_ON_GOOGLE_PLUS = 2;

    /// <summary>
    /// Both balances start at 0 and are static, so a value set here can be read by any script and
    /// persists across scene loads.
    /// </summary>
    [System.NonSerialized]
    public static int availableCoins;
    [System.NonSerialized]
    public static int lastAvailableCoins;
    /// <summary>
    /// purchasedCoinsAmount and sharedOnGooglePlus start at 0 and needFetchingCoins at false.
    /// sharedOnGooglePlus is an int, not a bool.
    /// </summary>
    private int purchasedCoinsAmount;
    private bool needFetchingCoins;
    private int sharedOnGooglePlus;

    private int SPEND_MONEY;

    /// <summary>
    /// There are five store product IDs, numbered 01 to 05, matching the five coin purchase
    /// renderers, colliders and scripts.
    /// </summary>
    private string PURCHASE_ID_01 = "devilslayergun_buy.coins.01";
    private string PURCHASE_ID_02 = "devilslayergun_buy.coins.02";
    private string PURCHASE_ID_03 = "devilslayergun_buy.coins.03";
    private string PURCHASE_ID_04 = "devilslayergun_buy.coins.04";
    private string PURCHASE_ID_05 = "devilslayergun_buy.coins.05";

    /// <summary>
    /// These private statics start at 0, the same value as the other unassigned static ints.
    /// </summary>
    [System.NonSerialized]
    private static int REMOVE_ADS_REQUEST;

    [System.NonSerialized]
    private static int CATEGORY_PRIMARY_WPN;

    /// <summary>
    /// These arrays are public and serialized, so the inspector can change both prices and lengths;
    /// 12, 4, 4 and 3 are only defaults for a newly added component. The length of weaponsCosts
    /// matches the twelve-slot weapon purchase, collider, script and texture arrays, and
    /// powersCosts matches the four-slot power arrays.
    /// </summary>
    public int[] weaponsCosts = new int[12];
    public int[] powersCosts = new int[4];
    public int[] kitCosts = new int[4];
    public int[] statCosts = new int[3];

    /// <summary>
    /// Twelve arrays of four strings, four each for gun, shotgun and machinegun, add up to the
    /// twelve weapon slots. Unity serializes them, so the inspector supplies their text.
    /// </summary>
    public string[] wpnGun01Stat = new string[4];
    public string[] wpnGun02Stat = new string[4];
    public string[] wpnGun03Stat = new string[4];
    public string[] wpnGun04Stat = new string[4];
    public string[] wpnShotgun01Stat = new string[4];
    public string[] wpnShotgun02Stat = new string[4];
    public string[] wpnShotgun03Stat = new string[4];
    public string[] wpnShotgun04Stat = new string[4];
    public string[] wpnMachinegun01Stat = new string[4];
    public string[] wpnMachinegun02Stat = new string[4];
    public string[] wpnMachinegun03Stat = new string[4];
    public string[] wpnMachinegun04Stat = new string[4];

    /// <summary>
    /// This is serialized, so 20 is only the default length.
    /// </summary>
    public int[] stagesStarsNeeded = new int[20];
    /// <summary>
    /// continueRemaining starts at 1. The two label arrays are private with 1 and 2 slots, and
    /// their elements are null until set.
    /// </summary>
    private int continueRemaining = 1;
    private string[] buttonLabels = new string[1];
    private string[] button2Labels = new string[2];

    /// <summary>
    /// Public renderers are wired in the inspector. An unassigned one is null, and Unity throws
    /// UnassignedReferenceException when such a field is used.
    /// </summary>
    public MeshRenderer eGameTitleRenderer;
    public MeshRenderer eCoin01Renderer;
    public MeshRenderer eCoinInGameRenderer;
    /// <summary>
    /// The 14 life-step and 28 bullet renderers are default lengths that the inspector can change.
    /// </summary>
    public MeshRenderer[] eLifeStepsRenderer = new MeshRenderer[14];
    public MeshRenderer[] eWpnBulletsRenderer = new MeshRenderer[28];
    public MeshRenderer eItemSelectedRenderer;
    public MeshRenderer ePowerInGameRenderer;
    public MeshRenderer eStar01InGameRenderer;
    public MeshRenderer eStar02InGameRenderer;
    public MeshRenderer eStar03InGameRenderer;
    public MeshRenderer eStar01EmptyInGameRenderer;
    public MeshRenderer eStar02EmptyInGameRenderer;
    public MeshRenderer eStar03EmptyInGameRenderer;
    public MeshRenderer eMissionFrameInGameRenderer;
    public MeshRenderer eMissionFrame02InGameRenderer;
    public MeshRenderer eMissionFrame03InGameRenderer;
    public MeshRenderer eMissionFrame04InGameRenderer;
    public MeshRenderer bgStaticRenderer;
    public MeshRenderer bgDyn01Renderer;
    public MeshRenderer bgDyn02Renderer;
    public MeshRenderer bgDyn03Renderer;
    public MeshRenderer bgDyn04Renderer;
    public MeshRenderer bgBlackRenderer;
    public MeshRenderer buttonStartRenderer;
    public MeshRenderer buttonMoreGamesRenderer;
    public MeshRenderer buttonSocialGamingRenderer;
    public MeshRenderer buttonCreditsRenderer;
    public MeshRenderer buttonQuitRenderer;
    public MeshRenderer buttonClearDataRenderer;
    public MeshRenderer buttonMenu01Renderer;
    public MeshRenderer buttonMenu02Renderer;
    public MeshRenderer buttonPlayRenderer;
    public MeshRenderer buttonResume01Renderer;
    public MeshRenderer buttonResume02Renderer;
    public MeshRenderer buttonResume03Renderer;
    public MeshRenderer buttonRetryRenderer;
    public MeshRenderer buttonNextRenderer;
    public MeshRenderer buttonPauseRenderer;
    public MeshRenderer buttonBack01Renderer;
    public MeshRenderer buttonBack02Renderer;
    public MeshRenderer buttonBack03Renderer;
    public MeshRenderer buttonBack04Renderer;
    public MeshRenderer buttonWatchVideoRenderer;
    public MeshRenderer buttonBuyCoinsRenderer;
    public MeshRenderer buttonStageArrowRxRenderer;
    public MeshRenderer buttonStageArrowLxRenderer;
    /// <summary>
    /// There are three blocks of ten stage buttons. Each block's renderer array here, collider
    /// array and script array all have length 10, which makes 30 buttons in total.
    /// </summary>
    public MeshRenderer[] buttonStagesBlock01Renderer = new MeshRenderer[10];
    public MeshRenderer[] buttonStagesBlock02Renderer = new MeshRenderer[10];
    public MeshRenderer[] buttonStagesBlock03Renderer = new MeshRenderer[10];
    public MeshRenderer buttonShopRenderer;
    public MeshRenderer buttonShopArrowUpRenderer;
    public MeshRenderer buttonShopArrowDwRenderer;
    public MeshRenderer buttonShopBuyRenderer;
    public MeshRenderer buttonShopUpgradeRenderer;
    public MeshRenderer buttonShopEquipRenderer;
    public MeshRenderer buttonShopWpnInfoRenderer;
    public MeshRenderer buttonCategoryPrimaryWpnRenderer;
    public MeshRenderer buttonCategorySecondaryWpnRenderer;
    public MeshRenderer buttonCategoryPowersRenderer;
    public MeshRenderer buttonCategoryKitRenderer;
    /// <summary>
    /// There are 12 weapon, 4 power and 7 kit purchase renderers. The matching private collider,
    /// script and model-texture arrays use the same lengths.
    /// </summary>
    public MeshRenderer[] buttonItemsWeaponsPurchaseRenderer = new MeshRenderer[12];
    public MeshRenderer[] buttonItemsPowersPurchaseRenderer = new MeshRenderer[4];
    public MeshRenderer[] buttonItemsKitPurchaseRenderer = new MeshRenderer[7];
    public MeshRenderer buttonCoinsPurchase01Renderer;
    public MeshRenderer buttonCoinsPurchase02Renderer;
    public MeshRenderer buttonCoinsPurchase03Renderer;
    public MeshRenderer buttonCoinsPurchase04Renderer;
    public MeshRenderer buttonCoinsPurchase05Renderer;
    public MeshRenderer buttonSaveMeRenderer;
    public MeshRenderer buttonPowerUpRenderer;
    public MeshRenderer buttonActionReloadRenderer;
    public MeshRenderer buttonActionShootRenderer;
    public MeshRenderer buttonWpnPrimaryRenderer;
    public MeshRenderer buttonWpnSecondaryRenderer;
    public MeshRenderer buttonHowToOnRenderer;
    public MeshRenderer buttonMusicOnRenderer;
    public MeshRenderer buttonSoundOnRenderer;
    public MeshRenderer buttonHowToOffRenderer;
    public MeshRenderer buttonMusicOffRenderer;
    public MeshRenderer buttonSoundOffRenderer;

    /// <summary>
    /// Only these two colliders are public and set in the inspector. The colliders that follow are
    /// private, so they stay null until code assigns them.
    /// </summary>
    public Collider buttonGPlusCloseCollider;
    public Collider buttonGPlusSignInCollider;

    private Collider buttonStartCollider;
    private Collider buttonMoreGamesCollider;
    private Collider buttonSocialGamingCollider;
    private Collider buttonCreditsCollider;
    private Collider buttonQuitCollider;
    private Collider buttonClearDataCollider;
    private Collider buttonHowToOnCollider;
    private Collider buttonMusicOnCollider;
    private Collider buttonSoundOnCollider;
    private Collider buttonBack01Collider;
    private Collider buttonBack02Collider;
    private Collider buttonBack03Collider;
    private Collider buttonBack04Collider;
    private Collider buttonMenu01Collider;
    private Collider buttonMenu02Collider;
    private Collider buttonPlayCollider;
    private Collider buttonResume01Collider;
    private Collider buttonResume02Collider;
    private Collider buttonResume03Collider;
    private Collider buttonRetryCollider;
    private Collider buttonNextCollider;
    private Collider buttonPauseCollider;
    private Collider[] buttonStagesBlock01Collider = new Collider[10];
    private Collider[] buttonStagesBlock02Collider = new Collider[10];
    private Collider[] buttonStagesBlock03Collider = new Collider[10];
    private Collider buttonShopCollider;
    private Collider buttonWatchVideoCollider;
    private Collider buttonBuyCoinsCollider;
    private Collider buttonStageArrowRxCollider;
    private Collider buttonStageArrowLxCollider;
    private Collider buttonShopArrowUpCollider;
    private Collider buttonShopArrowDwCollider;
    private Collider buttonShopBuyCollider;
    private Collider buttonShopUpgradeCollider;
    private Collider buttonShopEquipCollider;
    private Collider buttonShopWpnInfoCollider;
    private Collider buttonCategoryPrimaryWpnCollider;
    private Collider buttonCategorySecondaryWpnCollider;
    private Collider buttonCategoryPowersCollider;
    private Collider buttonCategoryKitCollider;
    private Collider[] buttonItemsWeaponsPurchaseCollider = new Collider[12];
    private Collider[] buttonItemsPowersPurchaseCollider = new Collider[4];
    private Collider[] buttonItemsKitPurchaseCollider = new Collider[7];
    private Collider buttonCoinsPurchase01Collider;
    private Collider buttonCoinsPurchase02Collider;
    private Collider buttonCoinsPurchase03Collider;
    private Collider buttonCoinsPurchase04Collider;
    private Collider buttonCoinsPurchase05Collider;
    private Collider buttonSaveMeCollider;
    private Collider buttonPowerUpCollider;
    private Collider buttonActionReloadCollider;
    private Collider buttonActionShootCollider;
    private Collider buttonWpnPrimaryCollider;
    private Collider buttonWpnSecondaryCollider;

    /// <summary>
    /// Each screen has its own ScreenTransition, assigned in the inspector.
    /// </summary>
    public ScreenTransition mainScreenTransitionScript;
    public ScreenTransition creditsScreenTransitionScript;
    public ScreenTransition stagesScreenTransitionScript;
    public ScreenTransition shopItemsScreenTransitionScript;
    public ScreenTransition shopCoinsScreenTransitionScript;
    public ScreenTransition pauseScreenTransitionScript;
    public ScreenTransition gameoverScreenTransitionScript;
    public ScreenTransition missionsScreenTransitionScript;

    public LogoEffectHandler logoEffectScript;
    public BounceEffect frameCurrentMissionScript;

    /// <summary>
    /// These handlers are private and null until code assigns them. Most are ButtonStandardHandler,
    /// but buttonPowerUpScript is a BounceEffect and the four arrows use ArrowHandler.
    /// </summary>
    private ButtonStandardHandler buttonStartScript;
    private ButtonStandardHandler buttonMoreGamesScript;
    private ButtonStandardHandler buttonSocialGamingScript;
    private ButtonStandardHandler buttonCreditsScript;
    private ButtonStandardHandler buttonQuitScript;
    private ButtonStandardHandler buttonClearDataScript;
    private ButtonStandardHandler buttonHowToOnScript;
    private ButtonStandardHandler buttonMusicOnScript;
    private ButtonStandardHandler buttonSoundOnScript;
    private ButtonStandardHandler buttonBack01Script;
    private ButtonStandardHandler buttonBack02Script;
    private ButtonStandardHandler buttonBack03Script;
    private ButtonStandardHandler buttonBack04Script;
    private ButtonStandardHandler buttonMenu01Script;
    private ButtonStandardHandler buttonMenu02Script;
    private ButtonStandardHandler buttonPlayScript;
    private ButtonStandardHandler buttonResume01Script;
    private ButtonStandardHandler buttonResume02Script;
    private ButtonStandardHandler buttonResume03Script;
    private ButtonStandardHandler buttonRetryScript;
    private ButtonStandardHandler buttonNextScript;
    private ButtonStandardHandler buttonPauseScript;
    private ButtonStandardHandler[] buttonStagesBlock01Script = new ButtonStandardHandler[10];
    private ButtonStandardHandler[] buttonStagesBlock02Script = new ButtonStandardHandler[10];
    private ButtonStandardHandler[] buttonStagesBlock03Script = new ButtonStandardHandler[10];
    private ButtonStandardHandler buttonShopScript;
    private ButtonStandardHandler buttonWatchVideoScript;
    private ButtonStandardHandler buttonBuyCoinsScript;
    private ButtonStandardHandler buttonShopBuyScript;
    private ButtonStandardHandler buttonShopUpgradeScript;
    private ButtonStandardHandler buttonShopEquipScript;
    private ButtonStandardHandler buttonShopWpnInfoScript;
    private ButtonStandardHandler buttonCategoryPrimaryWpnScript;
    private ButtonStandardHandler buttonCategorySecondaryWpnScript;
    private ButtonStandardHandler buttonCategoryPowersScript;
    private ButtonStandardHandler buttonCategoryKitScript;
    private ButtonStandardHandler[] buttonItemsWeaponsPurchaseScript = new ButtonStandardHandler[12];
    private ButtonStandardHandler[] buttonItemsPowersPurchaseScript = new ButtonStandardHandler[4];
    private ButtonStandardHandler[] buttonItemsKitPurchaseScript = new ButtonStandardHandler[7];
    private ButtonStandardHandler buttonCoinsPurchase01Script;
    private ButtonStandardHandler buttonCoinsPurchase02Script;
    private ButtonStandardHandler buttonCoinsPurchase03Script;
    private ButtonStandardHandler buttonCoinsPurchase04Script;
    private ButtonStandardHandler buttonCoinsPurchase05Script;
    private ButtonStandardHandler buttonSaveMeScript;
    private BounceEffect buttonPowerUpScript;
    private ButtonStandardHandler buttonActionReloadScript;
    private ButtonStandardHandler buttonActionShootScript;
    private ButtonStandardHandler buttonWpnPrimaryScript;
    private ButtonStandardHandler buttonWpnSecondaryScript;
    private ArrowHandler buttonStageArrowRxScript;
    private ArrowHandler buttonStageArrowLxScript;
    private ArrowHandler buttonShopArrowUpScript;
    private ArrowHandler buttonShopArrowDwScript;

    /// <summary>
    /// These text handlers are private. textEnemyScoreScript is a ScoreOnScreenHandler, while the
    /// others are SimpleTextHandler.
    /// </summary>
    private SimpleTextHandler textPauseScript;
    private SimpleTextHandler textGameOverScript;
    private SimpleTextHandler textMissionsScript;
    private SimpleTextHandler textPowerScript;
    private SimpleTextHandler textGirlsCountScript;
    private SimpleTextHandler textHeadshotScript;
    private ScoreOnScreenHandler textEnemyScoreScript;
    private SimpleTextHandler textGirlScoreScript;

    /// <summary>
    /// These TextMesh references are public and wired in the inspector.
    /// </summary>
    public TextMesh textLoading;
    public TextMesh textStarsCount;
    public TextMesh textCoinsAvailable01;
    public TextMesh textCoinsAvailable02;
    public TextMesh textCoinsAvailable03;
    public TextMesh textSpecialThanks;
    public TextMesh textStageSelect;
    public TextMesh textItemCost;
    public TextMesh textItemDescr;
    public TextMesh textAdsRemoved01;
    public TextMesh textAdsRemoved02;
    public TextMesh textPause;
    public TextMesh textGameOver;
    public TextMesh textMissions;
    public TextMesh textStatBonusScore;
    public TextMesh textStatBonusMoney;
    public TextMesh textStatTotalScore;
    public TextMesh textStatTotalMoney;
    public TextMesh textStartStage;
    public TextMesh textPlayScore;
    public TextMesh textPower;
    public TextMesh textCoinsCount;
    public TextMesh textGirlsCount;
    public TextMesh textHeadshot;
    public TextMesh textEnemyScore;
    public TextMesh textGirlScore;
    public TextMesh textSaveMeAction;
    public TextMesh textCurrentMission;
    public TextMesh textCurrentMission02;
    public TextMesh textMissionInfo;
    public TextMesh textMissionReward;
    public TextMesh textMissionCoinsCount;

    /// <summary>
    /// These private textures are null until code assigns them.
    /// </summary>
    private Texture2D gplayControllerTex;
    private Texture2D gplaySignInTex;

    /// <summary>
    /// Because these arrays are private, the lengths 12, 4, 7, 3 and 3 come only from these
    /// initializers. Each element is null until filled.
    /// </summary>
    private Texture2D[] weaponsModelTexList = new Texture2D[12];
    private Texture2D[] powersModelTexList = new Texture2D[4];
    private Texture2D[] kitModelTexList = new Texture2D[7];
    private Texture2D[] weaponsTypeTexList = new Texture2D[3];
    private Texture2D[] bulletsTypeTexList = new Texture2D[3];

    /// <summary>
    /// The camera and the two transforms are private and null until code assigns them.
    /// </summary>
    private Camera mainCamera;
    private Transform cameraTransform;
    private Transform objectTransform;

    /// <summary>
    /// The stage and how-to managers are public references set in the inspector.
    /// </summary>
    public StageHandler stageScript;
    public HowToPlayManager howToManagerScript;

    public Transform splashScreenTransform;
    public Transform playScreenTransform;
    public Transform stageListTransform;
    public ParticleSystem gameTitleParticleFX;
    public Transform shopItemWeaponsListTransform;
    public Transform shopItemPowersListTransform;
    public Transform shopItemKitListTransform;
    public Transform saveMeUITransform;
    public Transform eItemCheckMarkTransform;
    public Transform eFrameTextDescrTransform;
    public Transform eCategorySelectionTransform;
    public Transform eListSelection01Transform;
    public Transform eListSelection02Transform;
    public Transform eListSelection03Transform;
    public Transform eWpnInfoTransform;
    /// <summary>
    /// Unlike their public neighbours, these three transforms are private, so code must fill them.
    /// </summary>
    private Transform eGameTitleTransform;
    private Transform buttonActionReloadTransform;
    private Transform buttonBuyCoinsTransform;
    public Transform buttonStagesBlock03;

    /// <summary>
    /// The foreground bar has a renderer, a private transform and a public MeshFilter that gives
    /// access to its mesh. The save-time bar pairs a private transform with a public MeshFilter.
    /// </summary>
    public MeshRenderer energyBarBackgroundRenderer;
    public MeshRenderer energyBarForegroundRenderer;
    private Transform energyBarForegroundTransform;
    public MeshFilter energyBarForegroundMeshFilter;
    private Transform saveTimeBarTransform;
    public MeshFilter saveTimeBarMeshFilter;
}
