/*
 * Animates wind sway on the bushes and tree branches of an exterior stage, and on castle stages
 * puts castleStageTex onto the castle material. Init has to run first: it walks every child
 * transform, including inactive ones, and sorts exact-name matches into a bush list and a tree
 * list. It wraps each match in an EnvElementData with a random speed and direction, and switches
 * off every child object that carries a light. Update then clamps the frame time and, on exterior
 * stages only, drives WindAnimation.
 */
using UnityEngine;
using System;

[Serializable]
public class EnvHandler : MonoBehaviour{

	//editeables
	public bool useFog;
	public bool useAnimations;
	/// <summary>
	/// Compared against the StageHandler stage constants; it picks the Init branch and whether
	/// Update animates at all.
	/// </summary>
	public int envType;
	public int envTime;
	/// <summary>
	/// Consumed by Init and set to null after the first matching material, so only one material
	/// ever receives it.
	/// </summary>
	public Texture2D castleStageTex;
	
	private EnvElementData[] bushEnvDataList;
	
	private EnvElementData[] treeEnvDataList;

	/// <summary>
	/// Defaults for a daytime exterior stage with fog and animations on; serialized Inspector
	/// values replace these.
	/// </summary>
	public EnvHandler(){
		useFog = true;
		useAnimations = true;
		envType = StageHandler.STAGE_EXTERIOR;
		envTime = StageHandler.ENV_DAY;
	}
	
	public virtual void Init() {
		UnityScript.Lang.Array tmpBushList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array tmpTreeList = new UnityScript.Lang.Array();
		
		// Passing true also returns inactive children, and the result includes this object's own
		// transform.
		Component[] transforms = GetComponentsInChildren(typeof(Transform), true);
	
		String tmpName;
		foreach (Transform t in transforms) {
			if(envType == StageHandler.STAGE_EXTERIOR) {
				tmpName = t.gameObject.name;
				// Matching is by exact object name, so a renamed bush or branch object is neither
				// listed nor animated.
				if(tmpName == "GRVBush1" || tmpName == "GRVBush2") {
						tmpBushList.Add(t);
				}else{
					if(tmpName == "GRVTree1_Branches" || tmpName == "GRVTree2_Branches" || tmpName == "GRVTree3_Branches" 
							|| tmpName == "GRVDeadTree1_Branches" || tmpName == "GRVDeadTree2_Branches" || tmpName == "GRVDeadTree3_Branches") {
						tmpTreeList.Add(t);
					}
				}
			}else if(envType == StageHandler.STAGE_CASTLE_MAIN || envType == StageHandler.STAGE_CASTLE_DUNGEON) {
				if(castleStageTex != null && t.renderer != null) {
					// Assigning to sharedMaterial changes the asset shared by every renderer that
					// uses it, not just this object.
					if(t.renderer.sharedMaterial.name == "Castle01_mat" || t.renderer.sharedMaterial.name == "CastleDoungeon01_mat") {
						t.renderer.sharedMaterial.mainTexture = castleStageTex;
						castleStageTex = null;
					}
				}
			}
			// This runs for every stage type and deactivates the whole game object, not only the
			// light component.
			if(t.light != null) {
				t.gameObject.SetActive(false);
			}
		}

		// ToBuiltin turns the untyped UnityScript arrays into Transform arrays sized to the match
		// count, which may be 0.
		Transform[] bushList = (Transform[])tmpBushList.ToBuiltin(typeof(Transform));
		Transform[] treeList = (Transform[])tmpTreeList.ToBuiltin(typeof(Transform));
		
		bushEnvDataList = new EnvElementData[bushList.Length];
		treeEnvDataList = new EnvElementData[treeList.Length];
		
		int i = 0;
		for (i = 0; i < bushEnvDataList.Length; i++) {
			// Bushes start at angle 0, with a speed of 0.5 to 1.5 radians per second and a
			// direction of 0 or 1, because the integer Range excludes its maximum.
			bushEnvDataList[i] = new EnvElementData(0, UnityEngine.Random.Range(0.5f, 1.5f), UnityEngine.Random.Range(0,2), bushList[i].transform, bushList[i].renderer);
		}

		for (i = 0; i < treeEnvDataList.Length; i++) {
			// Trees sway more slowly than bushes, at 0.25 to 0.75 radians per second.
			treeEnvDataList[i] = new EnvElementData(0, UnityEngine.Random.Range(0.25f,0.75f), UnityEngine.Random.Range(0,2), treeList[i].transform, treeList[i].renderer);
		}

	}
	// Update is called once per frame
	public virtual void Update () {

		if(LoopHandler.gameInPause || !useAnimations) {
			return;
		}
		
		var dt = Time.deltaTime;
		// Caps the step at 1/16 s so a long frame stall can't make the sway jump.
		if(dt > 0.0625f) {
			dt = 0.0625f;
		}

		if(envType == StageHandler.STAGE_EXTERIOR) {
			WindAnimation(dt);
		}
	}
	
	/// <summary>
	/// Precondition: Init has filled both arrays, otherwise they are still null here.
	/// </summary>
	private void  WindAnimation (float dt) {

		var i = 0;
		float tmpValue = 0.0f;
		for (i = 0; i < bushEnvDataList.Length; i++) {
			// Off-screen elements keep their angle frozen and resume from it when they are seen
			// again.
			if(bushEnvDataList[i].objectRenderer.isVisible) {
				if(bushEnvDataList[i].dir == 0) {
					bushEnvDataList[i].angle += dt * bushEnvDataList[i].speed;
				}else{
					bushEnvDataList[i].angle -= dt * bushEnvDataList[i].speed;
				}
				// Swings up to ±2.5° on all three axes at once; an angle of π/2 gives a rotation
				// of (2.5, 2.5, 2.5).
				tmpValue = Mathf.Sin(bushEnvDataList[i].angle) * 2.5f;
				bushEnvDataList[i].objectTransform.localEulerAngles = new Vector3(tmpValue,tmpValue,tmpValue);
			}
		}
	
		for (i = 0; i < treeEnvDataList.Length; i++) {
			if(treeEnvDataList[i].objectRenderer.isVisible) {
				if(treeEnvDataList[i].dir == 0) {
					treeEnvDataList[i].angle += dt * treeEnvDataList[i].speed;
				}else{
					treeEnvDataList[i].angle -= dt * treeEnvDataList[i].speed;
				}
				// Branches use a smaller amplitude of ±1.5°.
				tmpValue = Mathf.Sin(treeEnvDataList[i].angle) * 1.5f;
				treeEnvDataList[i].objectTransform.localEulerAngles = new Vector3(tmpValue,tmpValue,tmpValue);
			}
		}
	}
	
	[System.Serializable]
	public class EnvElementData {
		
		public float angle;
		public float speed;
		public int dir;
		public Transform objectTransform;
		public Renderer objectRenderer;
		
		public EnvElementData (float angle, float speed, int dir, Transform trs, Renderer rnd)
		{
			this.angle = angle;
			this.speed = speed;
			this.dir = dir;
			this.objectTransform = trs;
			this.objectRenderer = rnd;
		}
	}
}
