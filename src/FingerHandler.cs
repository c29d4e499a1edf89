/*
 * Animates a finger hint through a looping cycle of four swipes, each starting after a one-second
 * pause. In each phase the finger is shown and moves 0.15 units from its start at 0.3 units per
 * second. It is then hidden and snapped back, and the next phase begins. The arrow and text
 * renderers of each phase are switched on and stay on, so the hints build up until Awake or
 * OnBecomeActive hides them all again. Init enables the component. Clear disables it and restarts
 * the cycle at its first phase, leaving timer and position as they are.
 */
using System;

[Serializable]
public class FingerHandler : UnityEngine.MonoBehaviour
{
    private UnityEngine.Vector3 defaultPos = UnityEngine.Vector3.zero;
    /// <summary>
    /// Current phase. The phases run in the order SLIDE_LEFT (+x), SLIDE_RIGHT (-x), SLIDE_UP (+y),
    /// SLIDE_DOWN (-y) and then wrap around.
    /// </summary>
    private int slideAnimState = SLIDE_LEFT;
    /// <summary>
    /// Seconds since the current phase began; a phase moves the finger only once this reaches 1.
    /// </summary>
    private float timer = 0f;
    private UnityEngine.Transform eTransform;
    private UnityEngine.MeshRenderer eRenderer;
    public UnityEngine.MeshRenderer leftArrowRenderer;
    public UnityEngine.MeshRenderer rightArrowRenderer;
    public UnityEngine.MeshRenderer upArrowRenderer;
    public UnityEngine.MeshRenderer downArrowRenderer;
    public UnityEngine.MeshRenderer leftTextRenderer;
    public UnityEngine.MeshRenderer rightTextRenderer;
    public UnityEngine.MeshRenderer upTextRenderer;
    public UnityEngine.MeshRenderer downTextRenderer;
    [NonSerialized]
    public static int SLIDE_LEFT = 0;
    [NonSerialized]
    public static int SLIDE_RIGHT = 1;
    [NonSerialized]
    public static int SLIDE_UP = 2;
    [NonSerialized]
    public static int SLIDE_DOWN = 3;

    public virtual void Awake()
    {
        eTransform = transform;
        eRenderer = (UnityEngine.MeshRenderer) renderer;
        // The world position is stored rather than the local one, because Update moves
        // eTransform.position and compares against it.
        defaultPos = eTransform.position;
        // Starting at 0.5 makes the first swipe begin after half a second instead of a full one.
        timer = 0.5f;
        eRenderer.enabled = false;
        leftArrowRenderer.enabled = false;
        rightArrowRenderer.enabled = false;
        upArrowRenderer.enabled = false;
        downArrowRenderer.enabled = false;
        leftTextRenderer.enabled = false;
        rightTextRenderer.enabled = false;
        upTextRenderer.enabled = false;
        downTextRenderer.enabled = false;
    }

    /// <summary>
    /// Repeats Awake's reset without caching. slideAnimState is left untouched, so the cycle
    /// carries on from whichever phase it was in.
    /// </summary>
    public virtual void OnBecomeActive()
    {
        timer = 0.5f;
        eRenderer.enabled = false;
        leftArrowRenderer.enabled = false;
        rightArrowRenderer.enabled = false;
        upArrowRenderer.enabled = false;
        downArrowRenderer.enabled = false;
        leftTextRenderer.enabled = false;
        rightTextRenderer.enabled = false;
        upTextRenderer.enabled = false;
        downTextRenderer.enabled = false;
    }

    public virtual void Init()
    {
         enabled = true;
    }

    public virtual void Update()
    {
        float deltaTime = UnityEngine.Time.deltaTime;
        if (deltaTime > 0.0625f)
        {
            deltaTime = 0.0625f;
        }
        // The timer keeps counting while the finger moves and is set back to zero when a phase
        // ends, which gives the next phase its one-second pause.
        timer += deltaTime;
        float stopPos;
        UnityEngine.Vector3 position;
        UnityEngine.Vector3 resetPos;
        if ((slideAnimState == SLIDE_LEFT) && (timer >= 1))
        {
            // This check makes the renderers switch on only on the first moving frame of a phase,
            // since the finger is hidden again when the phase ends.
            if (!eRenderer.enabled)
            {
                eRenderer.enabled = true;
                leftArrowRenderer.enabled = true;
                leftTextRenderer.enabled = true;
            }
            stopPos = defaultPos.x + 0.15f;
            position = eTransform.position;
            // At 0.3 units per second the 0.15-unit move takes about 0.5 s, so each phase lasts
            // about 1.5 s including its pause.
            position.x = eTransform.position.x + (deltaTime * 0.3f);
            eTransform.position = position;
            if (eTransform.position.x >= stopPos)
            {
                // The finger is hidden before it snaps back, so the jump to defaultPos is not
                // seen; the arrow and text stay visible.
                eRenderer.enabled = false;
                resetPos = eTransform.position;
                resetPos.x = defaultPos.x;
                eTransform.position = resetPos;
                slideAnimState = SLIDE_RIGHT;
                timer = 0f;
            }
        }
        else
        {
            if ((slideAnimState == SLIDE_RIGHT) && (timer >= 1))
            {
                if (!eRenderer.enabled)
                {
                    eRenderer.enabled = true;
                    rightArrowRenderer.enabled = true;
                    rightTextRenderer.enabled = true;
                }
                stopPos = defaultPos.x - 0.15f;
                position = eTransform.position;
                position.x = eTransform.position.x - (deltaTime * 0.3f);
                eTransform.position = position;
                if (eTransform.position.x <= stopPos)
                {
                    eRenderer.enabled = false;
                    resetPos = eTransform.position;
                    resetPos.x = defaultPos.x;
                    eTransform.position = resetPos;
                    slideAnimState = SLIDE_UP;
                    timer = 0f;
                }
            }
            else
            {
                if ((slideAnimState == SLIDE_UP) && (timer >= 1))
                {
                    if (!eRenderer.enabled)
                    {
                        eRenderer.enabled = true;
                        upArrowRenderer.enabled = true;
                        upTextRenderer.enabled = true;
                    }
                    stopPos = defaultPos.y + 0.15f;
                    position = eTransform.position;
                    position.y = eTransform.position.y + (deltaTime * 0.3f);
                    eTransform.position = position;
                    if (eTransform.position.y >= stopPos)
                    {
                        eRenderer.enabled = false;
                        resetPos = eTransform.position;
                        resetPos.y = defaultPos.y;
                        eTransform.position = resetPos;
                        slideAnimState = SLIDE_DOWN;
                        timer = 0f;
                    }
                }
                else
                {
                    if ((slideAnimState == SLIDE_DOWN) && (timer >= 1))
                    {
                        if (!eRenderer.enabled)
                        {
                            eRenderer.enabled = true;
                            downArrowRenderer.enabled = true;
                            downTextRenderer.enabled = true;
                        }
                        stopPos = defaultPos.y - 0.15f;
                        position = eTransform.position;
                        position.y = eTransform.position.y - (deltaTime * 0.3f);
                        eTransform.position = position;
                        if (eTransform.position.y <= stopPos)
                        {
                            eRenderer.enabled = false;
                            resetPos = eTransform.position;
                            resetPos.y = defaultPos.y;
                            eTransform.position = resetPos;
                            // The last phase wraps to SLIDE_LEFT, so the demo loops until Clear
                            // disables the component.
                            slideAnimState = SLIDE_LEFT;
                            timer = 0f;
                        }
                    }
                }
            }
        }
    }

    public virtual void Clear()
    {
        enabled = false;
        slideAnimState = SLIDE_LEFT;
    }

    public virtual void Main()
    {
    }
}
