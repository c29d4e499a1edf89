/*
 * Relays a hit on one body-part collider to its enemy: the part code set on this component picks
 * which of four hit flags on the linked EnemyHandler becomes true.
 */
using System;
using UnityEngine;

[Serializable]
public class BodyPartHandler : MonoBehaviour
{
	[NonSerialized]
	public static int NONE = -1;
	[NonSerialized]
	public static int BODY_PART = 1;
	[NonSerialized]
	public static int HEAD_PART = 0;
	[NonSerialized]
	public static int ARM_DX_PART = 2;
	[NonSerialized]
	public static int ARM_SX_PART = 3;
	public int bodyPartType;
	public EnemyHandler enemyScript;

	public BodyPartHandler()
	{
		bodyPartType = NONE;
	}

	public virtual void SetBodyPartHit()
	{
		// With no enemy linked, or the code left at NONE, the call changes nothing; it only ever
		// sets a flag to true and never resets one.
		if (enemyScript != null)
		{
			if (bodyPartType == HEAD_PART)
			{
				enemyScript.enemyHeadHit = true;
			}
			else if (bodyPartType == BODY_PART)
			{
				enemyScript.enemyBodyHit = true;
			}
			else if (bodyPartType == ARM_DX_PART)
			{
				enemyScript.enemyArmRightHit = true;
			}
			else if (bodyPartType == ARM_SX_PART)
			{
				enemyScript.enemyArmLeftHit = true;
			}
		}
	}
}
