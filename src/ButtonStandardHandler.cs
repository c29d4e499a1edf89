/*
 * Plays a short press effect on a button. Init sets the PRESSED state and the effect type and
 * plays a sound through AudioManager. Update then either fades the material colour toward
 * pressedColor or shrinks the scale to 70%, and marks the button WAITING. On the next frame it
 * calls Clear, which restores colour and scale and disables the component. Awake must run before
 * Init, because it caches the renderer, transform, base colour and base scale.
 */
using System;

[Serializable]
public class ButtonStandardHandler : UnityEngine.MonoBehaviour
{
    [UnityEngine.HideInInspector]
    public int state = RELEASED;
    private int graphicFxType = COLOR_CHANGE;
    public bool fixColor;
    public UnityEngine.Color pressedColor = UnityEngine.Color.cyan;
    public UnityEngine.Color baseColor = UnityEngine.Color.white;
    private float changeColorTimer = 0f;
    private UnityEngine.Vector3 baseScale = UnityEngine.Vector3.zero;
    private UnityEngine.MeshRenderer buttonRenderer;
    private UnityEngine.Transform buttonTransform;
    [NonSerialized]
    public static int RELEASED = 0;
    [NonSerialized]
    public static int WAITING = -1;
    [NonSerialized]
    public static int PRESSED = 1;
    [NonSerialized]
    public static int COLOR_CHANGE = 0;
    [NonSerialized]
    public static int SCALE_DOWN = 1;
    [NonSerialized]
    public static int FX_NONE = -1;

    public virtual void Awake()
    {
        buttonRenderer = (UnityEngine.MeshRenderer) renderer;
        buttonTransform = transform;
        // The inspector value of baseColor is replaced here by the shared material's colour, which
        // Init and Clear later restore.
        baseColor = buttonRenderer.sharedMaterial.color;
        baseScale = buttonTransform.localScale;
    }

    public virtual void Init(int sfxType)
    {
         enabled = true;
        state = PRESSED;
        graphicFxType = COLOR_CHANGE;
        changeColorTimer = 0f;
        // fixColor stops Init and Clear from resetting the colour, but Update's COLOR_CHANGE fade
        // still writes it.
        if (!fixColor)
        {
            buttonRenderer.material.color = baseColor;
        }
        // An sfxType of 0 or 1 picks one of two fixed UI sounds; any other value plays nothing.
        if (sfxType == 0)
        {
            AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
        }
        else
        {
            if (sfxType == 1)
            {
                AudioManager.PlaySoundFX(AudioManager.UI_TOUCH_TO_START);
            }
        }
    }

    public virtual void Init(int gfxType, int sfxType)
    {
         enabled = true;
        state = PRESSED;
        graphicFxType = gfxType;
        changeColorTimer = 0f;
        if (!fixColor)
        {
            buttonRenderer.material.color = baseColor;
        }
        // Unlike the other overload, sfxType is passed straight to AudioManager as the sound id.
        AudioManager.PlaySoundFX(sfxType);
    }

    public virtual void Update()
    {
        float deltaTime = UnityEngine.Time.deltaTime;
        if (deltaTime > 0.0625f)
        {
            deltaTime = 0.0625f;
        }
        if (state == PRESSED)
        {
            if (graphicFxType == COLOR_CHANGE)
            {
                // The timer grows by four per second and Lerp clamps it at 1, so the fade reaches
                // pressedColor after about 0.25 s, and the equality test then switches to WAITING.
                changeColorTimer += deltaTime * 4;
                buttonRenderer.material.color = UnityEngine.Color.Lerp(baseColor, pressedColor, changeColorTimer);
                if (buttonRenderer.material.color == pressedColor)
                {
                    state = WAITING;
                }
                return;
            }
            if (graphicFxType == SCALE_DOWN)
            {
                UnityEngine.Vector3 localScale = buttonTransform.localScale;
                // Each frame removes deltaTime*4 of the current x and y scale, so the shrink is
                // geometric: at a 0.016 s frame each step cuts about 6.4%.
                buttonTransform.localScale = buttonTransform.localScale - new UnityEngine.Vector3(localScale.x * deltaTime * 4, localScale.y * deltaTime * 4, 0f);
                if (buttonTransform.localScale.x <= (baseScale.x * 0.7f) || (buttonTransform.localScale.y <= (baseScale.y * 0.7f)))
                {
                    state = WAITING;
                    buttonTransform.localScale = baseScale * 0.7f;
                }
            }
            else
            {
                // Any other effect type, FX_NONE included, skips the animation and goes straight
                // to WAITING.
                state = WAITING;
            }
        }
        else
        {
            if (state == WAITING)
            {
                // WAITING lasts one frame; this Clear resets the visuals and sets state back to
                // RELEASED.
                Clear();
            }
        }
    }

    public virtual void Clear()
    {
        enabled = false;
        state = RELEASED;
        changeColorTimer = 0f;
        if (!fixColor)
        {
            buttonRenderer.material.color = baseColor;
        }
        buttonTransform.localScale = baseScale;
    }

    public virtual void OnDisable()
    {
        Clear();
    }

    public virtual void Main()
    {
    }
}
