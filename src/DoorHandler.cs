/*
 * Swings a door, or a pair of gate leaves, open once Init is called. Init picks the limit angle
 * and plays the matching sound, and each unpaused Update advances the angle until it clamps and
 * the state becomes OPENED.
 */
using System;
using UnityEngine;

[Serializable]
public class DoorHandler : MonoBehaviour
{
	[NonSerialized]
	public static int CLOSED = 0;
	[NonSerialized]
	public static int OPENING = 1;
	[NonSerialized]
	public static int OPENED = 2;
	[NonSerialized]
	public static int DOOR = 0;
	[NonSerialized]
	public static int GATE = 1;
	[HideInInspector]
	public int state;
	public int openDir;
	public int doorType;
	private float angleRot;
	private float maxRot;
	[NonSerialized]
	public static float DOOR_MAX_ROT = 105f;
	[NonSerialized]
	public static int GATE_MAX_ROT = 90;
	public Transform leftGateTransform;
	public Transform rightGateTransform;
	private Transform objectTransform;
	private Renderer objectRenderer;

	public DoorHandler()
	{
		state = CLOSED;
		openDir = 1;
		doorType = DOOR;
	}

	public virtual void Init()
	{
		// angleRot is not reset here, so opening continues from the last stored angle.
		state = OPENING;
		if (doorType == DOOR)
		{
			maxRot = DOOR_MAX_ROT;
		}
		else if (doorType == GATE)
		{
			maxRot = GATE_MAX_ROT;
		}
		if (doorType == DOOR)
		{
			AudioManager.PlaySoundFX(AudioManager.DOOR_OPENS);
		}
		else if (doorType == GATE)
		{
			AudioManager.PlaySoundFX(AudioManager.GATE_OPENS);
		}
	}

	public virtual void Start()
	{
		// Only a DOOR rotates its own transform; a GATE drives the two leaf transforms assigned in
		// the inspector instead.
		if (doorType == DOOR)
		{
			objectTransform = transform;
			objectRenderer = renderer;
		}
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		if (deltaTime > 0.0625f)
		{
			deltaTime = 0.0625f;
		}
		if (state == OPENING)
		{
			if (doorType == DOOR)
			{
				// A door opens at 70 degrees per second and reaches 105 in 1.5 s; a gate opens at
				// 35 degrees per second and reaches 90 in about 2.6 s.
				angleRot += deltaTime * 70f * openDir;
			}
			else if (doorType == GATE)
			{
				angleRot += deltaTime * 35f * openDir;
			}
			if (openDir == 1)
			{
				if (angleRot > maxRot)
				{
					angleRot = maxRot;
					state = OPENED;
				}
			}
			else if (openDir == -1 && angleRot < -maxRot)
			{
				angleRot = -maxRot;
				state = OPENED;
			}
			if (doorType == DOOR)
			{
				objectTransform.localEulerAngles = new Vector3(0f, angleRot, 0f);
			}
			else if (doorType == GATE)
			{
				// The leaves turn by opposite angles, so they open as a mirrored pair.
				leftGateTransform.localEulerAngles = new Vector3(0f, - angleRot, 0f);
				rightGateTransform.localEulerAngles = new Vector3(0f, angleRot, 0f);
			}
		}
	}
}
