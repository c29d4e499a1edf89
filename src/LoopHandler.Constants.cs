using UnityEngine;

//THE MAIN EVENT LOOP HANDLER
//FILLED W/ INITIALIZATION, STATE ,AND VARIABLE  SETUP
//MOST FREQUENTLY SHARED METHODS - SINGLETON

public partial class LoopHandler : MonoBehaviour
{
	
	/*
	--PLATFORM STATES
	
	STATES CHECKED TO APPLY STYLES AND CONTROLLS
	*/
		//ANDROID
		public static int PLATFORM_ANDROID = 1;
		//Desktop building and testing
		public static int PLATFORM_DESKTOP = 4;
		
	/*
	--SCREEN ASPECT RATIO STATES
	
	STATES CHECKED TO APPLY PROPER STYLES
	*/
		
		//APP KEEP ASPECT RATIO BASED ON ASPECT RATIO 16:9
		public static float SCREEN_AR_3_2 = 1.5f; //iPad
		/// <summary>
		/// Each ratio is width divided by height, cut to two decimals, so 16:9 is 1.77 rather than
		/// 1.777. Compare a measured ratio with a tolerance, not with exact equality.
		/// </summary>
		public static float SCREEN_AR_4_3 = 1.33f; //4.3" display
		public static float SCREEN_AR_5_3 = 1.66f; //480 and default ipod
		public static float SCREEN_AR_5_3_B = 1.70f; //5" display
		public static float SCREEN_AR_16_9 = 1.77f; //Standard aspect ratio
		public static float SCREEN_AR_16_10 = 1.60f; //Wide screens
		public static float SCREEN_AR_9_5 = 1.80f; //Ultra wide aspect ratio
	
	/*
	--MAIN GAME STATES
	*/
		//MAIN MENU
		public static int MAIN_STATE = 1;
		//MAIN MENU CREDITS
		public static int CREDITS_STATE = 2;
		//MAIN STAGE SELECTION
		public static int STAGE_STATE = 3;
		//SHOP ITEMS 
		public static int SHOP_ITEMS_STATE = 4;
		//SHOP COINS 
		public static int SHOP_COINS_STATE = 5;
		//PLAY STATE
		public static int PLAY_STATE = 6;
		//PAUSE STATE
		public static int PAUSE_STATE = 7;
		//GAME OVER STATE
		public static int GAMEOVER_STATE = 8;
		//MISSIONS STATE
		public static int MISSIONS_STATE = 9;
	
	/*
	--DIALOG SELECTION - UPDATE VS EXIT STATES
	*/
		//UPDATE
		public static int UPDATE_STATE = 1;
		//EXIT
		public static int EXIT_STATE = 2;
	
	/*
	--DEFAULT -NONE
	*/
		//NO STATE
		public static int NONE = -1;
	
	/*
	--HOW TO PLAY
	HOW TO PLAY AND KILLCAM IN-GAME - POP UPS PER 
	ACCOMPLISHMENTS. ENABLED FOR NEW PLAYERS
	*/
	
		//HOW TO POP UP WINDOW - INITIAL STATE - NEW PLAYERS
		public static int HOW_TO_OFF = 1;
		//HOW TO PLAY BUTTONS COUNT
		public static int HOW_TO_COUNT = 16;
	
	/*
	MAIN MENU BUTTONS
	*/
	
	//MAIN MENU SCALED SPEED
	public static float BALOON_BTN_MAX_SCALE = 1.0f;
	
	//APPLICATION CURRENT MAIN STATE
	public static int loopMainState = SPLASH_STATE;
	
	//APPLICATION MAIN STATE CONTROLLERS
	public static int loopSubState = ENTER_STATE;
	/// <summary>
	/// Both hold NONE (-1) when no state change is pending; valid main states start at 1.
	/// </summary>
	public static int	loopPrevState = NONE;
	public static int	loopNewState = NONE;
	
	//UNITY QUALITY RENDERING SETTINGS
	public static int gameGfxQuality = 2;
	
	//CURRENT POP UP HOW TO PLAY WINDOW
	public static int currentHowToPlayState = NONE;
	
	//HOW TO PLAY TUTORIALS AND POP UPS
	public static int enableHowToPlay = HOW_TO_OFF;
	
	//USER PERSISTENT MUSIC AND SOUNDS SETTINGS
	public static int enableMusic = 1;
	/// <summary>
	/// Music and sound are separate 1 or 0 switches and are meant to be kept between sessions.
	/// </summary>
	public static int enableSound = 1;
	
	//CHARTBOOST API ENABLE FULL SCREEN ADS MONETIZATION
	public static int CHARTBOOST = 1;
	
	
	/*
	--GAME CONFIGURATION SETTINGS - PLAYER OPTIONS
	--TEST OPTIONS ONLY
	*/
		
		//DEFAULT REMOVE ADS COST
		private static int REMOVE_ADS_COST = 10000;
		
		//DEFAULT SAVE ME COST
		private static int SAVE_ME_COST = 50;
		
		//DEFAULT SAVE ME PER REQUEST
		private static int SAVE_ME_REQUEST = 50;
		
		//UPGRADE RESPONSE
		
		private static int UPGRADE_WPN_GUN_01_REQUEST = 0x1;
		/// <summary>
		/// Upgrade request codes run 0x1 to 0x17 with no gaps or repeats; each weapon, power, stat
		/// and kit tier has its own code, so a new code must not reuse a value.
		/// </summary>
		private static int UPGRADE_WPN_GUN_02_REQUEST = 0x2;
		private static int UPGRADE_WPN_GUN_03_REQUEST = 0x3;
		private static int UPGRADE_WPN_GUN_04_REQUEST = 0x4;
		
		private static int UPGRADE_WPN_SHOTGUN_01_REQUEST = 0x5;
		private static int UPGRADE_WPN_SHOTGUN_02_REQUEST = 0x6;
		private static int UPGRADE_WPN_SHOTGUN_03_REQUEST = 0x7;
		private static int UPGRADE_WPN_SHOTGUN_04_REQUEST = 0x8;

		
		/// <summary>
		/// The twelve weapon codes 0x1 to 0xC match the twelve entries of weaponsUpgradeState: four
		/// gun tiers, four shotgun tiers and four machine gun tiers.
		/// </summary>
		private static int UPGRADE_WPN_MACHINEGUN_01_REQUEST = 0x9;
		private static int UPGRADE_WPN_MACHINEGUN_02_REQUEST = 0xA;
		private static int UPGRADE_WPN_MACHINEGUN_03_REQUEST = 0xB;
		private static int UPGRADE_WPN_MACHINEGUN_04_REQUEST = 0xC;
		
		/// <summary>
		/// The four power codes 0xD to 0x10 match the four entries of powersUpgradeState.
		/// </summary>
		private static int UPGRADE_POW_01_REQUEST = 0xD;
		private static int UPGRADE_POW_02_REQUEST = 0xE;
		private static int UPGRADE_POW_03_REQUEST = 0xF;
		private static int UPGRADE_POW_04_REQUEST = 0x10;
		
		/// <summary>
		/// Only three stat tiers exist, matching the three entries of statUpgradeState.
		/// </summary>
		private static int UPGRADE_STAT_01_REQUEST = 0x11;
		private static int UPGRADE_STAT_02_REQUEST = 0x12;
		private static int UPGRADE_STAT_03_REQUEST = 0x13;
		
		/// <summary>
		/// The four kit codes 0x14 to 0x17 match the four entries of kitUpgradeState.
		/// </summary>
		private static int UPGRADE_KIT_01_REQUEST = 0x14;
		private static int UPGRADE_KIT_02_REQUEST = 0x15;
		private static int UPGRADE_KIT_03_REQUEST = 0x16;
		private static int UPGRADE_KIT_04_REQUEST = 0x17;
		
		
		/// <summary>
		/// Category ids start at 1 and are separate from the upgrade request codes, so the same
		/// number can appear in both sets.
		/// </summary>
		private static int CATEGORY_SECONDARY_WPN = 1;
		private static int CATEGORY_POWERS = 2;
		private static int CATEGORY_KIT = 3;
		
		
		//SELECTED SHOP ITEM
		public static int currentSelectedItem = PlayerHandler.GUN_1;
		
		//SELECTED SHOP ITEM CATEGORY
		public static int currentSelectedCategory = CATEGORY_PRIMARY_WPN;
		
		
		//PLAYER EQUIP WEAPON SLOTS - PRIMARY GUN
		public static int primaryWeaponEquipped = PlayerHandler.GUN_1;
		
		//SECONDARY WEAPON
		public static int secondaryWeaponEquipped = PlayerHandler.GUN_1;
		
		
		//GUPGRADE SHOP ITEM STATES
		public static int[] weaponsUpgradeState = new int[12];
		/// <summary>
		/// Array lengths set how many tiers each group can track. Resize an array only together
		/// with its request codes, or indexing past the end will throw.
		/// </summary>
		public static int[] powersUpgradeState = new int[4];
		public static int[] kitUpgradeState = new int[4];
		public static int[] statUpgradeState = new int[3];
		
		
		//STATUS OF UNLOCKED STAGES
		public static int[] stagesUnlockedState = new int[20];
		
		//MISSIONS CLEARANCE STATES
		public static int[] missionsGlobalStatus = new int[20];
	
}
