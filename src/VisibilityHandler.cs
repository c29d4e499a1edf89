/*
 * Relays Unity's visibility callbacks for this object's renderer to whichever handler is assigned.
 * Only the first non-null reference, in the order enemy, element, bonus, maiden, ragdoll, is
 * served.
 */
using System;
using UnityEngine;

[Serializable]
public class VisibilityHandler : MonoBehaviour
{
    public EnemyHandler enemyScript;
    public ElementHandler elementScript;
    public BonusHandler bonusScript;
    public MaidenHandler maidenScript;
    public RagdollHandler ragdollScript;

    public virtual void OnBecameVisible()
    {
        if(enemyScript != null)
        {
            if(!enemyScript.isVisible) enemyScript.isVisible = true;
        }
        else if(elementScript != null)
        {
            if(!elementScript.isVisible) elementScript.isVisible = true;
        }
        else if(bonusScript != null)
        {
            if(!bonusScript.isVisible) bonusScript.isVisible = true;
        }
        else if(maidenScript != null)
        {
            if(!maidenScript.isVisible) maidenScript.isVisible = true;
        }
        else if(ragdollScript != null)
        {
            if(!ragdollScript.isVisible) ragdollScript.isVisible = true;
        }
    }

    /// <summary>
    /// Objects are released only if they have been seen once, so something spawned off-screen is
    /// not freed before it first enters view. Maidens get the event forwarded, ragdolls are flagged
    /// for destruction and the rest are freed.
    /// </summary>
    public virtual void OnBecameInvisible()
    {
        if(enemyScript != null)
        {
            if(enemyScript.isVisible) enemyScript.FreeElement();
        }
        else if(elementScript != null)
        {
            if(elementScript.isVisible) elementScript.FreeElement();
        }
        else if(bonusScript != null)
        {
            if(bonusScript.isVisible) bonusScript.FreeElement();
        }
        else if(maidenScript != null) 
        {
            if(maidenScript.isVisible) maidenScript.OnBecameInvisible();
        }
        else if(ragdollScript != null) 
        {
            if(ragdollScript.isVisible) ragdollScript.toDestroy = true;
        }
    }
}
