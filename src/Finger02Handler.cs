/*
 * Moves an object around a circle of radius 0.03 centred on its local position cached in Awake.
 * The angle grows by two radians per second, with frame time capped at 0.0625 s.
 */
using System;

[Serializable]
public class Finger02Handler : UnityEngine.MonoBehaviour
{
    private UnityEngine.Vector3 defaultPos = UnityEngine.Vector3.zero;
    private float angle = 0f;
    private UnityEngine.Transform eTransform;

    public virtual void Awake()
    {
        eTransform = transform;
        defaultPos = eTransform.localPosition;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float deltaTime = UnityEngine.Time.deltaTime;
        if (deltaTime > 0.0625f)
        {
            deltaTime = 0.0625f;
        }
        angle += deltaTime * 2;
        eTransform.localPosition = defaultPos + new UnityEngine.Vector3(UnityEngine.Mathf.Cos(angle) * 0.03f, UnityEngine.Mathf.Sin(angle) * 0.03f, 0f);
    }

    public virtual void Main()
    {
    }
}
