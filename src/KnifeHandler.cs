/*
 * Drives a thrown projectile that flies, spinning, from a spawn point toward where the camera was,
 * and harms the player on contact. One BORN frame leads to LIVE flight. Flight ends in DEAD when
 * the flight counter runs out, the player is hit or an explosion touches it. DEAD hands the object
 * to physics, sinks it and finally deactivates it through FreeElement, which sets isFree.
 * InitElement resets everything needed to reuse the same object.
 */
using System;
using UnityEngine;

[Serializable]
public class KnifeHandler : MonoBehaviour
{
    [NonSerialized] static int NONE = -1;
    [NonSerialized] static int BORN = 0;
    [NonSerialized] static int LIVE = 1;
    [NonSerialized] public static int DEAD = 2;
    
    [NonSerialized] static float SPEED = 3f;
    [NonSerialized] static float ROTATE_SPEED = 500f;
    [NonSerialized] static float SCALE_SPEED = 2f;
    [NonSerialized] static float MAX_DISTANCE = 2f;
    [NonSerialized] static float DEAD_TIMER_TTL = 2f;
    [NonSerialized] static float FADE_OUT_TTL = 1f;
    
    public int state = BORN;
    int subState = NONE;
    
    float speed;
    Vector3 dirVec;
    float distanceCovered;
    float deadTimer;
    Vector3 tmpVec = Vector3.zero;
    Vector3 tmpVec2 = Vector3.zero;
    
    public bool isFree = false;
    
    Transform objectTransform;
    Renderer objectRenderer;

    public virtual void InitElement(float x, float y, float z, Vector3 rotation)
    {
        // Caches the transform and renderer on first use; later calls reuse them when the object
        // is recycled.
        if(objectTransform == null)
        {
            objectTransform = transform;
            objectRenderer = renderer;
        }

        gameObject.SetActive(true);
        
        isFree = false;
        
        // Restores the flight setup that a previous DEAD phase changed: a wide trigger, moved
        // kinematically, with no gravity.
        CapsuleCollider tmpCollider = (CapsuleCollider) gameObject.collider;
        tmpCollider.enabled = true;
        tmpCollider.radius = 0.275f;
        tmpCollider.isTrigger = true;
        gameObject.rigidbody.useGravity = false;
        gameObject.rigidbody.isKinematic = true;
        
        state = BORN;
        objectTransform.localEulerAngles = Vector3.zero;
        tmpVec.x = x;
        // The knife spawns one unit above the given point.
        tmpVec.y = y + 1;
        tmpVec.z = z;
        objectTransform.position = tmpVec;
        
        tmpVec = PlayerHandler.cameraTransform.position;
        tmpVec2 = objectTransform.position;
        
        // The direction is fixed at spawn, from the knife toward the camera's position at that
        // moment, so the knife does not follow later camera movement.
        dirVec.x = tmpVec.x - tmpVec2.x;
        dirVec.y = tmpVec.y - tmpVec2.y;
        dirVec.z = tmpVec.z - tmpVec2.z;
        dirVec.Normalize();
        
        float angle = Vector3.Angle(dirVec, objectTransform.forward);
        // When the direction is exactly opposite the current forward, a plain 180° yaw is used
        // instead of RotateTowards.
        if(Mathf.Approximately(angle, 180f)) objectTransform.Rotate(0, 180, 0);
        else
        {
            Vector3 targetDir = Vector3.RotateTowards(objectTransform.forward, dirVec, 360, 0);
            objectTransform.localRotation = Quaternion.LookRotation(targetDir);
        }
        
        tmpVec = objectTransform.localEulerAngles;
        // Pitch is forced to 270° after aiming, keeping yaw and roll, and the knife is then moved
        // one unit against its new local up axis.
        tmpVec.x = 270f;
        objectTransform.localEulerAngles = tmpVec;
        
        objectTransform.position = objectTransform.position - objectTransform.up;
        
        speed = SPEED;
        distanceCovered = 0;
        deadTimer = 0;
    }
    
    public virtual void FreeElement()
    {
        isFree = true;
        
        gameObject.SetActive(false);
    }

    public virtual void Update()
    {
        if(LoopHandler.gameInPause) return;
        
        float deltaTime = Time.deltaTime;
        // Frame time is capped at 0.0625 s (1/16 s), so a long frame cannot move the knife or
        // advance its timers too far in one step.
        if(deltaTime > 0.0625f) deltaTime = 0.0625f;
        
        if(state != DEAD)
		{
			// A knife not yet DEAD drops to DEAD when the player dies, a game over is pending or
			// the player is in any substate.
			if(PlayerHandler.state == PlayerHandler.DEAD || LoopHandler.needGameOverState || PlayerHandler.subState != PlayerHandler.NONE) state = DEAD;
		}
        
        if(state == BORN)
        {
            state = LIVE;
        }
        else if(state == LIVE)
        {
            objectTransform.Rotate(0, ROTATE_SPEED * deltaTime, 0);
            tmpVec = dirVec * speed * deltaTime;
            objectTransform.position += tmpVec;
            // Adds the squared length of each step rather than its length. At 60 fps a step is
            // 3/60 = 0.05 units, adding 0.0025, so reaching MAX_DISTANCE of 2 takes 800 such
            // frames.
            distanceCovered += tmpVec.sqrMagnitude;
    
            if(distanceCovered >= MAX_DISTANCE) state = DEAD;
        }
        else if(state == DEAD)
        {
            // useGravity stays false until the first DEAD frame, so it acts as a one-shot guard.
            // On that frame the knife becomes a small solid collider driven by gravity, and an
            // impulse torque sets it tumbling.
            if(!gameObject.rigidbody.useGravity)
            {
                CapsuleCollider tmpCollider = (CapsuleCollider) gameObject.collider;
                tmpCollider.radius = 0.05f;
                tmpCollider.isTrigger = false;
                gameObject.rigidbody.useGravity = true;
                gameObject.rigidbody.isKinematic = false;
                gameObject.rigidbody.AddTorque(1000f, 1000f, 1000f, ForceMode.Impulse);
            }

            // After 1 s the collider is disabled and the knife sinks 0.5 units per second; at 2 s
            // it is deactivated.
            deadTimer += deltaTime;
            if(deadTimer >= DEAD_TIMER_TTL) FreeElement();
            
            if(deadTimer >= FADE_OUT_TTL)
            {
                gameObject.collider.enabled = false;
                Vector3 tmpPos = objectTransform.position;
                tmpPos.y -= 0.5f * deltaTime;
                objectTransform.position = tmpPos;
            }
        }
    }
    
    public virtual void OnTriggerEnter(Collider other)
    {
        if(state == DEAD) return;
        
        int layerHit = other.gameObject.layer;
        if(layerHit == StageHandler.PLAYER)
        {
            state = DEAD;

            // A hit on the player takes one hp, clamped at zero, unless the player is invincible;
            // the knife dies either way.
            if(!PlayerHandler.isInvincible)
            {
                PlayerHandler.hp--;
                PlayerHandler.isHit = true;
                if(PlayerHandler.hp < 0) PlayerHandler.hp = 0;
                
                AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGED);
            }    
        }
        else if(layerHit == StageHandler.EXPLOSION)
        {
            state = DEAD;
        }
    }
}
