/*
 * Plays the game's music and sound effects through two AudioSources that Awake copies into static
 * fields, so the static methods work from anywhere once Awake has run and not before. Clips are
 * loaded from Resources in a menu group and an in-game group, and they are released by clearing
 * the references. Music requests only set fadeState and currentMusic; Update then ramps the music
 * volume each frame and swaps the clip, plays, pauses or stops once the volume reaches zero.
 * PlaySoundFX maps an integer id to a clip and plays it one-shot, with shared timers limiting how
 * often some sounds repeat and random rolls choosing among variants.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManager : MonoBehaviour
{
    // Music
    public static int INGAME_MUSIC = 1;
    public static int MENU_MUSIC = 0;
    /// <summary>
    /// Static copy of ASMusic set in Awake; it stays null until some instance has run Awake.
    /// </summary>
    private static AudioSource aSourceMusic;

    // Sounds
    public static int UI_BUTTON_PRESSED = 0;
    public static int UI_BUTTON_SP_PRESSED = 1;
    public static int UI_BUTTON_ARROW_PRESSED = 100;
    public static int UI_BUTTON_WPN_SWITCH = 101;
    public static int UI_PAUSE = 2;
    public static int UI_SHOW_TITLE = 3;
    public static int UI_TOUCH_TO_START = 4;
    public static int UI_CLEAR_DATA = 5;
    public static int UI_MISSION_COMPLETE = 6;
    public static int BONUS_KIT_HEALTH = 7;
    public static int BONUS_KIT_ENERGY = 8;
    public static int BONUS_KIT_MONEY = 9;
    public static int BONUS_KIT_SCORE = 10;
    public static int PLAYER_DAMAGED = 11;
    public static int PLAYER_KNIFE_HIT = 12;
    public static int POW_HELLBLAST = 13;
    public static int POW_HOLY_ARROWS = 14;
    public static int POW_HEAVEN_LIGHT = 15;
    public static int POW_TIME_FREEZE = 16;
    public static int WPN_GUN_SHOOT = 17;
    public static int WPN_SHOTGUN_SHOOT = 18;
    public static int WPN_MACHINEGUN_SHOOT = 19;
    public static int WPN_DISARMED = 20;
    public static int WPN_RELOAD = 21;
    public static int ENEMY_SMASH = 22;
    public static int ENEMY_SHOOT = 23;
    public static int ENEMY_MOAN_ZOMBIE = 24;
    public static int ENEMY_MOAN_VAMPIRE = 25;
    public static int ENEMY_MOAN_VAMPIRE_FEM = 26;
    public static int ENEMY_MOAN_WEREWOLF = 27;
    public static int ENEMY_MOAN_CROW = 28;
    public static int MAIDEN_SCREAM = 29;
    public static int DOOR_OPENS = 30;
    public static int GATE_OPENS = 31;
    /// <summary>
    /// Shared sentinel: it means idle for fadeState and no pending clip for currentMusic.
    /// </summary>
    public static int NONE = -1;

    private static AudioSource aSourceSounds;

    // Music Clips
    private static AudioClip menuMusicClip;
    private static AudioClip inGameMusicClip;

    // Sound clips
    private static AudioClip uiButtonPressedSFX;
    private static AudioClip uiButtonSpPressedSFX;
    private static AudioClip uiButtonArrowPressedSFX;
    private static AudioClip uiButtonWpnSwitchSFX;
    private static AudioClip uiPauseSFX;
    private static AudioClip uiShowTitleSFX;
    private static AudioClip uiTouchToStartSFX;
    private static AudioClip uiClearDataSFX;
    private static AudioClip uiMissionCompleteSFX;
    private static AudioClip bonusKitHealthSFX;
    private static AudioClip bonusKitEnergySFX;
    private static AudioClip bonusKitMoneySFX;
    private static AudioClip bonusKitScoreSFX;
    private static AudioClip playerDamagedSFX;
    private static AudioClip playerKnifeHitSFX;
    private static AudioClip powHellblastSFX;
    private static AudioClip powHolyArrowsSFX;
    private static AudioClip powHeavenLightSFX;
    private static AudioClip powTimeFreezeSFX;
    private static AudioClip wpnGunShootSFX;
    private static AudioClip wpnShotgunShootSFX;
    private static AudioClip wpnMachinegunShootSFX;
    private static AudioClip wpnDisarmedSFX;
    private static AudioClip wpnReloadSFX;
    /// <summary>
    /// The smash variants are picked at random. Moans 01–03 are zombie, 04–05 vampire, 06 female
    /// vampire, 07–08 werewolf and 09–10 crow, going by the paths they are loaded from.
    /// </summary>
    private static AudioClip enemySmash01SFX;
    private static AudioClip enemySmash02SFX;
    private static AudioClip enemySmash03SFX;
    private static AudioClip enemyShootSFX;
    private static AudioClip enemyMoan01SFX;
    private static AudioClip enemyMoan02SFX;
    private static AudioClip enemyMoan03SFX;
    private static AudioClip enemyMoan04SFX;
    private static AudioClip enemyMoan05SFX;
    private static AudioClip enemyMoan06SFX;
    private static AudioClip enemyMoan07SFX;
    private static AudioClip enemyMoan08SFX;
    private static AudioClip enemyMoan09SFX;
    private static AudioClip enemyMoan10SFX;
    private static AudioClip maidenScreamSFX;
    private static AudioClip doorOpensSFX;
    private static AudioClip gateOpensSFX;

    /// <summary>
    /// Inspector-assigned sources; the static methods use them only through the static copies made
    /// in Awake.
    /// </summary>
    public AudioSource ASMusic;
    public AudioSource ASSounds;

    // Definitions
    public static int MUSIC_FADE_IN = 0;
    public static int MUSIC_FADE_OUT_THEN_PLAY = 1;
    public static int MUSIC_FADE_OUT_THEN_PAUSE = 2;
    public static int MUSIC_FADE_OUT_THEN_STOP = 3;

    // ControlState
    public static int fadeState = NONE;
    /// <summary>
    /// Clip to put on the music source once a fade-out finishes; NONE keeps the clip already there.
    /// </summary>
    private static int currentMusic = NONE;
    /// <summary>
    /// Volume that a fade-in stops at, read from the music source in Awake.
    /// </summary>
    private static float defaultMusicVolume = 1;
    /// <summary>
    /// -1 means the throttled sound has not played yet; otherwise it holds the seconds counted
    /// since the current throttle window began.
    /// </summary>
    private static float buttonTimer = -1;
    public static float BUTTON_SFX_TTL = 0.25f;
    private static float enemyMoanTimer = -1;
    public static float ENEMY_MOAN_SFX_TTL = 0.5f;

    /// <summary>
    /// Resets the fade state and binds the statics to this instance's sources. If more than one
    /// instance runs Awake, the last one wins. ASMusic must be assigned, because its volume is read
    /// here.
    /// </summary>
    public void Awake()
    {
        fadeState = NONE;
        currentMusic = NONE;
        aSourceMusic = ASMusic;
        aSourceSounds = ASSounds;
        defaultMusicVolume = aSourceMusic.volume;
    }

    /// <summary>
    /// Button-press clips are loaded only when null because the in-game loader shares them and
    /// neither unload method clears them. The arrow and title clips are reloaded on every call.
    /// </summary>
    public static void LoadMenuAssets()
    {
        if (menuMusicClip == null)
            menuMusicClip = Resources.Load("Audio/sweet_elixir_60_loop") as AudioClip;

        if (uiButtonPressedSFX == null)
            uiButtonPressedSFX = Resources.Load("Audio/SFX/ui_button_pressed") as AudioClip;
        if (uiButtonSpPressedSFX == null)
            uiButtonSpPressedSFX = Resources.Load("Audio/SFX/ui_button_special_pressed") as AudioClip;

        uiButtonArrowPressedSFX = Resources.Load("Audio/SFX/ui_button_arrow_pressed") as AudioClip;

        uiShowTitleSFX = Resources.Load("Audio/SFX/ui_show_title") as AudioClip;
        // Touch-to-start and clear-data reuse the title clip rather than loading their own.
        uiTouchToStartSFX = uiShowTitleSFX;
        uiClearDataSFX = uiShowTitleSFX;
    }

    public static void LoadInGameAssets()
    {
        // Range(1, 101) on ints returns 1 to 100, so each track has an even chance. For example,
        // 37 picks the first track and 73 the second. The second test is always true once the
        // first fails.
        int rand = UnityEngine.Random.Range(1, 101);
        if (rand <= 50)
            inGameMusicClip = Resources.Load("Audio/get_fresh_60_loop") as AudioClip;
        else if (rand <= 100)
            inGameMusicClip = Resources.Load("Audio/level_five_full_loop") as AudioClip;

        // These two clips are shared with the menu group, so they load only if the menu loader has
        // not already loaded them.
        if (uiButtonPressedSFX == null)
            uiButtonPressedSFX = Resources.Load("Audio/SFX/ui_button_pressed") as AudioClip;
        if (uiButtonSpPressedSFX == null)
            uiButtonSpPressedSFX = Resources.Load("Audio/SFX/ui_button_special_pressed") as AudioClip;

        uiButtonWpnSwitchSFX = Resources.Load("Audio/SFX/ui_wpn_switch") as AudioClip;
        // Pause uses the same asset path as the title sound, but it gets its own reference so that
        // unloading the menu group leaves it in place.
        uiPauseSFX = Resources.Load("Audio/SFX/ui_show_title") as AudioClip;
        // Mission complete reuses the button-press clip. This must come after the null-guarded
        // load above, or it would copy a null reference.
        uiMissionCompleteSFX = uiButtonPressedSFX;

        bonusKitHealthSFX = Resources.Load("Audio/SFX/bonus_kit_health") as AudioClip;
        bonusKitEnergySFX = Resources.Load("Audio/SFX/bonus_kit_energy") as AudioClip;
        bonusKitMoneySFX = Resources.Load("Audio/SFX/bonus_kit_money") as AudioClip;
        bonusKitScoreSFX = Resources.Load("Audio/SFX/bonus_kit_score") as AudioClip;
        playerDamagedSFX = Resources.Load("Audio/SFX/player_damaged") as AudioClip;
        playerKnifeHitSFX = Resources.Load("Audio/SFX/player_knife_hit") as AudioClip;
        powHellblastSFX = Resources.Load("Audio/SFX/pow_hellblast") as AudioClip;
        powHolyArrowsSFX = Resources.Load("Audio/SFX/pow_holyarrow") as AudioClip;
        powHeavenLightSFX = Resources.Load("Audio/SFX/pow_heavenlight") as AudioClip;
        powTimeFreezeSFX = Resources.Load("Audio/SFX/pow_timefreeze") as AudioClip;
        wpnGunShootSFX = Resources.Load("Audio/SFX/wpn_gun_shoot") as AudioClip;
        wpnShotgunShootSFX = Resources.Load("Audio/SFX/wpn_shotgun_shoot") as AudioClip;
        wpnMachinegunShootSFX = Resources.Load("Audio/SFX/wpn_machinegun_shoot") as AudioClip;
        wpnDisarmedSFX = Resources.Load("Audio/SFX/wpn_disarmed") as AudioClip;
        wpnReloadSFX = Resources.Load("Audio/SFX/wpn_reload") as AudioClip;
        enemySmash01SFX = Resources.Load("Audio/SFX/enemy_smash_01") as AudioClip;
        enemySmash02SFX = Resources.Load("Audio/SFX/enemy_smash_02") as AudioClip;
        enemySmash03SFX = Resources.Load("Audio/SFX/enemy_smash_03") as AudioClip;
        enemyShootSFX = Resources.Load("Audio/SFX/enemy_shoot") as AudioClip;
        enemyMoan01SFX = Resources.Load("Audio/SFX/enemy_moan_zombie_01") as AudioClip;
        enemyMoan02SFX = Resources.Load("Audio/SFX/enemy_moan_zombie_02") as AudioClip;
        enemyMoan03SFX = Resources.Load("Audio/SFX/enemy_moan_zombie_03") as AudioClip;
        enemyMoan04SFX = Resources.Load("Audio/SFX/enemy_moan_vamp_01") as AudioClip;
        enemyMoan05SFX = Resources.Load("Audio/SFX/enemy_moan_vamp_02") as AudioClip;
        enemyMoan06SFX = Resources.Load("Audio/SFX/enemy_moan_vamp_fem_01") as AudioClip;
        enemyMoan07SFX = Resources.Load("Audio/SFX/enemy_moan_werewolf_01") as AudioClip;
        enemyMoan08SFX = Resources.Load("Audio/SFX/enemy_moan_werewolf_02") as AudioClip;
        enemyMoan09SFX = Resources.Load("Audio/SFX/enemy_moan_crow_01") as AudioClip;
        enemyMoan10SFX = Resources.Load("Audio/SFX/enemy_moan_crow_02") as AudioClip;
        maidenScreamSFX = Resources.Load("Audio/SFX/maiden_scream") as AudioClip;
        doorOpensSFX = Resources.Load("Audio/SFX/door_opens") as AudioClip;
        gateOpensSFX = Resources.Load("Audio/SFX/gate_opens") as AudioClip;
    }

    /// <summary>
    /// Only clears references; the two button-press clips stay set. Resetting both timers to -1
    /// lets the next throttled sound play at once.
    /// </summary>
    public static void UnloadMenuAssets()
    {
        menuMusicClip = null;

        uiButtonArrowPressedSFX = null;

        uiShowTitleSFX = null;
        uiTouchToStartSFX = null;
        uiClearDataSFX = null;

        buttonTimer = -1;
        enemyMoanTimer = -1;
    }

    /// <summary>
    /// Clears the in-game references, again leaving the shared button-press clips, and resets the
    /// throttle timers.
    /// </summary>
    public static void UnloadInGameAssets()
    {
        inGameMusicClip = null;
        
        uiButtonWpnSwitchSFX = null;
        uiPauseSFX = null;
        uiMissionCompleteSFX = null;

        bonusKitHealthSFX = null;
        bonusKitEnergySFX = null;
        bonusKitMoneySFX = null;
        bonusKitScoreSFX = null;
        playerDamagedSFX = null;
        playerKnifeHitSFX = null;
        powHellblastSFX = null;
        powHolyArrowsSFX = null;
        powHeavenLightSFX = null;
        powTimeFreezeSFX = null;
        wpnGunShootSFX = null;
        wpnShotgunShootSFX = null;
        wpnMachinegunShootSFX = null;
        wpnDisarmedSFX = null;
        wpnReloadSFX = null;
        enemySmash01SFX = null;
        enemySmash02SFX = null;
        enemySmash03SFX = null;
        enemyShootSFX = null;
        enemyMoan01SFX = null;
        enemyMoan02SFX = null;
        enemyMoan03SFX = null;
        enemyMoan04SFX = null;
        enemyMoan05SFX = null;
        enemyMoan06SFX = null;
        enemyMoan07SFX = null;
        enemyMoan08SFX = null;
        enemyMoan09SFX = null;
        enemyMoan10SFX = null;
        maidenScreamSFX = null;
        doorOpensSFX = null;
        gateOpensSFX = null;

        buttonTimer = -1;
        enemyMoanTimer = -1;
    }

    /// <summary>
    /// While the game is paused, the method returns early unless a fade is in progress, so a fade
    /// started during the pause still completes. The throttle timers stop advancing while paused
    /// and idle.
    /// </summary>
    public void Update()
    {
        if (LoopHandler.gameInPause && fadeState == NONE)
            return;

        // Clamped so a long frame cannot jump a fade or a timer: a 0.5 s hitch counts as 0.0625 s.
        float delta = Time.deltaTime;
        if (delta > 0.0625f)
            delta = 0.0625f;

        // Handle Music
        if (fadeState == MUSIC_FADE_OUT_THEN_PLAY)
        {
            // Fades out at 2 volume units per second, so a volume of 1 reaches zero in 0.5 s. The
            // pause and stop fades below use 4, which takes 0.25 s.
            aSourceMusic.volume -= delta * 2;
            if (aSourceMusic.volume <= 0)
            {
                aSourceMusic.volume = 0;
                // The clip is swapped while silent, then the state switches to fade-in so the new
                // clip rises from zero. When currentMusic is NONE, the same clip simply fades back
                // in.
                fadeState = MUSIC_FADE_IN;
                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }
                // Starts playback only when music is enabled and nothing is playing, so a clip
                // that is still running is never restarted.
                if (LoopHandler.enableMusic == 1 && !aSourceMusic.isPlaying)
                    aSourceMusic.Play();
            }
        }
        else if (fadeState == MUSIC_FADE_OUT_THEN_PAUSE)
        {
            // Same as the fade-out above at double speed. Any pending clip is applied before
            // pausing, so a later Play uses it.
            aSourceMusic.volume -= delta * 4;
            if (aSourceMusic.volume <= 0)
            {
                aSourceMusic.volume = 0;
                fadeState = NONE;
                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }
                if (aSourceMusic.isPlaying)
                    aSourceMusic.Pause();
            }
        }
        else if (fadeState == MUSIC_FADE_OUT_THEN_STOP)
        {
            // Like the pause fade, but it stops playback at the end.
            aSourceMusic.volume -= delta * 4;
            if (aSourceMusic.volume <= 0)
            {
                aSourceMusic.volume = 0;
                fadeState = NONE;
                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }
                if (aSourceMusic.isPlaying)
                    aSourceMusic.Stop();
            }
        }
        else if (fadeState == MUSIC_FADE_IN)
        {
            // Rises at 2 units per second up to defaultMusicVolume. From 0 to a default of 0.8
            // takes 0.4 s. If the default is 0, the fade ends on the first frame.
            aSourceMusic.volume += delta * 2;
            if (aSourceMusic.volume >= defaultMusicVolume)
            {
                aSourceMusic.volume = defaultMusicVolume;
                fadeState = NONE;
                // Covers a fade-in that began with the source stopped, such as after StopMusicNow.
                if (LoopHandler.enableMusic == 1 && !aSourceMusic.isPlaying)
                    aSourceMusic.Play();
            }
        }

        // Handle button ttl
        if (buttonTimer != -1 && buttonTimer < BUTTON_SFX_TTL)
            buttonTimer += delta;

        // Handle enemy moan ttl
        if (enemyMoanTimer != -1 && enemyMoanTimer < ENEMY_MOAN_SFX_TTL)
            enemyMoanTimer += delta;
    }

    /// <summary>
    /// If the source holds a different clip, it fades out and then switches; if it already holds
    /// the requested clip, it fades out and back in on that clip. For in-game music with the same
    /// clip during a pause, nothing changes. The comparison is by reference, so an unloaded (null)
    /// clip matches a source whose clip is also null.
    /// </summary>
    public static void PlayMusic(int music)
    {
        if (music == MENU_MUSIC)
        {
            if (aSourceMusic.clip != menuMusicClip)
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = music;
            }
            else
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = NONE;
            }
        }
        else if (music == INGAME_MUSIC)
        {
            if (aSourceMusic.clip != inGameMusicClip)
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = music;
            }
            else if (!LoopHandler.gameInPause)
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = NONE;
            }
        }
    }
    /// <summary>
    /// Only sets the state; Update performs the fade, even while the game is paused.
    /// </summary>
    public static void PauseMusic()
    {
        fadeState = MUSIC_FADE_OUT_THEN_PAUSE;
    }
    public static void StopMusic()
    {
        fadeState = MUSIC_FADE_OUT_THEN_STOP;
    }
    /// <summary>
    /// Does immediately what the pause fade does on its last frame. The volume is left at 0, so a
    /// later PlayMusic fades in from silence.
    /// </summary>
    public static void PauseMusicNow()
    {
        aSourceMusic.volume = 0;
        fadeState = NONE;
        if (currentMusic != NONE)
        {
            if (currentMusic == MENU_MUSIC)
                aSourceMusic.clip = menuMusicClip;
            else if (currentMusic == INGAME_MUSIC)
                aSourceMusic.clip = inGameMusicClip;
        }
        if (aSourceMusic.isPlaying)
            aSourceMusic.Pause();
    }
    /// <summary>
    /// Immediate counterpart of the stop fade, leaving the volume at 0 and the state idle.
    /// </summary>
    public static void StopMusicNow()
    {
        aSourceMusic.volume = 0;
        fadeState = NONE;
        if (currentMusic != NONE)
        {
            if (currentMusic == MENU_MUSIC)
                aSourceMusic.clip = menuMusicClip;
            else if (currentMusic == INGAME_MUSIC)
                aSourceMusic.clip = inGameMusicClip;
        }
        if (aSourceMusic.isPlaying)
            aSourceMusic.Stop();
    }
    
    /// <summary>
    /// Does nothing when sound is disabled. Otherwise the first matching id in the chain plays, and
    /// an id that matches no branch plays nothing.
    /// </summary>
    public static void PlaySoundFX(int sfx)
    {
        if (LoopHandler.enableSound == 0)
            return;

        if (sfx == UI_BUTTON_PRESSED)
            aSourceSounds.PlayOneShot(uiButtonPressedSFX);
        else if (sfx == UI_BUTTON_SP_PRESSED)
            aSourceSounds.PlayOneShot(uiButtonSpPressedSFX);
        else if (sfx == UI_BUTTON_ARROW_PRESSED)
        {
            // Arrow presses are limited to one per 0.25 s window, and calls inside the window are
            // dropped. For example, with the timer at 0.27, the sound plays and the timer becomes
            // 0.02; Update then counts it back up to 0.25.
            if (buttonTimer == -1 || buttonTimer >= BUTTON_SFX_TTL)
            {
                if (buttonTimer >= BUTTON_SFX_TTL)
                    buttonTimer -= BUTTON_SFX_TTL;
                else if (buttonTimer == -1)
                    buttonTimer = 0;

                aSourceSounds.PlayOneShot(uiButtonArrowPressedSFX);
            }
        }
        else if (sfx == UI_BUTTON_WPN_SWITCH)
            aSourceSounds.PlayOneShot(uiButtonWpnSwitchSFX);
        else if (sfx == UI_PAUSE)
            aSourceSounds.PlayOneShot(uiPauseSFX);
        else if (sfx == UI_SHOW_TITLE)
            aSourceSounds.PlayOneShot(uiShowTitleSFX);
        else if (sfx == UI_TOUCH_TO_START)
            aSourceSounds.PlayOneShot(uiTouchToStartSFX);
        else if (sfx == UI_CLEAR_DATA)
            aSourceSounds.PlayOneShot(uiClearDataSFX);
        else if (sfx == UI_MISSION_COMPLETE)
            aSourceSounds.PlayOneShot(uiMissionCompleteSFX);
        else if (sfx == BONUS_KIT_HEALTH)
            aSourceSounds.PlayOneShot(bonusKitHealthSFX);
        else if (sfx == BONUS_KIT_ENERGY)
            aSourceSounds.PlayOneShot(bonusKitEnergySFX);
        else if (sfx == BONUS_KIT_MONEY)
            aSourceSounds.PlayOneShot(bonusKitMoneySFX);
        else if (sfx == BONUS_KIT_SCORE)
            aSourceSounds.PlayOneShot(bonusKitScoreSFX);
        else if (sfx == PLAYER_DAMAGED)
            aSourceSounds.PlayOneShot(playerDamagedSFX);
        else if (sfx == PLAYER_KNIFE_HIT)
            aSourceSounds.PlayOneShot(playerKnifeHitSFX);
        else if (sfx == POW_HELLBLAST)
            aSourceSounds.PlayOneShot(powHellblastSFX);
        else if (sfx == POW_HOLY_ARROWS)
            aSourceSounds.PlayOneShot(powHolyArrowsSFX);
        else if (sfx == POW_HEAVEN_LIGHT)
            aSourceSounds.PlayOneShot(powHeavenLightSFX);
        else if (sfx == POW_TIME_FREEZE)
            aSourceSounds.PlayOneShot(powTimeFreezeSFX);
        else if (sfx == WPN_GUN_SHOOT)
            aSourceSounds.PlayOneShot(wpnGunShootSFX);
        else if (sfx == WPN_SHOTGUN_SHOOT)
            aSourceSounds.PlayOneShot(wpnShotgunShootSFX);
        else if (sfx == WPN_MACHINEGUN_SHOOT)
        {
            // Range(0, 5) gives 0 to 4, so the machine-gun sound plays on about four calls in
            // five, thinning out rapid fire.
            int gunshootChance = UnityEngine.Random.Range(0, 5);
            if (gunshootChance != 0)
                aSourceSounds.PlayOneShot(wpnMachinegunShootSFX);
        }
        else if (sfx == WPN_DISARMED)
            aSourceSounds.PlayOneShot(wpnDisarmedSFX);
        else if (sfx == WPN_RELOAD)
            aSourceSounds.PlayOneShot(wpnReloadSFX);
        else if (sfx == ENEMY_SMASH)
        {
            // An int roll from 0 to 2 picks one of the three smash variants evenly.
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
                aSourceSounds.PlayOneShot(enemySmash01SFX);
            else if (rand == 1)
                aSourceSounds.PlayOneShot(enemySmash02SFX);
            else
                aSourceSounds.PlayOneShot(enemySmash03SFX);
        }
        else if (sfx == ENEMY_SHOOT)
            aSourceSounds.PlayOneShot(enemyShootSFX);
        else if (sfx == ENEMY_MOAN_ZOMBIE)
        {
            // All moans except the crow share enemyMoanTimer, so any moan blocks the other types
            // for 0.5 s. A silent roll still uses up the window.
            if (enemyMoanTimer == -1 || enemyMoanTimer >= ENEMY_MOAN_SFX_TTL)
            {
                if (enemyMoanTimer >= ENEMY_MOAN_SFX_TTL)
                    enemyMoanTimer -= ENEMY_MOAN_SFX_TTL;
                else if (enemyMoanTimer == -1)
                    enemyMoanTimer = 0;

                // The roll gives 0 to 5, but only 0 to 2 have clips, so about half of the allowed
                // zombie moans are silent.
                int rand = UnityEngine.Random.Range(0, 6);
                if (rand == 0)
                    aSourceSounds.PlayOneShot(enemyMoan01SFX);
                else if (rand == 1)
                    aSourceSounds.PlayOneShot(enemyMoan02SFX);
                else if (rand == 2)
                    aSourceSounds.PlayOneShot(enemyMoan03SFX);
            }
        }
        else if (sfx == ENEMY_MOAN_VAMPIRE)
        {
            if (enemyMoanTimer == -1 || enemyMoanTimer >= ENEMY_MOAN_SFX_TTL)
            {
                if (enemyMoanTimer >= ENEMY_MOAN_SFX_TTL)
                    enemyMoanTimer -= ENEMY_MOAN_SFX_TTL;
                else if (enemyMoanTimer == -1)
                    enemyMoanTimer = 0;

                // For a roll of 0 to 3: 0 or 1 plays the first vampire clip (50%), 2 plays the
                // second (25%), and 3 is silent.
                int rand = UnityEngine.Random.Range(0, 4);
                if (rand == 0 || rand == 1)
                    aSourceSounds.PlayOneShot(enemyMoan04SFX);
                else if (rand == 2)
                    aSourceSounds.PlayOneShot(enemyMoan05SFX);
            }
        }
        else if (sfx == ENEMY_MOAN_VAMPIRE_FEM)
        {
            if (enemyMoanTimer == -1 || enemyMoanTimer >= ENEMY_MOAN_SFX_TTL)
            {
                if (enemyMoanTimer >= ENEMY_MOAN_SFX_TTL)
                    enemyMoanTimer -= ENEMY_MOAN_SFX_TTL;
                else if (enemyMoanTimer == -1)
                    enemyMoanTimer = 0;

                // Rolls 1 and 2 use the female clip, and roll 0 uses the second vampire clip; roll
                // 3 is silent.
                int rand = UnityEngine.Random.Range(0, 4);
                if (rand == 0)
                    aSourceSounds.PlayOneShot(enemyMoan05SFX);
                else if (rand == 1 || rand == 2)
                    aSourceSounds.PlayOneShot(enemyMoan06SFX);
            }
        }
        else if (sfx == ENEMY_MOAN_WEREWOLF)
        {
            if (enemyMoanTimer == -1 || enemyMoanTimer >= ENEMY_MOAN_SFX_TTL)
            {
                if (enemyMoanTimer >= ENEMY_MOAN_SFX_TTL)
                    enemyMoanTimer -= ENEMY_MOAN_SFX_TTL;
                else if (enemyMoanTimer == -1)
                    enemyMoanTimer = 0;

                // Two of the four roll values play a werewolf clip, so half of the allowed calls
                // are silent.
                int rand = UnityEngine.Random.Range(0, 4);
                if (rand == 0)
                    aSourceSounds.PlayOneShot(enemyMoan07SFX);
                else if (rand == 1)
                    aSourceSounds.PlayOneShot(enemyMoan08SFX);
            }
        }
        else if (sfx == ENEMY_MOAN_CROW)
        {
            // Crow sounds are not throttled, and Range(0, 2) returns only 0 or 1, so one of the
            // two clips always plays.
            int rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
                aSourceSounds.PlayOneShot(enemyMoan09SFX);
            else if (rand == 1)
                aSourceSounds.PlayOneShot(enemyMoan10SFX);
        }
        else if (sfx == MAIDEN_SCREAM)
            aSourceSounds.PlayOneShot(maidenScreamSFX);
        else if (sfx == DOOR_OPENS)
            aSourceSounds.PlayOneShot(doorOpensSFX);
        else if (sfx == GATE_OPENS)
            aSourceSounds.PlayOneShot(gateOpensSFX);
    }
}
