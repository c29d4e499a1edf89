/*
 * Makes an arrow bob along the line between itself and pointingTransform. Each frame it moves
 * toward the target at three times speed until it is more than delta from the local position
 * cached in Awake, then moves back away at speed until it again exceeds delta, and repeats. Init
 * and Clear switch the component on and off and restart the inward phase.
 */
using System;

[Serializable]
public class ArrowHandler : UnityEngine.MonoBehaviour
{
    public float speed = 0;
    public float delta = 0;
    private int slideDir = 0;
    private UnityEngine.Vector3 originalPos = UnityEngine.Vector3.zero;
    private UnityEngine.Vector3 dirVector = UnityEngine.Vector3.zero;
    public UnityEngine.Transform pointingTransform;
    private UnityEngine.Transform eTransform;

    public virtual void Awake()
    {
        eTransform = transform;
        originalPos = eTransform.localPosition;
    }

    public virtual void Init()
    {
        enabled = true;
        slideDir = 0;
    }

    public virtual void Update()
    {
        float distance = 0f;
        float deltaTime = UnityEngine.Time.deltaTime;
        // Frame time is capped at 0.0625 s, so a long frame of, say, 0.2 s still moves the arrow
        // only as far as a 0.0625 s frame would.
        if (deltaTime > 0.0625f)
        {
            deltaTime = 0.0625f;
        }
        dirVector.x = eTransform.position.x - pointingTransform.position.x;
        dirVector.y = eTransform.position.y - pointingTransform.position.y;
        dirVector.Normalize();
        
        distance = 0f;
        if (slideDir == 0)
        {
            eTransform.localPosition -= dirVector * deltaTime * speed * 3;
            distance = UnityEngine.Vector3.Distance(eTransform.localPosition, originalPos);
            // On overshoot the step just taken is undone and the direction flips, which keeps the
            // arrow within delta of originalPos.
            if (distance > delta)
            {
                slideDir = 1;
                eTransform.localPosition += dirVector * deltaTime * speed * 3;
            }
        }
        else if (slideDir == 1)
        {
            eTransform.localPosition += dirVector * deltaTime * speed;
            distance = UnityEngine.Vector3.Distance(eTransform.localPosition, originalPos);
            if (distance > delta)
            {
                slideDir = 0;
                eTransform.localPosition -= dirVector * deltaTime * speed;
            }
        }
    }

    public virtual void Clear()
    {
        enabled = false;
        slideDir = 0;
    }

    public virtual void Main()
    {
    }
}
