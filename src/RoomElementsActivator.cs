/*
 * Shows elements01 while the player is inside this trigger and hides it EXIT_TTL seconds after the
 * player leaves; re-entering cancels the pending hide.
 */
using UnityEngine;
using System;

[Serializable]
public class RoomElementsActivator : MonoBehaviour {

	[System.NonSerialized]
	private static float EXIT_TTL = 2f;
	
	private float exitTimer;
	private bool startTimer;
	
	public GameObject elements01;
	
	public RoomElementsActivator ()
	{
	}

	public virtual void Start () {
		
		// Room contents start hidden until the player first enters.
		elements01.gameObject.SetActive(false);
	}
	public virtual void Update () {

		if(LoopHandler.gameInPause) {
			return;
		}
		
		var dt = Time.deltaTime;
		if(dt > 0.0625f) {
			dt = 0.0625f;
		}

		// The timer counts clamped frame time and stops during pause, so the hide comes at least 2
		// s after exit.
		if(startTimer) {
			exitTimer += dt;
			if(exitTimer >= EXIT_TTL) {
				startTimer = false;
				if(elements01.gameObject.activeSelf) {
					elements01.gameObject.SetActive(false);
				}
			}
		}
		
	}
	public virtual void OnTriggerEnter (Collider other) {

		int layer = other.gameObject.layer;
		if(layer == StageHandler.PLAYER) {
			// Re-entry resets the countdown, so a quick exit and return never hides the elements.
			exitTimer = 0;
			startTimer = false;
			if(!elements01.gameObject.activeSelf) {
				elements01.gameObject.SetActive(true);
			}
		}
	}
	public virtual void OnTriggerExit (Collider other) {
		int layer = other.gameObject.layer;
		if(layer == StageHandler.PLAYER) {
			startTimer = true;
		}
		
	}
}
