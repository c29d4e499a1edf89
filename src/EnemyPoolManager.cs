/*
 * Builds fixed-size pools of enemy and maiden instances once and hands out unused ones on request.
 * Init creates every copy under this object and stores the handlers in static arrays. Because the
 * arrays are static, the fetch methods work without a reference to the manager, but only after
 * Init has run. Each fetch marks the returned handlers as assigned. Clear drops the arrays and
 * destroys every spawned child.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyPoolManager : MonoBehaviour
{

    /// <summary>
    /// The pools are shared through static fields and sized in Init: 16 zombies, 8 werewolves, 12
    /// vampires, 20 crows and 5 maidens.
    /// </summary>
    [NonSerialized] private static EnemyHandler[] enemy01List;
    [NonSerialized] private static EnemyHandler[] enemy02List;
    [NonSerialized] private static EnemyHandler[] enemy03List;
    [NonSerialized] private static EnemyHandler[] enemy04List;
    [NonSerialized] private static MaidenHandler[] maidenList;
    
    private Transform objectTransform;

    public Transform enemyZombie01Prefab;
    public Transform enemyZombie02Prefab;
    public Transform enemyZombie03Prefab;
    public Transform enemyZombie04Prefab;
    public Transform enemyVampireMale01Prefab;
    public Transform enemyVampireMale02Prefab;
    public Transform enemyVampireMale03Prefab;
    public Transform enemyVampireFem01Prefab;
    public Transform enemyVampireFem02Prefab;
    public Transform enemyVampireFem03Prefab;
    public Transform enemyWerewolfPrefab;
    public Transform enemyCrowPrefab;
    public Transform maidenPrefab;

    public virtual void Init()
    {
        objectTransform = transform;
        
        enemy01List = new EnemyHandler[16];
        enemy02List = new EnemyHandler[8];
        enemy03List = new EnemyHandler[12];
        enemy04List = new EnemyHandler[20];
        maidenList = new MaidenHandler[5];

        int i = 0;
        Transform tmpPrefab = null;
        Transform tmpTransform = null;

        // ZOMBIE
        tmpPrefab = null;
        for(i = 0; i < enemy01List.Length; i++)
        {
            // Cycles through the four zombie prefabs. Null and the fourth prefab both restart at
            // the first, so the 16 slots hold four copies of each, in the order 01, 02, 03, 04.
            if(tmpPrefab == null || tmpPrefab == enemyZombie04Prefab) tmpPrefab = enemyZombie01Prefab;
            else if(tmpPrefab == enemyZombie01Prefab) tmpPrefab = enemyZombie02Prefab;
            else if(tmpPrefab == enemyZombie02Prefab) tmpPrefab = enemyZombie03Prefab;
            else if(tmpPrefab == enemyZombie03Prefab) tmpPrefab = enemyZombie04Prefab;
            
            // Each copy spawns at its prefab's own position and rotation and is parented under the
            // manager, which is how Clear finds and destroys it later.
            tmpTransform = (Transform) Instantiate(tmpPrefab, tmpPrefab.position, tmpPrefab.rotation);
            tmpTransform.parent = objectTransform;
            // The handler may sit on the root or on a child of the instance, hence the search
            // through children.
            enemy01List[i] = (EnemyHandler) tmpTransform.GetComponentInChildren(typeof(EnemyHandler));
        }
        
        // WEREWOLF
        tmpPrefab = null;
        for(i = 0; i < enemy02List.Length; i++)
        {
            tmpPrefab = enemyWerewolfPrefab;
            
            tmpTransform = (Transform) Instantiate(tmpPrefab, tmpPrefab.position, tmpPrefab.rotation);
            tmpTransform.parent = objectTransform;
            enemy02List[i] = (EnemyHandler) tmpTransform.GetComponentInChildren(typeof(EnemyHandler));
        }

        // VAMPIRE
        tmpPrefab = null;
        for(i = 0; i < enemy03List.Length; i++)
        {
            // Even slots take a male prefab and odd slots a female one, each chosen from the
            // previous prefab. Tracing i = 0..5 gives Male01, Fem01, Male02, Fem02, Male03, Fem03,
            // and i = 6 restarts at Male01. So the 12 slots hold two copies of each prefab, six
            // male and six female.
            if(i % 2 == 0)
			{
            	if(tmpPrefab == null || tmpPrefab == enemyVampireFem03Prefab) tmpPrefab = enemyVampireMale01Prefab;
            	else if(tmpPrefab == enemyVampireFem01Prefab) tmpPrefab = enemyVampireMale02Prefab;
            	else if(tmpPrefab == enemyVampireFem02Prefab) tmpPrefab = enemyVampireMale03Prefab;
			}
			else
			{
				if(tmpPrefab == null || tmpPrefab == enemyVampireMale01Prefab) tmpPrefab = enemyVampireFem01Prefab;
            	else if(tmpPrefab == enemyVampireMale02Prefab) tmpPrefab = enemyVampireFem02Prefab;
            	else if(tmpPrefab == enemyVampireMale03Prefab) tmpPrefab = enemyVampireFem03Prefab;
			}
            
            tmpTransform = (Transform) Instantiate(tmpPrefab, tmpPrefab.position, tmpPrefab.rotation);
            tmpTransform.parent = objectTransform;
            enemy03List[i] = (EnemyHandler) tmpTransform.GetComponentInChildren(typeof(EnemyHandler));
			// The subtype is stamped from the prefab used, and it is what the VAMPIRE_M and
			// VAMPIRE_F filters in FetchFreeEnemiesFromPool compare against.
			if(tmpPrefab == enemyVampireMale01Prefab || tmpPrefab == enemyVampireMale02Prefab || tmpPrefab == enemyVampireMale03Prefab) enemy03List[i].enemySubType = EnemyHandler.VAMPIRE_M;
			else enemy03List[i].enemySubType = EnemyHandler.VAMPIRE_F;
        }
        
        // CROW
        tmpPrefab = null;
        for(i = 0; i < enemy04List.Length; i++)
        {
            tmpPrefab = enemyCrowPrefab;
            
            tmpTransform = (Transform) Instantiate(tmpPrefab, tmpPrefab.position, tmpPrefab.rotation);
            tmpTransform.parent = objectTransform;
            enemy04List[i] = (EnemyHandler) tmpTransform.GetComponentInChildren(typeof(EnemyHandler));
        }
        
        // MAIDEN
        tmpPrefab = null;
        for(i = 0; i < maidenList.Length; i++)
        {
            tmpPrefab = maidenPrefab;
            
            tmpTransform = (Transform) Instantiate(tmpPrefab, tmpPrefab.position, tmpPrefab.rotation);
            tmpTransform.parent = objectTransform;
            maidenList[i] = (MaidenHandler) tmpTransform.GetComponentInChildren(typeof(MaidenHandler));
        }
    }
    
    /// <summary>
    /// Returns up to count free enemies of the given type and marks each one assigned, so later
    /// calls skip them; nothing in this class clears isAssigned. A count of zero or less returns
    /// null rather than an empty array. If too few are free, the result is shorter than count and
    /// may be empty.
    /// </summary>
    public static EnemyHandler[] FetchFreeEnemiesFromPool(int count, int type)
    {
        if(count <= 0) return null;
        UnityScript.Lang.Array tmpArray = new UnityScript.Lang.Array();
        EnemyHandler[] typeArray = null;
        
        if(type == EnemyHandler.ZOMBIE) typeArray = enemy01List;
        else if(type == EnemyHandler.WEREWOLF) typeArray = enemy02List;
        else if(type == EnemyHandler.VAMPIRE || type == EnemyHandler.VAMPIRE_M || type == EnemyHandler.VAMPIRE_F) typeArray = enemy03List;
        else if(type == EnemyHandler.CROW) typeArray = enemy04List;
        
        foreach(EnemyHandler enemy in typeArray)
        {
            // For VAMPIRE_M or VAMPIRE_F, instances of the other subtype are skipped. For example,
            // asking for 3 VAMPIRE_F with all slots free returns slots 1, 3 and 5.
            if((type == EnemyHandler.VAMPIRE_M || type == EnemyHandler.VAMPIRE_F) && type != enemy.enemySubType) continue;
            
            if(!enemy.isAssigned)
			{
                count--;
				enemy.isAssigned = true;
                tmpArray.Add(enemy);
                if(count <= 0)
                {
                    break;
                }
            }
        }
        // Converts the dynamic list into a typed array holding the collected handlers in pool
        // order.
        return (EnemyHandler[]) tmpArray.ToBuiltin(typeof(EnemyHandler));
    }
    
    /// <summary>
    /// Uses the same scheme as FetchFreeEnemiesFromPool for the single maiden pool; the pool is
    /// selected only when type is MAIDEN.
    /// </summary>
    public static MaidenHandler[] FetchFreeMaidensFromPool(int count, int type)
    {
        if(count <= 0) return null;
        UnityScript.Lang.Array tmpArray = new UnityScript.Lang.Array();
        MaidenHandler[] typeArray = null;
        
        if(type == EnemyHandler.MAIDEN) typeArray = maidenList;
        
        foreach(MaidenHandler maiden in typeArray)
        {
            
            if(!maiden.isAssigned)
			{
                count--;
				maiden.isAssigned = true;
                tmpArray.Add(maiden);
                if(count <= 0)
                {
                    break;
                }
            }
        }
        return (MaidenHandler[]) tmpArray.ToBuiltin(typeof(MaidenHandler));
    }

    /// <summary>
    /// Resets the pools and removes every spawned instance, so Init must run again before any
    /// fetch.
    /// </summary>
    public virtual void Clear()
    {
        enemy01List = null;
        enemy02List = null;
        enemy03List = null;
        enemy04List = null;
        maidenList = null;
        
        // The search includes inactive objects and this object's own transform. The own transform
        // is skipped so the manager itself survives.
        Component[] tmpArr = GetComponentsInChildren(typeof(Transform), true);
        Transform tmpTransform = null;
        foreach(object go in tmpArr)
        {
            tmpTransform = (Transform) go;
            if(tmpTransform != objectTransform) Destroy(tmpTransform.gameObject);
        }                
    }
}
