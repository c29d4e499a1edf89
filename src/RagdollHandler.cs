/*
 * Plays out a dismembered enemy's body: an optional launch impulse, a blood pool that grows and
 * fades on the ground, then the body sinking and disappearing. The pool is spawned only after the
 * body's trigger touches the PLANE layer, and from then on it runs FADE_IN, FADE_OUT, DISAPPEARED
 * by itself. The body stays LIVE for ENEMY_RAGDOLL_TTL, then goes DEAD and sinks for another TTL
 * before its renderers are hidden. The object is destroyed once the pool has gone, unless
 * VisibilityHandler cuts this short by setting toDestroy.
 */
using System;
using UnityEngine;

[Serializable]
public class RagdollHandler : MonoBehaviour
{
    /// <summary>
    /// Raycasts for pool placement hit only the PLANE layer.
    /// </summary>
    [NonSerialized] public static int ragdollLayerMask = 1 << StageHandler.PLANE;
    
    [NonSerialized] public static int NONE = -1;
    [NonSerialized] public static int LIVE;
    [NonSerialized] public static int DEAD = 1;
    [NonSerialized] public static int FADE_IN = 2;
    [NonSerialized] public static int FADE_OUT = 3;
    [NonSerialized] public static int DISAPPEARED = 4;

    [NonSerialized] public static float ENEMY_RAGDOLL_TTL = 2f;

    /// <summary>
    /// Defaults to 0, which equals LIVE, since LIVE has no initializer.
    /// </summary>
    int state;
    float speed;
    float acc = 1f;
    float maxSpeed = 30f;
    
    float ragdollTimer;

    Vector3 currentTorque;
    float currentRot;
    
    [HideInInspector] public bool isVisible;
    [HideInInspector] public bool toDestroy;

    public GameObject headGO;
    public GameObject rightArmGO;
    public GameObject leftArmGO;
    
    public ParticleSystem headParticles;
    public ParticleSystem rightParticles;
    public ParticleSystem leftParticles;

    public Rigidbody ragdollRootRigidbody;
    public GameObject ragdollRootGO;

    int bloodPoolState = NONE;
    Transform fxBloodPoolTransform;
    Color bloodPoolColor;
    bool bloodPoolCreated = false;
    public float bloodPoolMaxSize;

    Transform objectTransform;
    
    public Renderer skinnedMeshRendererHalfBody;
    public Renderer skinnedMeshRendererHead;
    public Renderer skinnedMeshRendererLeftArm;
    public Renderer skinnedMeshRendererRightArm;
    
    public Transform fxBloodPoolPrefab;
    Vector3 tmpVec = Vector3.zero;

    public virtual void Start()
    {
        state = LIVE;
        
        objectTransform = transform;
        ragdollRootGO = ragdollRootRigidbody.gameObject;

        float tmpFloat = UnityEngine.Random.Range(-1f, 1f);
        // Only shotgun or holy-arrow kills launch the body, along the camera's forward direction.
        if(PlayerHandler.shotgunEnabled || PlayerHandler.holyArrowActive) ragdollRootRigidbody.AddForce(PlayerHandler.cameraTransform.forward * 70, ForceMode.Impulse);

        // FADE_IN is set now but has no effect until the pool is created after ground contact.
        bloodPoolState = FADE_IN;
    }

    public virtual void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step; it is still capped at 0.0625
        // s.
        float deltaTime = Time.deltaTime;
        if(deltaTime > 0.0625f) deltaTime = 0.0625f;
        
        // toDestroy is set by VisibilityHandler once the body leaves the view; its blood pool goes
        // with it.
        if(toDestroy)
        {
            if(fxBloodPoolTransform != null) Destroy(fxBloodPoolTransform.gameObject);
            Destroy(gameObject);
        }
        else
        {
            if(bloodPoolCreated && fxBloodPoolTransform == null)
            {
                fxBloodPoolTransform = (Transform) Instantiate(fxBloodPoolPrefab, objectTransform.position, fxBloodPoolPrefab.rotation);
                // Parented next to the body instead of under it, so the body can sink and hide
                // while the pool stays in place.
                fxBloodPoolTransform.parent = objectTransform.parent;
                bloodPoolColor = fxBloodPoolTransform.renderer.material.GetColor("_TintColor");
                
                // Casts straight down from three units above the ragdoll root, for up to 10 units,
                // onto PLANE. The pool is placed 0.01 above the hit so it is drawn over the
                // ground; on a miss it stays at the body's position.
                RaycastHit hit = default(RaycastHit);
                tmpVec = ragdollRootGO.transform.position;
                tmpVec.y += 3;
                if(Physics.Raycast(tmpVec, -Vector3.up, out hit, 10f, ragdollLayerMask))
                {
                    fxBloodPoolTransform.position = hit.point;
                    tmpVec = fxBloodPoolTransform.position;
                    tmpVec.y += 0.01f;
                    fxBloodPoolTransform.position = tmpVec;
                }
                // A random spin around z varies the look of each pool.
                fxBloodPoolTransform.Rotate(0, 0, UnityEngine.Random.Range(0f, 359f));                
            }
            else if(fxBloodPoolTransform != null)
            {
                if(bloodPoolState == FADE_IN)
                {
                    tmpVec = fxBloodPoolTransform.localScale;
                    // Grows by 5 units of scale per second, uniformly on all axes, until
                    // bloodPoolMaxSize; for example, going from scale 1 to a maximum of 3 takes
                    // 0.4 s.
                    tmpVec.x += 5 * deltaTime;
                    if(tmpVec.x >= bloodPoolMaxSize)
                    {
                        tmpVec.x = bloodPoolMaxSize;
                        bloodPoolState = FADE_OUT;
                    }
                    tmpVec.z = tmpVec.x;
                    tmpVec.y = tmpVec.x;
                    fxBloodPoolTransform.localScale = tmpVec;
                }
                else if(bloodPoolState == FADE_OUT)
                {
                    // Alpha, taken from the material's tint, drops by 0.1 per second, so a fully
                    // opaque pool needs 10 s to vanish.
                    bloodPoolColor.a = Mathf.Clamp(bloodPoolColor.a - 0.1f * deltaTime, 0, 1f);
                    fxBloodPoolTransform.renderer.material.SetColor("_TintColor", bloodPoolColor);
                    if(bloodPoolColor.a <= 0)
                    {
                        Destroy(fxBloodPoolTransform.gameObject);
                        bloodPoolState = DISAPPEARED;
                    }
                }
            }

            if(state == LIVE)
            {
                ragdollTimer += deltaTime;
                // After 2 s the physical ragdoll root is switched off and the timer restarts for
                // the DEAD phase.
                if(ragdollTimer >= ENEMY_RAGDOLL_TTL)
                {
                    ragdollTimer = 0;
                    state = DEAD;
                    if(ragdollRootRigidbody != null) ragdollRootGO.SetActive(false);
                }
            }
            else if(state == DEAD)
            {
                ragdollTimer += deltaTime;
                // Sinks 0.3 units per second for 2 s, then hides all renderers. The object is
                // destroyed only after the blood pool reaches DISAPPEARED, so the pool can outlive
                // the visible body.
                if(ragdollTimer >= ENEMY_RAGDOLL_TTL && bloodPoolState == DISAPPEARED)
                {
                    Destroy(gameObject);
                }
                else if(ragdollTimer >= ENEMY_RAGDOLL_TTL)
                {
                    // Checking the half-body renderer makes the hiding a one-time step.
                    if(skinnedMeshRendererHalfBody.enabled)
                    {
                        skinnedMeshRendererHalfBody.enabled = false;
                        if(skinnedMeshRendererHead != null) skinnedMeshRendererHead.enabled = false;
                        if(skinnedMeshRendererLeftArm != null) skinnedMeshRendererLeftArm.enabled = false;
                        if(skinnedMeshRendererRightArm != null) skinnedMeshRendererRightArm.enabled = false;
                    }                    
                }
                else
                {
                    tmpVec = objectTransform.position;
                    tmpVec.y -= 0.3f * deltaTime;
                    objectTransform.position = tmpVec;
                }
            }
        }
    }
    
    /// <summary>
    /// First contact with PLANE removes this object's own rigidbody and collider, so the trigger
    /// fires only once. It also flags the pool for creation on the next FixedUpdate.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if(!bloodPoolCreated)
        {
            int layerHit = other.gameObject.layer;
            if(layerHit == StageHandler.PLANE)
            {
                Destroy(rigidbody);
                Destroy(collider);
                bloodPoolCreated = true;
            }
        }
    }
}
