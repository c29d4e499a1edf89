/// <summary>
/// Drives an on-screen crosshair that the player drags with the mouse or with one latched touch,
/// and turns the crosshair's offset from the screen centre into camera pitch and yaw. In each live
/// frame, Update places the sight at its dragged position plus any recoil offset. It then runs the
/// muzzle flash and reload icon animations, applies weapon switch and reload requests, and fires
/// shots as screen rays through the sight. Requests and weapon stats pass through static fields on
/// PlayerHandler, and shot counts go back there. Awake builds static pools of arrow and blood
/// effects and caches what Start and Update read. Disable, Enable and the pause flag hide and
/// restore the sight's UI.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.GUITexture))]
public class SightHandler : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Recoil state for the upward kick. It has no initializer, so it holds 0, which differs from
    /// NONE (-1) and from the other recoil states (1 to 5).
    /// </summary>
    [System.NonSerialized]
    public static int RECOIL_UP;
    /// <summary>
    /// Cached in Awake and used only there, as the spawn position for pooled arrows.
    /// </summary>
    private UnityEngine.Transform objectTransform;
    /// <summary>
    /// Pointer position from the previous frame, in screen pixels. An x of -1 means there is no
    /// previous sample, so the first frame of a drag only records the position and does not move
    /// the sight.
    /// </summary>
    private UnityEngine.Vector2 lastPosition;
    private UnityEngine.Vector2 moveDir;
    /// <summary>
    /// True while the sight's UI is hidden by a pause or by Disable. Update uses it to hide or
    /// restore the UI once per transition instead of on every frame.
    /// </summary>
    private bool hideForPause;
    /// <summary>
    /// -1 means no finger is latched. Otherwise only the touch with this id moves the sight; it is
    /// released when that touch ends or is cancelled, when there are no touches, or through
    /// LatchedFinger.
    /// </summary>
    private int lastFingerId = -1;
    /// <summary>
    /// Half the sight size and half the screen size, fixed in Start. They bound currentPos and
    /// convert inset coordinates into screen pixels for rays.
    /// </summary>
    private float halfSightWidth;
    private float halfSightHeight;
    private float halfWidth;
    private float halfHeight;
    /// <summary>
    /// Reused by every raycast and ray construction, so shots do not allocate new structs.
    /// </summary>
    private UnityEngine.RaycastHit hit;
    private UnityEngine.Ray ray;
    /// <summary>
    /// Screen-pixel point that a ray is cast through: the inset coordinate plus half the screen
    /// size on each axis.
    /// </summary>
    private UnityEngine.Vector2 basePos;
    /// <summary>
    /// Seconds since the last normal shot. It counts up on every live frame, reloads included, and
    /// is compared with PlayerHandler.shootSpeedTTL before a shot may fire.
    /// </summary>
    private float shootTimer;
    private float reloadTimer;
    /// <summary>
    /// Seconds the current muzzle flash has been visible. It goes back to 0 when the flash hides.
    /// </summary>
    private float muzzleTimer;
    /// <summary>
    /// Degrees the reload icon has turned in the current reload. When it reaches 360 the reload
    /// ends and the counter goes back to 0.
    /// </summary>
    [System.NonSerialized]
    public static float rotationCounter;
    /// <summary>
    /// True while a reload runs. It blocks normal shots, holy arrows and weapon switches, and it
    /// makes the reload icon fade in and spin.
    /// </summary>
    [System.NonSerialized]
    public static bool onReload;
    /// <summary>
    /// Scratch vectors reused for the reload icon scale and the camera's Euler angles.
    /// </summary>
    private UnityEngine.Vector3 tmpVec = UnityEngine.Vector3.zero;
    private UnityEngine.Vector3 rotVec = UnityEngine.Vector3.zero;
    /// <summary>
    /// Vertical recoil phase: NONE, RECOIL_UP while the kick rises, RECOIL_DOWN while it returns.
    /// Every normal shot sets it to RECOIL_UP.
    /// </summary>
    private int recoilState = NONE;
    /// <summary>
    /// Horizontal recoil phase. Only machine gun shots start it, and only when it is NONE. It
    /// swings out to one side (LEFT_ON or RIGHT_ON), back again (LEFT_OFF or RIGHT_OFF), then
    /// returns to NONE.
    /// </summary>
    private int recoilHorizontalState = NONE;
    /// <summary>
    /// Centre the player has dragged the sight to, as an offset from the screen centre, without
    /// recoil. Each live frame puts the sight here first and then adds the recoil counters.
    /// </summary>
    private UnityEngine.Vector2 currentPos;
    /// <summary>
    /// Recoil kick distance in pixels: shootRecoil times the sight height times 0.7. For a 160 px
    /// sight and shootRecoil 1 that is 112 px. It is recomputed after each weapon switch.
    /// </summary>
    private float recoilPower;
    /// <summary>
    /// Recoil speeds in pixels per second. Start multiplies both by dpiScale * 1.3, so with
    /// dpiScale 2 they become 2080 and 1040. The horizontal swing uses the down speed in both
    /// directions.
    /// </summary>
    private float recoilUpSpeed = 800f;
    private float recoilDownSpeed = 400f;
    /// <summary>
    /// Current recoil offset from currentPos, in pixels. The vertical counter runs from 0 up to
    /// recoilPower and back to 0. The horizontal one runs from 0 to plus or minus recoilPower and
    /// back. Each shot resets both to 0.
    /// </summary>
    private float recoilDistanceCounterX;
    private float recoilDistanceCounterY;
    /// <summary>
    /// The sight's own GUITexture, guaranteed by RequireComponent and fetched in Awake. Its
    /// pixelInset holds the sight's size and centre.
    /// </summary>
    private UnityEngine.GUITexture guiSight;
    private UnityEngine.Transform cameraTransform;
    /// <summary>
    /// Reload icon, found by name in Awake. Its scale and its first child's material alpha fade it
    /// in and out, and it spins around z while reloading.
    /// </summary>
    [System.NonSerialized]
    public static UnityEngine.Transform reloadBulletTransform;
    [System.NonSerialized]
    public static UnityEngine.Renderer reloadBulletRenderer;
    /// <summary>
    /// Reload icon textures. Update uses index 0 for the gun, 1 for the machine gun and 2 for the
    /// shotgun.
    /// </summary>
    private UnityEngine.Texture2D[] bulletsTypeTexList = new UnityEngine.Texture2D[3];
    /// <summary>
    /// Flash overlay shown on each normal shot, centred on the sight and hidden after its time to
    /// live.
    /// </summary>
    public UnityEngine.GUITexture guiMuzzle;
    public UnityEngine.Texture2D gunSightTex;
    public UnityEngine.Texture2D shotgunSightTex;
    public UnityEngine.Texture2D machinegunSightTex;
    public UnityEngine.Texture2D gunMuzzleTex;
    public UnityEngine.Texture2D shotgunMuzzleTex;
    /// <summary>
    /// Machine gun flash frames, advanced by one frame per shot in the order 1, 2, 3, then back to
    /// 1.
    /// </summary>
    public UnityEngine.Texture2D machinegunMuzzleTex1;
    public UnityEngine.Texture2D machinegunMuzzleTex2;
    public UnityEngine.Texture2D machinegunMuzzleTex3;
    /// <summary>
    /// Prefabs cloned into the static blood-hit and arrow pools in Awake.
    /// </summary>
    public UnityEngine.Transform fxBloodHitPrefab;
    public UnityEngine.Transform holyArrowPrefab;
    /// <summary>
    /// -1 means no recoil on that axis. The recoil state values are only compared with each other,
    /// so they only need to differ.
    /// </summary>
    [System.NonSerialized]
    public static int NONE = -1;
    [System.NonSerialized]
    public static int RECOIL_DOWN = 1;
    [System.NonSerialized]
    public static int RECOIL_LEFT_ON = 2;
    [System.NonSerialized]
    public static int RECOIL_LEFT_OFF = 3;
    [System.NonSerialized]
    public static int RECOIL_RIGHT_ON = 4;
    [System.NonSerialized]
    public static int RECOIL_RIGHT_OFF = 5;
    [System.NonSerialized]
    public static float BASE_X_SIZE = 300f;
    [System.NonSerialized]
    public static float BASE_X_RES = 854f;
    [System.NonSerialized]
    public static float BASE_OFFSET = 50f;
    [System.NonSerialized]
    public static float TABLET_X_SIZE = 180f;
    [System.NonSerialized]
    public static float TABLET_OFFSET = 17f;
    /// <summary>
    /// Flash lifetimes in seconds: 0.1 for the gun and shotgun, 0.03 for the machine gun. At 60 fps
    /// a machine gun flash hides two frames after its shot, once muzzleTimer reaches about 0.033.
    /// </summary>
    [System.NonSerialized]
    public static float MUZZLE_TTL = 0.1f;
    [System.NonSerialized]
    public static float MACHINEGUN_MUZZLE_TTL = 0.03f;
    /// <summary>
    /// Camera rotation in degrees for a sight offset of one full screen width or height. The sight
    /// stays within half the screen on each axis, so yaw and pitch stay under 10 degrees either
    /// way.
    /// </summary>
    [System.NonSerialized]
    public static float MAX_ANGLE = 20f;
    /// <summary>
    /// Shot rays test only these five layers. A ray that first meets an obstacle matches none of
    /// the hit branches in Update, so the obstacle absorbs that ray with no effect.
    /// </summary>
    [System.NonSerialized]
    public static int layerMask = (1 << StageHandler.ENEMY) | (1 << StageHandler.OBSTACLE) | (1 << StageHandler.MAIDEN_TARGET) | (1 << StageHandler.KIT) | (1 << StageHandler.ENEMY_SHOOT);
    /// <summary>
    /// Multiplier on touch drag distance. Start replaces the default of 3 with a value based on
    /// screen density and width. The mouse path does not use it.
    /// </summary>
    [System.NonSerialized]
    public static float mobileSensibility = 3f;
    /// <summary>
    /// Static pool of 15 blood effects shared by all instances. A hit plays the first effect that
    /// is not already playing. If all 15 are busy, no effect is shown for that hit.
    /// </summary>
    [System.NonSerialized]
    public static UnityEngine.ParticleSystem[] bloodHitPool = new UnityEngine.ParticleSystem[15];
    /// <summary>
    /// Fills the static pools, caches the sight, camera and reload icon, and loads the reload icon
    /// textures. Start and Update use these fields, and Enable runs this again by hand if guiSight
    /// is still unset.
    /// </summary>
    public virtual void Awake()
    {
        objectTransform = transform;
        int i;
        // Both pools are static, so they are filled only when their first slot is empty. A
        // destroyed Unity object also compares equal to null here, so a pool whose objects were
        // destroyed is rebuilt.
        if (PlayerHandler.holyArrowShootsPool[0] == null)
        {
            for (i = 0; i < UnityScript.Lang.Extensions.get_length(PlayerHandler.holyArrowShootsPool); i++)
            {
                // Each arrow spawns at this object's position with the prefab's rotation. Its
                // HolyArrowHandler is looked up in the clone's children and stored in
                // PlayerHandler's pool.
                System.Object clone = UnityEngine.Object.Instantiate(holyArrowPrefab, objectTransform.position, holyArrowPrefab.rotation);
                UnityEngine.Transform arrowTransform = (UnityEngine.Transform)clone;
                arrowTransform.parent = UnityEngine.GameObject.Find("Game/Stage_Fx").transform;
                PlayerHandler.holyArrowShootsPool[i] = (HolyArrowHandler)arrowTransform.GetComponentInChildren(typeof(HolyArrowHandler));
                // Arrows start inactive and free (nothing else frees a new one), and are taken from
                // the pool by their isFree flag.
                PlayerHandler.holyArrowShootsPool[i].isFree = true;
                arrowTransform.gameObject.SetActive(false);
            }
        }
        // Blood effects are stopped at creation, so isPlaying is false and the shot code treats
        // every slot as free.
        if (bloodHitPool[0] == null)
        {
            for (i = 0; i < UnityScript.Lang.Extensions.get_length(bloodHitPool); i++)
            {
                System.Object clone = UnityEngine.Object.Instantiate(fxBloodHitPrefab, fxBloodHitPrefab.position, fxBloodHitPrefab.rotation);
                UnityEngine.Transform bloodTransform = (UnityEngine.Transform)clone;
                bloodTransform.parent = UnityEngine.GameObject.Find("Game/Stage_Fx").transform;
                // The legacy particleSystem shortcut needs a ParticleSystem on the clone's root.
                // The stopped system is what the pool holds.
                UnityEngine.ParticleSystem particle = bloodTransform.particleSystem;
                particle.Stop();
                bloodHitPool[i] = particle;
            }
        }
        else
        {
            // The pool already exists, so its effects are reactivated. This undoes the
            // deactivation done by OnDestroy.
            for (i = 0; i < UnityScript.Lang.Extensions.get_length(bloodHitPool); i++)
                bloodHitPool[i].gameObject.SetActive(true);
        }

        guiSight = (UnityEngine.GUITexture)GetComponent(typeof(UnityEngine.GUITexture));
        // Update overwrites this camera's local rotation each live frame to aim it at the sight.
        cameraTransform = UnityEngine.Camera.main.transform;
        reloadBulletTransform = UnityEngine.GameObject.Find("Reload_UI").transform;
        reloadBulletRenderer = reloadBulletTransform.GetChild(0).renderer;
        bulletsTypeTexList[0] = (UnityEngine.Texture2D)UnityEngine.Resources.Load("UI/UserInterface_InGame/Bullets/ui_PistolBullet");
        bulletsTypeTexList[1] = (UnityEngine.Texture2D)UnityEngine.Resources.Load("UI/UserInterface_InGame/Bullets/ui_MGBullet");
        bulletsTypeTexList[2] = (UnityEngine.Texture2D)UnityEngine.Resources.Load("UI/UserInterface_InGame/Bullets/ui_ShotgunBullet");
        // The icon starts with the gun texture at zero scale, so it is invisible until a reload
        // scales it up.
        reloadBulletRenderer.material.mainTexture = bulletsTypeTexList[0];
        reloadBulletTransform.localScale = new UnityEngine.Vector3(0, 0, 0);
    }

    /// <summary>
    /// Sizes the sight from screen width and pixel density, sets touch sensitivity and recoil
    /// speeds, centres the sight and hides the muzzle flash and reload icon. It needs guiSight and
    /// the reload icon from Awake.
    /// </summary>
    public virtual void Start()
    {
        float dpiScale = 0;
        // Screen.dpi reports 0 when the density is unknown, so values up to 1 fall back to a width
        // table. Otherwise the scale is dpi over 160, for example 320 dpi gives 2.
        if (UnityEngine.Screen.dpi <= 1)
        {
            // Width fallback: widths up to 480 give 1, up to 960 give 2, up to 1024 give 1, up to
            // 1136 give 2, and anything wider gives 1.
            if (LoopHandler.xWidth <= 480)
                dpiScale = 1;
            else if (LoopHandler.xWidth <= 960)
                dpiScale = 2;
            else if (LoopHandler.xWidth <= 1024)
                dpiScale = 1;
            else if (LoopHandler.xWidth <= 1136)
                dpiScale = 2;
            else if (LoopHandler.xWidth <= 2048)
                dpiScale = 1;
            else
                dpiScale = 1;
        }
        else
            dpiScale = UnityEngine.Screen.dpi / 160;

        // Phone layout: the sight is an eighth of the screen width, capped at 150 px times
        // dpiScale.
        if (LoopHandler.isTablet == false)
        {
            // For example, a 1280 px width gives a 160 px sight. With dpiScale 2 the cap is 300,
            // so 160 stays.
            float sightWidth = LoopHandler.xWidth / 8;
            UnityEngine.Rect insetRect = guiSight.pixelInset;

            insetRect.width = sightWidth;
            guiSight.pixelInset = insetRect;

            // The width is written first and then checked against the cap, so a wide screen ends
            // up with exactly 150 * dpiScale.
            if (guiSight.pixelInset.width > 150 * dpiScale)
            {
                sightWidth = 150 * dpiScale;
                insetRect = guiSight.pixelInset;
                insetRect.width = sightWidth;
                guiSight.pixelInset = insetRect;
            }

            // For example, dpiScale 2 and width 1280 give 2 + 0.853 = 2.853. That lies inside the
            // clamp range of 2 to 3.4, so it is kept.
            mobileSensibility = dpiScale + (LoopHandler.xWidth / 1500f);

            if (mobileSensibility > 3.4f) mobileSensibility = 3.4f;
            else if (mobileSensibility < 2) mobileSensibility = 2;

            // Recoil speeds scale with density so the kick covers about the same physical distance
            // per second on dense screens.
            recoilUpSpeed *= dpiScale * 1.3f;
            recoilDownSpeed *= dpiScale * 1.3f;
        }
        else
        {
            // Tablet layout: the sight is a quarter of the screen width, with the same 150 *
            // dpiScale cap.
            float sightWidth = LoopHandler.xWidth / 4;
            UnityEngine.Rect insetRect = guiSight.pixelInset;

            insetRect.width = sightWidth;
            guiSight.pixelInset = insetRect;

            if (guiSight.pixelInset.width > 150 * dpiScale)
            {
                sightWidth = 150 * dpiScale;
                insetRect = guiSight.pixelInset;
                insetRect.width = sightWidth;
                guiSight.pixelInset = insetRect;
            }

            // For example, dpiScale 1 and width 2048 give 3 + 2.048 = 5.048, inside the clamp
            // range of 4 to 5.5.
            mobileSensibility = (3 * dpiScale) + (LoopHandler.xWidth / 1000f); 

            if (mobileSensibility > 5.5f) mobileSensibility = 5.5f;
            else if (mobileSensibility < 4) mobileSensibility = 4;

            recoilUpSpeed *= dpiScale * 1.3f;
            recoilDownSpeed *= dpiScale * 1.3f;
        }

        // Makes the sight square, with its height equal to the width chosen above.
        float sightSize = guiSight.pixelInset.width;
        UnityEngine.Rect squareRect = guiSight.pixelInset;

        squareRect.height = sightSize;
        guiSight.pixelInset = squareRect;

        // A centre of (0, 0) in inset coordinates is the screen centre, because shot code adds
        // half the screen size to get pixels. The muzzle flash is also centred there and hidden
        // until the first shot.
        UnityEngine.Vector2 sightCentre = UnityEngine.Vector2.zero;
        UnityEngine.Rect sightRect = guiSight.pixelInset;

        sightRect.center = sightCentre;
        guiSight.pixelInset = sightRect;

        UnityEngine.Vector2 muzzleCentre = UnityEngine.Vector2.zero;
        UnityEngine.Rect muzzleRect = guiMuzzle.pixelInset;

        muzzleRect.center = muzzleCentre;
        guiMuzzle.pixelInset = muzzleRect;

        guiMuzzle.enabled = false;

        // These half sizes set the drag clamp: on a 1280 px screen with a 160 px sight,
        // currentPos.x stays within plus or minus 560.
        halfSightWidth = guiSight.pixelInset.width * 0.5f;
        halfSightHeight = guiSight.pixelInset.height * 0.5f;
        halfWidth = LoopHandler.xWidth * 0.5f;
        halfHeight = LoopHandler.yHeight * 0.5f;

        currentPos = guiSight.pixelInset.center;

        // Clears any reload state left in the static fields and hides the reload icon with zero
        // scale, zero alpha and an inactive renderer.
        onReload = false;
        rotationCounter = 0;
        reloadBulletTransform.localEulerAngles = UnityEngine.Vector3.zero;
        reloadBulletTransform.localScale = UnityEngine.Vector3.zero;
        float alpha = 0;
        UnityEngine.Color color = reloadBulletRenderer.material.color;

        color.a = alpha;
        reloadBulletRenderer.material.color = color;
        reloadBulletRenderer.gameObject.SetActive(false);

        // The first enabled weapon flag picks the sight texture. Update repeats this check every
        // live frame, so a weapon switch changes the sight on the next frame.
        if (PlayerHandler.gunEnabled && guiSight.texture != gunSightTex)
            guiSight.texture = gunSightTex;
        else if (PlayerHandler.shotgunEnabled && guiSight.texture != shotgunSightTex)
            guiSight.texture = shotgunSightTex;
        else if (PlayerHandler.machinegunEnabled && guiSight.texture != machinegunSightTex)
            guiSight.texture = machinegunSightTex;

        // Uses the square sight height, so it must come after the sizing above.
        recoilPower = PlayerHandler.shootRecoil * guiSight.pixelInset.height * 0.7f;

        ResetTouchData();
    }

    /// <summary>
    /// Turns off Update and hides the sight. hideForPause stays true so that Enable can bring the
    /// UI back, and the touch latch is dropped so a held finger does not carry over.
    /// </summary>
    public virtual void Disable()
    {
        enabled = false;
        gameObject.SetActive(false);
        guiSight.enabled = false;
        hideForPause = true;

        ResetTouchData();
    }

    /// <summary>
    /// Reactivates the object and component and shows the sight again. Awake runs by hand if
    /// guiSight was never set, so the line below has a component to enable.
    /// </summary>
    public virtual void Enable()
    {
        enabled = true;
        gameObject.SetActive(true);

        if (guiSight == null)
            Awake();

        guiSight.enabled = true;
        hideForPause = false;
    }

    /// <summary>
    /// Puts both touch sentinels back to -1: no previous position and no latched finger.
    /// </summary>
    public virtual void ResetTouchData()
    {
        lastPosition.x = lastPosition.y = -1;
        lastFingerId = -1;
    }

    /// <summary>
    /// True only while a touch is latched. The desktop mouse path never sets lastFingerId, so this
    /// stays false on desktop.
    /// </summary>
    public virtual bool IsFingerDown()
    {
        return lastFingerId != -1;
    }

    /// <summary>
    /// Releases the latch only if the given finger is the one moving the sight. Any other id is
    /// ignored.
    /// </summary>
    public virtual void LatchedFinger(int fingerId)
    {
        if (lastFingerId == fingerId)
            ResetTouchData();
    }

    /// <summary>
    /// Each frame, either hides the UI for a pause or runs the live loop. The live loop aims the
    /// camera, applies recoil, animates the flash and reload icon, handles reload, switch and shoot
    /// requests, and finally reads input to move currentPos for the next frame.
    /// </summary>
    public virtual void Update()
    {
        // While paused, the sight, flash and reload icon are hidden once, and none of the gameplay
        // below runs.
        if (LoopHandler.gameInPause)
        {
            if (!hideForPause)
            {
                hideForPause = true;
                guiSight.enabled = false;
                guiMuzzle.enabled = false;
                reloadBulletRenderer.gameObject.SetActive(false);
            }
        }
        else
        {
            // First frame after a pause: the sight reappears, and the reload icon reappears only
            // if a reload was running. The flash stays hidden.
            if (hideForPause)
            {
                hideForPause = false;

                if (!guiSight.enabled)
                    guiSight.enabled = true;

                if (onReload)
                    reloadBulletRenderer.gameObject.SetActive(true);
            }
            // Clamping to 1/16 s keeps a long frame from jumping recoil, fades and reload spin. A
            // 0.2 s hitch advances them as if only 0.0625 s had passed.
            float deltaTime = UnityEngine.Time.deltaTime;

            if (deltaTime > 0.0625f) deltaTime = 0.0625f;
            // Everything below, including input, runs only while the player is alive. In other
            // states the sight freezes and the shot counters are untouched.
            if (PlayerHandler.state == PlayerHandler.LIVE)
            {
                shootTimer += deltaTime;

                // The angles come from last frame's final sight centre, recoil included, so recoil
                // also moves the camera. For example, centre (320, -180) on 1280x720 gives angleX
                // 5 and angleY -5.
                float angleX = guiSight.pixelInset.center.x * MAX_ANGLE / LoopHandler.xWidth;
                float angleY = guiSight.pixelInset.center.y * MAX_ANGLE / LoopHandler.yHeight;

                // Pitch is the negated vertical angle, so a sight below centre tilts the camera
                // down. Yaw follows the horizontal offset directly.
                rotVec.x = -angleY;
                rotVec.y = angleX;
                rotVec.z = 0;

                cameraTransform.localEulerAngles = rotVec;

                // The sight first returns to the dragged position. The recoil branches below then
                // add their counters to this base.
                UnityEngine.Rect sightRect = guiSight.pixelInset;

                sightRect.center = currentPos;
                guiSight.pixelInset = sightRect;

                float recoilPowerX = 0;
                float recoilPowerY = 0;

                // Kick rising: the counter grows by recoilUpSpeed * dt each frame. With
                // recoilPower 112 and 2080 px/s at 60 fps, it rises about 34.7 px per frame and
                // hits the cap on the fourth frame.
                if (recoilState == RECOIL_UP)
                {
                    recoilPowerY = recoilUpSpeed * deltaTime;
                    recoilDistanceCounterY += recoilPowerY;
                    float centreY = guiSight.pixelInset.center.y + recoilDistanceCounterY;
                    UnityEngine.Rect insetRect = guiSight.pixelInset;
                    UnityEngine.Vector2 insetVec = insetRect.center;

                    insetVec.y = centreY;
                    insetRect.center = insetVec;
                    guiSight.pixelInset = insetRect;

                    // This extra pitch lasts only until the next frame's localEulerAngles
                    // assignment, which rebuilds the rotation from the sight's raised position.
                    cameraTransform.Rotate(-recoilPower * 0.03f * deltaTime, 0, 0);

                    // Clamped to exactly recoilPower so the return phase starts from the full kick
                    // distance.
                    if (recoilDistanceCounterY >= recoilPower)
                    {
                        recoilDistanceCounterY = recoilPower;
                        recoilState = RECOIL_DOWN;
                    }
                }
                else if (recoilState == RECOIL_DOWN)
                {
                    // Kick returning at recoilDownSpeed. At 1040 px/s and 60 fps a 112 px kick
                    // takes about seven frames to come back.
                    recoilPowerY = recoilDownSpeed * deltaTime;
                    recoilDistanceCounterY -= recoilPowerY;
                    float centreY = guiSight.pixelInset.center.y + recoilDistanceCounterY;
                    UnityEngine.Rect insetRect = guiSight.pixelInset;
                    UnityEngine.Vector2 insetVec = insetRect.center;

                    insetVec.y = centreY;
                    insetRect.center = insetVec;
                    guiSight.pixelInset = insetRect;

                    cameraTransform.Rotate(recoilPower * 0.03f * deltaTime, 0, 0);

                    // Below zero the counter is clamped to 0 and recoil ends, so the sight settles
                    // exactly on currentPos.
                    if (recoilDistanceCounterY <= 0)
                    {
                        recoilDistanceCounterY = 0;
                        recoilState = NONE;
                    }
                }
                else
                {
                    // No vertical recoil, so the sight's y is just the dragged position.
                    float centreY = currentPos.y;
                    UnityEngine.Rect insetRect = guiSight.pixelInset;
                    UnityEngine.Vector2 insetVec = insetRect.center;

                    insetVec.y = centreY;
                    insetRect.center = insetVec;
                    guiSight.pixelInset = insetRect;
                }

                // Swing out to the left. The counter decreases to minus recoilPower at the down
                // speed while the camera yaws left.
                if (recoilHorizontalState == RECOIL_LEFT_ON)
                {
                    recoilPowerX = recoilDownSpeed * deltaTime;
                    recoilDistanceCounterX -= recoilPowerX;
                    float centreX = guiSight.pixelInset.center.x + recoilDistanceCounterX;
                    UnityEngine.Rect insetRect = guiSight.pixelInset;
                    UnityEngine.Vector2 insetVec = insetRect.center;

                    insetVec.x = centreX;
                    insetRect.center = insetVec;
                    guiSight.pixelInset = insetRect;

                    cameraTransform.Rotate(0, -recoilPower * 0.03f * deltaTime, 0);

                    // At full swing the state turns to LEFT_OFF, which brings the counter back to
                    // 0.
                    if (recoilDistanceCounterX <= -recoilPower)
                    {
                        recoilDistanceCounterX = -recoilPower;
                        recoilHorizontalState = RECOIL_LEFT_OFF;
                    }
                }
                else if (recoilHorizontalState == RECOIL_LEFT_OFF)
                {
                    // Swing back from the left until the counter reaches 0 again.
                    recoilPowerX = recoilDownSpeed * deltaTime;
                    recoilDistanceCounterX += recoilPowerX;
                    float centreX = guiSight.pixelInset.center.x + recoilDistanceCounterX;
                    UnityEngine.Rect insetRect = guiSight.pixelInset;
                    UnityEngine.Vector2 insetVec = insetRect.center;

                    insetVec.x = centreX;
                    insetRect.center = insetVec;
                    guiSight.pixelInset = insetRect;

                    cameraTransform.Rotate(0, recoilPower * 0.03f * deltaTime, 0);

                    if (recoilDistanceCounterX >= 0)
                    {
                        recoilDistanceCounterX = 0;
                        recoilHorizontalState = NONE;
                    }
                }
                else if (recoilHorizontalState == RECOIL_RIGHT_ON)
                {
                    // Mirror of the left swing: the counter grows to plus recoilPower.
                    recoilPowerX = recoilDownSpeed * deltaTime;
                    recoilDistanceCounterX += recoilPowerX;
                    float centreX = guiSight.pixelInset.center.x + recoilDistanceCounterX;
                    UnityEngine.Rect insetRect = guiSight.pixelInset;
                    UnityEngine.Vector2 insetVec = insetRect.center;

                    insetVec.x = centreX;
                    insetRect.center = insetVec;
                    guiSight.pixelInset = insetRect;

                    cameraTransform.Rotate(0, recoilPower * 0.03f * deltaTime, 0);

                    if (recoilDistanceCounterX >= recoilPower)
                    {
                        recoilDistanceCounterX = recoilPower;
                        recoilHorizontalState = RECOIL_RIGHT_OFF;
                    }
                }
                else if (recoilHorizontalState == RECOIL_RIGHT_OFF)
                {
                    // Return from the right swing until the counter reaches 0.
                    recoilPowerX = recoilDownSpeed * deltaTime;
                    recoilDistanceCounterX -= recoilPowerX;
                    float centreX = guiSight.pixelInset.center.x + recoilDistanceCounterX;
                    UnityEngine.Rect insetRect = guiSight.pixelInset;
                    UnityEngine.Vector2 insetVec = insetRect.center;

                    insetVec.x = centreX;
                    insetRect.center = insetVec;
                    guiSight.pixelInset = insetRect;

                    cameraTransform.Rotate(0, -recoilPower * 0.03f * deltaTime, 0);

                    if (recoilDistanceCounterX <= 0)
                    {
                        recoilDistanceCounterX = 0;
                        recoilHorizontalState = NONE;
                    }
                }
                else
                {
                    // No horizontal recoil, so the sight's x is just the dragged position.
                    float centreX = currentPos.x;
                    UnityEngine.Rect insetRect = guiSight.pixelInset;
                    UnityEngine.Vector2 insetVec = insetRect.center;

                    insetVec.x = centreX;
                    insetRect.center = insetVec;
                    guiSight.pixelInset = insetRect;
                }

                // Keeps the sight texture in step with the active weapon flags after a switch.
                if (PlayerHandler.gunEnabled && guiSight.texture != gunSightTex)
                    guiSight.texture = gunSightTex;
                else if (PlayerHandler.shotgunEnabled && guiSight.texture != shotgunSightTex)
                    guiSight.texture = shotgunSightTex;
                else if (PlayerHandler.machinegunEnabled && guiSight.texture != machinegunSightTex)
                    guiSight.texture = machinegunSightTex;

                // The flash hides once muzzleTimer passes the weapon's time to live. The timer
                // starts counting on the frame after the shot, because this check runs before the
                // shot code.
                if (guiMuzzle.enabled)
                {
                    muzzleTimer += deltaTime;

                    if (PlayerHandler.machinegunEnabled)
                    {
                        if (muzzleTimer >= MACHINEGUN_MUZZLE_TTL)
                        {
                            muzzleTimer = 0;
                            guiMuzzle.enabled = false;
                        }
                    }
                    else
                    {
                        if (muzzleTimer >= MUZZLE_TTL)
                        {
                            muzzleTimer = 0;
                            guiMuzzle.enabled = false;
                        }
                    }
                }

                // Not reloading: alpha and scale shrink at 7 per second, so a fully shown icon
                // vanishes in about 0.14 s. The renderer is turned off when the scale reaches 0.
                if (!onReload)
                {
                    if (reloadBulletRenderer.material.color.a > 0)
                    {
                        // For example, alpha 1 at dt 1/60 drops about 0.117 per frame. Any value
                        // that goes below 0 is set back to exactly 0.
                        float alpha = reloadBulletRenderer.material.color.a - 7f * deltaTime;
                        UnityEngine.Color color = reloadBulletRenderer.material.color;

                        color.a = alpha;
                        reloadBulletRenderer.material.color = color;

                        if (reloadBulletRenderer.material.color.a <= 0)
                        {
                            float clampedAlpha = 0;
                            UnityEngine.Color clampedColor = reloadBulletRenderer.material.color;

                            clampedColor.a = clampedAlpha;
                            reloadBulletRenderer.material.color = clampedColor;
                        }
                    }
                    
                    // The scale stays uniform on all axes. Only the x value is tracked and then
                    // copied to y and z.
                    tmpVec = reloadBulletTransform.localScale;

                    if (tmpVec.x > 0)
                    {
                        tmpVec.x -= 7f * deltaTime;

                        if (tmpVec.x <= 0)
                        {
                            tmpVec.x = 0;
                            reloadBulletRenderer.gameObject.SetActive(false);
                        }

                        tmpVec.y = tmpVec.z = tmpVec.x;

                        reloadBulletTransform.localScale = tmpVec;
                    }
                }
                else
                {
                    // Reloading: alpha and scale grow at 7 per second up to 1, mirroring the fade
                    // out.
                    if (reloadBulletRenderer.material.color.a < 1)
                    {
                        float alpha = reloadBulletRenderer.material.color.a + 7f * deltaTime;
                        UnityEngine.Color color = reloadBulletRenderer.material.color;

                        color.a = alpha;
                        reloadBulletRenderer.material.color = color;

                        if (reloadBulletRenderer.material.color.a >= 1)
                        {
                            float clampedAlpha = 1;
                            UnityEngine.Color clampedColor = reloadBulletRenderer.material.color;

                            clampedColor.a = clampedAlpha;
                            reloadBulletRenderer.material.color = clampedColor;
                        }

                        // The icon texture follows the weapon, but only while alpha is still below
                        // 1. After the fade in finishes, the texture stays as it was.
                        if (PlayerHandler.gunEnabled && reloadBulletRenderer.material.mainTexture != bulletsTypeTexList[0])
                            reloadBulletRenderer.material.mainTexture = bulletsTypeTexList[0];
                        else if (PlayerHandler.machinegunEnabled && reloadBulletRenderer.material.mainTexture != bulletsTypeTexList[1])
                            reloadBulletRenderer.material.mainTexture = bulletsTypeTexList[1];
                        else if (PlayerHandler.shotgunEnabled && reloadBulletRenderer.material.mainTexture != bulletsTypeTexList[2])
                            reloadBulletRenderer.material.mainTexture = bulletsTypeTexList[2];
                    }

                    tmpVec = reloadBulletTransform.localScale;

                    if (tmpVec.x < 1)
                    {
                        tmpVec.x += 7f * deltaTime;

                        if (tmpVec.x > 1)
                            tmpVec.x = 1;

                        tmpVec.y = tmpVec.z = tmpVec.x;

                        reloadBulletTransform.localScale = tmpVec;
                    }

                    // The icon spins shootReloadSpeed degrees per second. The reload takes 360
                    // divided by that speed, for example 1.44 s at the gun's 250.
                    float reloadPower = PlayerHandler.shootReloadSpeed * deltaTime;

                    reloadBulletTransform.Rotate(0, 0, reloadPower);
                    rotationCounter += reloadPower;

                    // A full turn ends the reload. The angle and counter go back to zero so the
                    // next reload starts upright.
                    if (rotationCounter >= 360)
                    {
                        onReload = false;
                        rotationCounter = 0;
                        reloadBulletTransform.localEulerAngles = UnityEngine.Vector3.zero;

                        // Only the active slot is refilled. maxShots is shared and reflects the
                        // currently selected weapon.
                        if (PlayerHandler.primaryEnabled)
                            PlayerHandler.primaryCurrentShots = PlayerHandler.maxShots;
                        else if (!PlayerHandler.primaryEnabled)
                            PlayerHandler.secondaryCurrentShots = PlayerHandler.maxShots;
                    }
                }

                // A manual reload starts only when the active slot is below maxShots and no reload
                // is running. The request flag is cleared only when a reload actually starts, so a
                // request made with a full magazine stays set.
                if (PlayerHandler.executeReloadAction)
                    if ((PlayerHandler.primaryEnabled && PlayerHandler.primaryCurrentShots < PlayerHandler.maxShots) ||
                        (!PlayerHandler.primaryEnabled && PlayerHandler.secondaryCurrentShots < PlayerHandler.maxShots))
                        if (!onReload)
                        {
                            onReload = true;
                            PlayerHandler.executeReloadAction = false;
                            reloadBulletRenderer.gameObject.SetActive(true);
                            AudioManager.PlaySoundFX(AudioManager.WPN_RELOAD);
                        }

                // Switching waits while a reload runs. The request flag stays set until the reload
                // ends, and then the switch happens.
                if (PlayerHandler.executeWpnSwitchAction && !onReload)
                {
                    // primaryEnabled is true while the primary slot is active, so this branch
                    // loads the secondary weapon's stats. The toggle at the end then makes the
                    // secondary slot active.
                    if (PlayerHandler.primaryEnabled)
                    {
                        // Each weapon sets exactly one of the three family flags and its stats.
                        // Within a family, higher tiers have a shorter shot interval, faster
                        // reload, less recoil and a higher critical value.
                        if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_1)
                        {
                            PlayerHandler.gunEnabled = true;
                            PlayerHandler.shotgunEnabled = false;
                            PlayerHandler.machinegunEnabled = false;

                            // maxShots changes only for upgrade state 1 or 2. Any other state
                            // leaves the previous weapon's maxShots in place.
                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 1)
                                PlayerHandler.maxShots = 5;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 2)
                                PlayerHandler.maxShots = 7;

                            // shootSpeedTTL is the minimum number of seconds between shots, and
                            // shootReloadSpeed is the reload spin speed in degrees per second.
                            PlayerHandler.shootSpeedTTL = 0.3f;
                            PlayerHandler.shootReloadSpeed = 250f;
                            PlayerHandler.shootDamage = 1;
                            PlayerHandler.shootRecoil = 1f;
                            PlayerHandler.shootCriticalHit = 20;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_2)
                        {
                            PlayerHandler.gunEnabled = true;
                            PlayerHandler.shotgunEnabled = false;
                            PlayerHandler.machinegunEnabled = false;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 1)
                                PlayerHandler.maxShots = 6;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 2)
                                PlayerHandler.maxShots = 8;

                            PlayerHandler.shootSpeedTTL = 0.28f;
                            PlayerHandler.shootReloadSpeed = 260f;
                            PlayerHandler.shootDamage = 1;
                            PlayerHandler.shootRecoil = 0.9f;
                            PlayerHandler.shootCriticalHit = 25;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_3)
                        {
                            PlayerHandler.gunEnabled = true;
                            PlayerHandler.shotgunEnabled = false;
                            PlayerHandler.machinegunEnabled = false;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 1)
                                PlayerHandler.maxShots = 7;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 2)
                                PlayerHandler.maxShots = 9;

                            PlayerHandler.shootSpeedTTL = 0.26f;
                            PlayerHandler.shootReloadSpeed = 270f;
                            PlayerHandler.shootDamage = 1;
                            PlayerHandler.shootRecoil = 0.8f;
                            PlayerHandler.shootCriticalHit = 30;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.GUN_4)
                        {
                            PlayerHandler.gunEnabled = true;
                            PlayerHandler.shotgunEnabled = false;
                            PlayerHandler.machinegunEnabled = false;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 1)
                                PlayerHandler.maxShots = 8;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 2)
                                PlayerHandler.maxShots = 10;

                            PlayerHandler.shootSpeedTTL = 0.24f;
                            PlayerHandler.shootReloadSpeed = 280f;
                            PlayerHandler.shootDamage = 1;
                            PlayerHandler.shootRecoil = 0.7f;
                            PlayerHandler.shootCriticalHit = 35;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_1)
                        {
                            // Shotguns set shootDamage 2 and the highest recoil of any weapon,
                            // from 2 down to 1.7.
                            PlayerHandler.gunEnabled = false;
                            PlayerHandler.shotgunEnabled = true;
                            PlayerHandler.machinegunEnabled = false;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 1)
                                PlayerHandler.maxShots = 3;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 2)
                                PlayerHandler.maxShots = 5;

                            PlayerHandler.shootSpeedTTL = 0.4f;
                            PlayerHandler.shootReloadSpeed = 200f;
                            PlayerHandler.shootDamage = 2;
                            PlayerHandler.shootRecoil = 2f;
                            PlayerHandler.shootCriticalHit = 10;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_2)
                        {
                            PlayerHandler.gunEnabled = false;
                            PlayerHandler.shotgunEnabled = true;
                            PlayerHandler.machinegunEnabled = false;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 1)
                                PlayerHandler.maxShots = 4;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 2)
                                PlayerHandler.maxShots = 6;

                            PlayerHandler.shootSpeedTTL = 0.38f;
                            PlayerHandler.shootReloadSpeed = 210f;
                            PlayerHandler.shootDamage = 2;
                            PlayerHandler.shootRecoil = 1.9f;
                            PlayerHandler.shootCriticalHit = 15;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_3)
                        {
                            PlayerHandler.gunEnabled = false;
                            PlayerHandler.shotgunEnabled = true;
                            PlayerHandler.machinegunEnabled = false;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 1)
                                PlayerHandler.maxShots = 5;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 2)
                                PlayerHandler.maxShots = 7;

                            PlayerHandler.shootSpeedTTL = 0.36f;
                            PlayerHandler.shootReloadSpeed = 220f;
                            PlayerHandler.shootDamage = 2;
                            PlayerHandler.shootRecoil = 1.8f;
                            PlayerHandler.shootCriticalHit = 20;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.SHOTGUN_4)
                        {
                            PlayerHandler.gunEnabled = false;
                            PlayerHandler.shotgunEnabled = true;
                            PlayerHandler.machinegunEnabled = false;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 1)
                                PlayerHandler.maxShots = 6;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 2)
                                PlayerHandler.maxShots = 8;

                            PlayerHandler.shootSpeedTTL = 0.34f;
                            PlayerHandler.shootReloadSpeed = 230f;
                            PlayerHandler.shootDamage = 2;
                            PlayerHandler.shootRecoil = 1.7f;
                            PlayerHandler.shootCriticalHit = 25;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_1)
                        {
                            // Machine guns have the shortest intervals (0.1 to 0.04 s) and the
                            // most shots (14 to 28). Their shots use a single ray and a horizontal
                            // swing.
                            PlayerHandler.gunEnabled = false;
                            PlayerHandler.shotgunEnabled = false;
                            PlayerHandler.machinegunEnabled = true;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 1)
                                PlayerHandler.maxShots = 14;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 2)
                                PlayerHandler.maxShots = 20;

                            PlayerHandler.shootSpeedTTL = 0.1f;
                            PlayerHandler.shootReloadSpeed = 200f;
                            PlayerHandler.shootDamage = 1;
                            PlayerHandler.shootRecoil = 0.4f;
                            PlayerHandler.shootCriticalHit = 5;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_2)
                        {
                            PlayerHandler.gunEnabled = false;
                            PlayerHandler.shotgunEnabled = false;
                            PlayerHandler.machinegunEnabled = true;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 1)
                                PlayerHandler.maxShots = 16;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 2)
                                PlayerHandler.maxShots = 22;

                            PlayerHandler.shootSpeedTTL = 0.08f;
                            PlayerHandler.shootReloadSpeed = 210f;
                            PlayerHandler.shootDamage = 1;
                            PlayerHandler.shootRecoil = 0.3f;
                            PlayerHandler.shootCriticalHit = 10;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_3)
                        {
                            PlayerHandler.gunEnabled = false;
                            PlayerHandler.shotgunEnabled = false;
                            PlayerHandler.machinegunEnabled = true;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 1)
                                PlayerHandler.maxShots = 18;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 2)
                                PlayerHandler.maxShots = 24;

                            PlayerHandler.shootSpeedTTL = 0.06f;
                            PlayerHandler.shootReloadSpeed = 220f;
                            PlayerHandler.shootDamage = 1;
                            PlayerHandler.shootRecoil = 0.2f;
                            PlayerHandler.shootCriticalHit = 15;
                        }
                        else if (LoopHandler.secondaryWeaponEquipped == PlayerHandler.MACHINEGUN_4)
                        {
                            PlayerHandler.gunEnabled = false;
                            PlayerHandler.shotgunEnabled = false;
                            PlayerHandler.machinegunEnabled = true;

                            if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 1)
                                PlayerHandler.maxShots = 20;
                            else if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 2)
                                PlayerHandler.maxShots = 28;

                            PlayerHandler.shootSpeedTTL = 0.04f;
                            PlayerHandler.shootReloadSpeed = 230f;
                            PlayerHandler.shootDamage = 1;
                            PlayerHandler.shootRecoil = 0.1f;
                            PlayerHandler.shootCriticalHit = 20;
                        }
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_1)
                    {
                        PlayerHandler.gunEnabled = true;
                        PlayerHandler.shotgunEnabled = false;
                        PlayerHandler.machinegunEnabled = false;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 1)
                            PlayerHandler.maxShots = 5;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_1] == 2)
                            PlayerHandler.maxShots = 7;

                        PlayerHandler.shootSpeedTTL = 0.3f;
                        PlayerHandler.shootReloadSpeed = 250f;
                        PlayerHandler.shootDamage = 1;
                        PlayerHandler.shootRecoil = 1f;
                        PlayerHandler.shootCriticalHit = 20;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_2)
                    {
                        PlayerHandler.gunEnabled = true;
                        PlayerHandler.shotgunEnabled = false;
                        PlayerHandler.machinegunEnabled = false;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 1)
                            PlayerHandler.maxShots = 6;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_2] == 2)
                            PlayerHandler.maxShots = 8;

                        PlayerHandler.shootSpeedTTL = 0.28f;
                        PlayerHandler.shootReloadSpeed = 260f;
                        PlayerHandler.shootDamage = 1;
                        PlayerHandler.shootRecoil = 0.9f;
                        PlayerHandler.shootCriticalHit = 25;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_3)
                    {
                        PlayerHandler.gunEnabled = true;
                        PlayerHandler.shotgunEnabled = false;
                        PlayerHandler.machinegunEnabled = false;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 1)
                            PlayerHandler.maxShots = 7;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_3] == 2)
                            PlayerHandler.maxShots = 9;

                        PlayerHandler.shootSpeedTTL = 0.26f;
                        PlayerHandler.shootReloadSpeed = 270f;
                        PlayerHandler.shootDamage = 1;
                        PlayerHandler.shootRecoil = 0.8f;
                        PlayerHandler.shootCriticalHit = 30;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.GUN_4)
                    {
                        PlayerHandler.gunEnabled = true;
                        PlayerHandler.shotgunEnabled = false;
                        PlayerHandler.machinegunEnabled = false;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 1)
                            PlayerHandler.maxShots = 8;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.GUN_4] == 2)
                            PlayerHandler.maxShots = 10;

                        PlayerHandler.shootSpeedTTL = 0.24f;
                        PlayerHandler.shootReloadSpeed = 280f;
                        PlayerHandler.shootDamage = 1;
                        PlayerHandler.shootRecoil = 0.7f;
                        PlayerHandler.shootCriticalHit = 35;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_1)
                    {
                        PlayerHandler.gunEnabled = false;
                        PlayerHandler.shotgunEnabled = true;
                        PlayerHandler.machinegunEnabled = false;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 1)
                            PlayerHandler.maxShots = 3;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_1] == 2)
                            PlayerHandler.maxShots = 5;

                        PlayerHandler.shootSpeedTTL = 0.4f;
                        PlayerHandler.shootReloadSpeed = 200f;
                        PlayerHandler.shootDamage = 2;
                        PlayerHandler.shootRecoil = 2f;
                        PlayerHandler.shootCriticalHit = 10;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_2)
                    {
                        PlayerHandler.gunEnabled = false;
                        PlayerHandler.shotgunEnabled = true;
                        PlayerHandler.machinegunEnabled = false;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 1)
                            PlayerHandler.maxShots = 4;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_2] == 2)
                            PlayerHandler.maxShots = 6;

                        PlayerHandler.shootSpeedTTL = 0.38f;
                        PlayerHandler.shootReloadSpeed = 210f;
                        PlayerHandler.shootDamage = 2;
                        PlayerHandler.shootRecoil = 1.9f;
                        PlayerHandler.shootCriticalHit = 15;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_3)
                    {
                        PlayerHandler.gunEnabled = false;
                        PlayerHandler.shotgunEnabled = true;
                        PlayerHandler.machinegunEnabled = false;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 1)
                            PlayerHandler.maxShots = 5;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_3] == 2)
                            PlayerHandler.maxShots = 7;

                        PlayerHandler.shootSpeedTTL = 0.36f;
                        PlayerHandler.shootReloadSpeed = 220f;
                        PlayerHandler.shootDamage = 2;
                        PlayerHandler.shootRecoil = 1.8f;
                        PlayerHandler.shootCriticalHit = 20;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.SHOTGUN_4)
                    {
                        PlayerHandler.gunEnabled = false;
                        PlayerHandler.shotgunEnabled = true;
                        PlayerHandler.machinegunEnabled = false;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 1)
                            PlayerHandler.maxShots = 6;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.SHOTGUN_4] == 2)
                            PlayerHandler.maxShots = 8;

                        PlayerHandler.shootSpeedTTL = 0.34f;
                        PlayerHandler.shootReloadSpeed = 230f;
                        PlayerHandler.shootDamage = 2;
                        PlayerHandler.shootRecoil = 1.7f;
                        PlayerHandler.shootCriticalHit = 25;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_1)
                    {
                        PlayerHandler.gunEnabled = false;
                        PlayerHandler.shotgunEnabled = false;
                        PlayerHandler.machinegunEnabled = true;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 1)
                            PlayerHandler.maxShots = 14;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_1] == 2)
                            PlayerHandler.maxShots = 20;

                        PlayerHandler.shootSpeedTTL = 0.1f;
                        PlayerHandler.shootReloadSpeed = 200f;
                        PlayerHandler.shootDamage = 1;
                        PlayerHandler.shootRecoil = 0.4f;
                        PlayerHandler.shootCriticalHit = 5;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_2)
                    {
                        PlayerHandler.gunEnabled = false;
                        PlayerHandler.shotgunEnabled = false;
                        PlayerHandler.machinegunEnabled = true;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 1)
                            PlayerHandler.maxShots = 16;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_2] == 2)
                            PlayerHandler.maxShots = 22;

                        PlayerHandler.shootSpeedTTL = 0.08f;
                        PlayerHandler.shootReloadSpeed = 210f;
                        PlayerHandler.shootDamage = 1;
                        PlayerHandler.shootRecoil = 0.3f;
                        PlayerHandler.shootCriticalHit = 10;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_3)
                    {
                        PlayerHandler.gunEnabled = false;
                        PlayerHandler.shotgunEnabled = false;
                        PlayerHandler.machinegunEnabled = true;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 1)
                            PlayerHandler.maxShots = 18;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_3] == 2)
                            PlayerHandler.maxShots = 24;

                        PlayerHandler.shootSpeedTTL = 0.06f;
                        PlayerHandler.shootReloadSpeed = 220f;
                        PlayerHandler.shootDamage = 1;
                        PlayerHandler.shootRecoil = 0.2f;
                        PlayerHandler.shootCriticalHit = 15;
                    }
                    else if (LoopHandler.primaryWeaponEquipped == PlayerHandler.MACHINEGUN_4)
                    {
                        PlayerHandler.gunEnabled = false;
                        PlayerHandler.shotgunEnabled = false;
                        PlayerHandler.machinegunEnabled = true;

                        if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 1)
                            PlayerHandler.maxShots = 20;
                        else if (LoopHandler.weaponsUpgradeState[PlayerHandler.MACHINEGUN_4] == 2)
                            PlayerHandler.maxShots = 28;

                        PlayerHandler.shootSpeedTTL = 0.04f;
                        PlayerHandler.shootReloadSpeed = 230f;
                        PlayerHandler.shootDamage = 1;
                        PlayerHandler.shootRecoil = 0.1f;
                        PlayerHandler.shootCriticalHit = 20;
                    }

                    // Recoil distance follows the new weapon's shootRecoil. This runs even when no
                    // weapon in the table matched.
                    recoilPower = PlayerHandler.shootRecoil * guiSight.pixelInset.height * 0.7f;
                    PlayerHandler.executeWpnSwitchAction = false;
                    // Flipping the slot after loading stats keeps primaryEnabled pointing at the
                    // slot whose weapon is now active.
                    PlayerHandler.primaryEnabled = !PlayerHandler.primaryEnabled;
                }

                // No shot of either kind fires during a reload.
                if (!onReload)
                {
                    // While holy arrows are active, they replace normal shots entirely. Shot
                    // counters, muzzle flash and recoil are left alone.
                    if (PlayerHandler.holyArrowActive)
                    {
                        PlayerHandler.holyArrowTimer += deltaTime;

                        if (PlayerHandler.holyArrowNumShoots > 0)
                        {
                            if (PlayerHandler.executeShootAction)
                            {
                                // Arrows fire no more often than holyArrowTimerTTL. The timer
                                // counts up every frame while arrows are active and goes back to 0
                                // when an arrow fires.
                                if (PlayerHandler.holyArrowTimer >= PlayerHandler.holyArrowTimerTTL)
                                {
                                    // The request is consumed before the pool search. If no arrow
                                    // is free, the tap fires nothing and the arrow count is
                                    // unchanged.
                                    PlayerHandler.executeShootAction = false;

                                    for (int i = 0; i < UnityScript.Lang.Extensions.get_length(PlayerHandler.holyArrowShootsPool); i++)
                                        if (PlayerHandler.holyArrowShootsPool[i].isFree)
                                        {
                                            // The arrow starts from the camera ray through the
                                            // sight centre, converted from inset coordinates to
                                            // screen pixels.
                                            basePos = new UnityEngine.Vector2(guiSight.pixelInset.center.x + halfWidth,
                                                                    guiSight.pixelInset.center.y + halfHeight);

                                            ray = UnityEngine.Camera.main.ScreenPointToRay(basePos);

                                            PlayerHandler.holyArrowShootsPool[i].InitElement(ray.origin.x, ray.origin.y, ray.origin.z, ray.direction);
                                            PlayerHandler.holyArrowNumShoots--;

                                            // When the last arrow fires, the power turns off and
                                            // the count refills for its next use.
                                            if (PlayerHandler.holyArrowNumShoots == 0)
                                            {
                                                PlayerHandler.holyArrowActive = false;
                                                PlayerHandler.holyArrowNumShoots = PlayerHandler.holyArrowMaxShoots;
                                            }

                                            PlayerHandler.holyArrowTimer = 0;
                                            AudioManager.PlaySoundFX(AudioManager.POW_HOLY_ARROWS);
                                            AudioManager.PlaySoundFX(AudioManager.WPN_GUN_SHOOT);
                                            break;
                                        }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A shot needs a request, shootTimer at least shootSpeedTTL and ammo in
                        // the active slot. Only one shot fires per frame and the timer resets to
                        // 0, so a 0.04 s weapon at 60 fps fires every third frame.
                        if (PlayerHandler.executeShootAction && !(shootTimer < PlayerHandler.shootSpeedTTL) &&
                            ((PlayerHandler.primaryEnabled && PlayerHandler.primaryCurrentShots > 0) ||
                             (!PlayerHandler.primaryEnabled && PlayerHandler.secondaryCurrentShots > 0)))
                                {
                                    // The request is consumed only when a shot fires. A tap made
                                    // during the shot interval stays pending until the timer
                                    // allows it.
                                    PlayerHandler.executeShootAction = false;

                                    // Gun and shotgun flashes keep a single texture. The machine
                                    // gun cycles through its three frames, one per shot.
                                    if (PlayerHandler.gunEnabled && guiMuzzle.texture != gunMuzzleTex)
                                        guiMuzzle.texture = gunMuzzleTex;
                                    else if (PlayerHandler.shotgunEnabled && guiMuzzle.texture != shotgunMuzzleTex)
                                        guiMuzzle.texture = shotgunMuzzleTex;
                                    else if (PlayerHandler.machinegunEnabled)
                                    {
                                        if (guiMuzzle.texture == machinegunMuzzleTex1)
                                            guiMuzzle.texture = machinegunMuzzleTex2;
                                        else if (guiMuzzle.texture == machinegunMuzzleTex2)
                                            guiMuzzle.texture = machinegunMuzzleTex3;
                                        else
                                            guiMuzzle.texture = machinegunMuzzleTex1;

                                        // Machine gun and gun flashes are twice the sight height
                                        // square, so a 160 px sight gives a 320 px flash.
                                        float flashSize = guiSight.pixelInset.height * 2;
                                        UnityEngine.Rect insetRect = guiMuzzle.pixelInset;

                                        insetRect.width = flashSize;
                                        guiMuzzle.pixelInset = insetRect;

                                        insetRect = guiMuzzle.pixelInset;
                                        insetRect.height = flashSize;
                                        guiMuzzle.pixelInset = insetRect;
                                    }

                                    if (PlayerHandler.gunEnabled)
                                    {
                                        float flashSize = guiSight.pixelInset.height * 2;
                                        UnityEngine.Rect insetRect = guiMuzzle.pixelInset;

                                        insetRect.width = flashSize;
                                        guiMuzzle.pixelInset = insetRect;

                                        insetRect = guiMuzzle.pixelInset;
                                        insetRect.height = flashSize;
                                        guiMuzzle.pixelInset = insetRect;
                                    }
                                    else if (PlayerHandler.shotgunEnabled)
                                    {
                                        // The shotgun flash is four times the sight height, 640 px
                                        // for a 160 px sight.
                                        float flashSize = guiSight.pixelInset.height * 4;
                                        UnityEngine.Rect insetRect = guiMuzzle.pixelInset;

                                        insetRect.width = flashSize;
                                        guiMuzzle.pixelInset = insetRect;

                                        insetRect = guiMuzzle.pixelInset;
                                        insetRect.height = flashSize;
                                        guiMuzzle.pixelInset = insetRect;
                                    }

                                    // The flash is centred on the sight's current centre, recoil
                                    // included. Its timer then starts on the next frame.
                                    UnityEngine.Vector2 insetVec = guiSight.pixelInset.center;
                                    UnityEngine.Rect muzzleRect = guiMuzzle.pixelInset;

                                    muzzleRect.center = insetVec;
                                    guiMuzzle.pixelInset = muzzleRect;
                                    guiMuzzle.enabled = true;
                                    // Each shot restarts the interval and the vertical kick.
                                    // Resetting both counters also restarts a horizontal swing
                                    // that is still in progress from zero.
                                    shootTimer = 0;
                                    recoilState = RECOIL_UP;
                                    recoilDistanceCounterY = recoilDistanceCounterX = 0;

                                    if (PlayerHandler.machinegunEnabled)
                                        if (recoilHorizontalState == NONE)
                                        {
                                            // Range with integer bounds excludes the maximum, so
                                            // this gives 0 or 1: left or right with equal chance.
                                            int random = UnityEngine.Random.Range(0, 2);

                                            if (random == 0)
                                                recoilHorizontalState = RECOIL_LEFT_ON;
                                            else
                                                recoilHorizontalState = RECOIL_RIGHT_ON;
                                        }

                                    // Ammo comes off the active slot. Reaching 0 plays the empty
                                    // sound, and the next shot request then starts an automatic
                                    // reload.
                                    if (PlayerHandler.primaryEnabled)
                                    {
                                        PlayerHandler.primaryCurrentShots--;

                                        if (PlayerHandler.primaryCurrentShots <= 0)
                                        {
                                            PlayerHandler.primaryCurrentShots = 0;
                                            AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
                                        }

                                        if (PlayerHandler.gunEnabled)
                                            AudioManager.PlaySoundFX(AudioManager.WPN_GUN_SHOOT);
                                        else if (PlayerHandler.shotgunEnabled)
                                            AudioManager.PlaySoundFX(AudioManager.WPN_SHOTGUN_SHOOT);
                                        else if (PlayerHandler.machinegunEnabled)
                                            AudioManager.PlaySoundFX(AudioManager.WPN_MACHINEGUN_SHOOT);
                                    }
                                    else if (!PlayerHandler.primaryEnabled)
                                    {
                                        PlayerHandler.secondaryCurrentShots--;

                                        if (PlayerHandler.secondaryCurrentShots <= 0)
                                        {
                                            PlayerHandler.secondaryCurrentShots = 0;
                                            AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
                                        }

                                        if (PlayerHandler.gunEnabled)
                                            AudioManager.PlaySoundFX(AudioManager.WPN_GUN_SHOOT);
                                        else if (PlayerHandler.shotgunEnabled)
                                            AudioManager.PlaySoundFX(AudioManager.WPN_SHOTGUN_SHOOT);
                                        else if (PlayerHandler.machinegunEnabled)
                                            AudioManager.PlaySoundFX(AudioManager.WPN_MACHINEGUN_SHOOT);
                                    }

                                    // Gun and shotgun cast five rays per shot, and the machine gun
                                    // casts one ray through the centre.
                                    int numShoots = 1;

                                    if (PlayerHandler.shotgunEnabled || PlayerHandler.gunEnabled)
                                        numShoots = 5;

                                    for (int i = 0; i < numShoots; i++)
                                    {
                                        // Ray 0 goes through the sight centre. For a 160 px sight
                                        // centred on a 1280x720 screen that is pixel (640, 360).
                                        if (i == 0)
                                        {
                                            basePos.x = guiSight.pixelInset.center.x + halfWidth;
                                            basePos.y = guiSight.pixelInset.center.y + halfHeight;
                                        }
                                        else if (i == 1)
                                        {
                                            // Shotgun rays 1 to 4 sit at a quarter of the sight
                                            // size on each diagonal. In the example, ray 1 goes
                                            // through (600, 400), up and to the left, because
                                            // screen y grows upward.
                                            if (PlayerHandler.shotgunEnabled)
                                            {
                                                basePos.x = guiSight.pixelInset.center.x -
                                                    guiSight.pixelInset.width * 0.25f + halfWidth;
                                                basePos.y = guiSight.pixelInset.center.y +
                                                    guiSight.pixelInset.height * 0.25f + halfHeight;
                                            }
                                            else if (PlayerHandler.gunEnabled)
                                            {
                                                // Gun rays use a tenth of the sight size, a tight
                                                // cluster. In the example, ray 1 goes through (624,
                                                // 376).
                                                basePos.x = guiSight.pixelInset.center.x -
                                                    guiSight.pixelInset.width * 0.1f + halfWidth;
                                                basePos.y = guiSight.pixelInset.center.y +
                                                    guiSight.pixelInset.height * 0.1f + halfHeight;
                                            }
                                        }
                                        else if (i == 2)
                                        {
                                            if (PlayerHandler.shotgunEnabled)
                                            {
                                                basePos.x = guiSight.pixelInset.center.x +
                                                    guiSight.pixelInset.width * 0.25f + halfWidth;
                                                basePos.y = guiSight.pixelInset.center.y +
                                                    guiSight.pixelInset.height * 0.25f + halfHeight;
                                            }
                                            else if (PlayerHandler.gunEnabled)
                                            {
                                                basePos.x = guiSight.pixelInset.center.x +
                                                    guiSight.pixelInset.width * 0.1f + halfWidth;
                                                basePos.y = guiSight.pixelInset.center.y +
                                                    guiSight.pixelInset.height * 0.1f + halfHeight;
                                            }
                                        }
                                        else if (i == 3)
                                        {
                                            // Rays 3 and 4 mirror rays 1 and 2 below the centre,
                                            // giving the four diagonal corners.
                                            if (PlayerHandler.shotgunEnabled)
                                            {
                                                basePos.x = guiSight.pixelInset.center.x -
                                                    guiSight.pixelInset.width * 0.25f + halfWidth;
                                                basePos.y = guiSight.pixelInset.center.y -
                                                    guiSight.pixelInset.height * 0.25f + halfHeight;
                                            }
                                            else if (PlayerHandler.gunEnabled)
                                            {
                                                basePos.x = guiSight.pixelInset.center.x -
                                                    guiSight.pixelInset.width * 0.1f + halfWidth;
                                                basePos.y = guiSight.pixelInset.center.y -
                                                    guiSight.pixelInset.height * 0.1f + halfHeight;
                                            }
                                        }
                                        else if (i == 4)
                                        {
                                            if (PlayerHandler.shotgunEnabled)
                                            {
                                                basePos.x = guiSight.pixelInset.center.x +
                                                    guiSight.pixelInset.width * 0.25f + halfWidth;
                                                basePos.y = guiSight.pixelInset.center.y -
                                                    guiSight.pixelInset.height * 0.25f + halfHeight;
                                            }
                                            else if (PlayerHandler.gunEnabled)
                                            {
                                                basePos.x = guiSight.pixelInset.center.x +
                                                    guiSight.pixelInset.width * 0.1f + halfWidth;
                                                basePos.y = guiSight.pixelInset.center.y -
                                                    guiSight.pixelInset.height * 0.1f + halfHeight;
                                            }
                                        }

                                        ray = UnityEngine.Camera.main.ScreenPointToRay(basePos);

                                        float distance;

                                        // Shotgun outer rays reach only 7 units. The centre ray
                                        // and all gun and machine gun rays reach 25.
                                        if (PlayerHandler.shotgunEnabled && i != 0)
                                            distance = 7;
                                        else
                                            distance = 25;


                                        // Only the nearest collider on the masked layers counts.
                                        // Which branch runs depends on a BodyPartHandler first and
                                        // then on the hit object's layer.
                                        if (UnityEngine.Physics.Raycast(ray, out hit, distance, layerMask))
                                        {
                                            UnityEngine.Transform hitTransform = hit.collider.transform;
                                            BodyPartHandler bodyPartScript = (BodyPartHandler)hitTransform.GetComponent(typeof(BodyPartHandler));

                                            if (bodyPartScript != null)
                                            {
                                                // A body part hit is reported to its handler, and a
                                                // free pooled blood effect plays at the hit point.
                                                bodyPartScript.SetBodyPartHit();

                                                for (int h = 0; h < UnityScript.Lang.Extensions.get_length(bloodHitPool); h++)
                                                    if (!bloodHitPool[h].isPlaying)
                                                    {
                                                        bloodHitPool[h].transform.position = hit.point;
                                                        bloodHitPool[h].Play();
                                                        break;
                                                    }

                                                AudioManager.PlaySoundFX(AudioManager.ENEMY_SMASH);

                                                // The gun stops casting after its first body part
                                                // hit, so its five rays land at most one enemy hit.
                                                // Other hit kinds do not end the loop, and shotgun
                                                // rays all continue.
                                                if (PlayerHandler.gunEnabled)
                                                    break;
                                            }
                                            else if (hitTransform.gameObject.layer == StageHandler.MAIDEN_TARGET)
                                            {
                                                // The hit collider sits under a MaidenHandler. The
                                                // code climbs parents from the hit object up to the
                                                // first one on the MAIDEN_RANGE layer.
                                                UnityEngine.Transform parentTransform = hitTransform;

                                                while (parentTransform.gameObject.layer != StageHandler.MAIDEN_RANGE)
                                                    parentTransform = parentTransform.parent;

                                                MaidenHandler maidenScript = (MaidenHandler)parentTransform.GetComponent(typeof(MaidenHandler));

                                                // Each ray that hits the maiden takes 3 hp directly.
                                                maidenScript.hp -= 3;

                                                for (int h = 0; h < UnityScript.Lang.Extensions.get_length(bloodHitPool); h++)
                                                    if (!bloodHitPool[h].isPlaying)
                                                    {
                                                        bloodHitPool[h].transform.position = hit.point;
                                                        bloodHitPool[h].Play();
                                                        break;
                                                    }

                                                AudioManager.PlaySoundFX(AudioManager.ENEMY_SMASH);
                                            }
                                            else if (hitTransform.gameObject.layer == StageHandler.KIT)
                                            {
                                                // Shooting a kit marks it as obtained on its
                                                // BonusHandler.
                                                BonusHandler bonusHandler = (BonusHandler)hitTransform.GetComponent(typeof(BonusHandler));

                                                bonusHandler.kitObtained = true;
                                            }
                                            else if (hitTransform.gameObject.layer == StageHandler.ENEMY_SHOOT)
                                            {
                                                // A hit on an enemy projectile sets its KnifeHandler
                                                // state to DEAD.
                                                KnifeHandler knifeHandler = (KnifeHandler)hitTransform.GetComponent(typeof(KnifeHandler));

                                                knifeHandler.state = KnifeHandler.DEAD;
                                                AudioManager.PlaySoundFX(AudioManager.PLAYER_KNIFE_HIT);
                                            }
                                        }
                                    }
                                }
                                else if (PlayerHandler.executeShootAction)
                                    if ((PlayerHandler.primaryEnabled && PlayerHandler.primaryCurrentShots == 0) ||
                                        (!PlayerHandler.primaryEnabled && PlayerHandler.secondaryCurrentShots == 0))
                                    {
                                        // A shot request with an empty active slot starts a reload
                                        // instead. Because of the shootTimer condition above, an
                                        // empty slot still waits out the shot interval first.
                                        onReload = true;
                                        PlayerHandler.executeShootAction = false;
                                        reloadBulletRenderer.gameObject.SetActive(true);
                                        AudioManager.PlaySoundFX(AudioManager.WPN_RELOAD);
                                    }
                    }
                }

                // Input runs after aiming and shooting, so this frame's movement shows from the
                // next frame on.
                if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_DESKTOP)
                {
                    // Releasing the button clears the previous position, so the next drag starts
                    // without a jump.
                    if (UnityEngine.Input.GetMouseButtonUp(0))
                        ResetTouchData();
                    else if (UnityEngine.Input.GetMouseButton(0))
                    {
                        UnityEngine.Vector2 fingerPos = UnityEngine.Input.mousePosition;

                        // The mouse moves the sight one to one, without the sensitivity factor.
                        if (lastPosition.x != -1)
                        {
                            moveDir = fingerPos - lastPosition;
                            currentPos += moveDir;
                        }
                        lastPosition = fingerPos;

                        // The clamp keeps the whole sight on screen. On 1280x720 with a 160 px
                        // sight, x stays within plus or minus 560 and y within plus or minus 280.
                        if (currentPos.x < -halfWidth + halfSightWidth)
                            currentPos.x = -halfWidth + halfSightWidth;
                        else if (currentPos.x > halfWidth - halfSightWidth)
                            currentPos.x = halfWidth - halfSightWidth;

                        if (currentPos.y < -halfHeight + halfSightHeight)
                            currentPos.y = -halfHeight + halfSightHeight;
                        else if (currentPos.y > halfHeight - halfSightHeight)
                            currentPos.y = halfHeight - halfSightHeight;
                    }
                }
                else
                {
                    int touchCount = UnityEngine.Input.touchCount;

                    // With no touches, the latch is dropped, so the next touch to arrive takes
                    // over.
                    if (touchCount == 0)
                        ResetTouchData();
                    else
                        for (int i = 0; i < touchCount; i++)
                        {
                            UnityEngine.Touch touch = UnityEngine.Input.GetTouch(i);
                            UnityEngine.Vector2 fingerPos = touch.position;
                            bool validTouch = true;

                            // With no finger latched, the first touch examined is latched and its
                            // position recorded, so its first movement step is zero.
                            if (validTouch && lastFingerId == -1)
                            {
                                lastFingerId = touch.fingerId;
                                lastPosition = fingerPos;
                            }

                            if (lastFingerId == touch.fingerId)
                            {
                                // When the latched finger lifts or is cancelled, the latch is
                                // released and the loop stops, so other touches are not examined
                                // until the next frame.
                                if (touch.phase == UnityEngine.TouchPhase.Ended ||
                                    touch.phase == UnityEngine.TouchPhase.Canceled)
                                {
                                    ResetTouchData();
                                    break;
                                }

                                if (lastPosition.x != -1)
                                {
                                    moveDir = fingerPos - lastPosition;
                                    // Touch drag is scaled by mobileSensibility. A 10 px finger
                                    // move at 2.853 shifts the sight by about 28.5 px.
                                    currentPos += (moveDir * mobileSensibility);
                                }
                                lastPosition = fingerPos;
                            }

                            // Same on-screen clamp as the mouse path, applied after each touch is
                            // examined.
                            if (currentPos.x < -halfWidth + halfSightWidth)
                                currentPos.x = -halfWidth + halfSightWidth;
                            else if (currentPos.x > halfWidth - halfSightWidth)
                                currentPos.x = halfWidth - halfSightWidth;

                            if (currentPos.y < -halfHeight + halfSightHeight)
                                currentPos.y = -halfHeight + halfSightHeight;
                            else if (currentPos.y > halfHeight - halfSightHeight)
                                currentPos.y = halfHeight - halfSightHeight;
                        }
                }
            }
        }
    }

    /// <summary>
    /// The blood effects are static and live under the stage effects object, so they are
    /// deactivated here. The next Awake reactivates them if they still exist.
    /// </summary>
    public virtual void OnDestroy()
    {
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(bloodHitPool); i++)
            bloodHitPool[i].gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
