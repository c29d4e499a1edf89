/*
 * Runs one station of a stage as a state machine stored in stationState. Awake collects bonus kits
 * and, outside debug mode, hides marker objects. Init enables the component and sets BORN;
 * AwakeStaticEnemyGen, AwakeMaidens and AwakeKits start the station's static generators, pooled
 * maidens with their matching female vampires, and kits. Update then opens doors, starts dynamic
 * generators all at once or one by one, and sends vampirized maidens running as vampires. Once the
 * generators finish and no vampire remains out, it saves the leftover maidens for score, releases
 * kits and ends at END, while Clear disables the station and drops its lists.
 */
using System;
using UnityEngine;

[Serializable]
			public partial class StationHandler : MonoBehaviour{

	/// <summary>
	/// Update moves a station from BORN to LIVE to DEAD to END; END and NONE have no branch, so the
	/// station then does nothing.
	/// </summary>
	[NonSerialized] public static int NONE = -1;		
	[NonSerialized] public static int BORN = 0;		
	[NonSerialized] public static int LIVE = 1;		
	[NonSerialized] public static int DEAD = 2;
	[NonSerialized] public static int END = 3;
			
	/// <summary>
	/// Stays NONE, which Update ignores, until Init sets BORN.
	/// </summary>
	[HideInInspector] public int stationState = NONE;
	 public int stationID = NONE;
	
	 public bool parallelGen = false;								//indicates if generators in this station should be triggered all at once ([when this is true  delayBetweenGenTTL is no longer used])
	 public bool sequenceNoWaitGen = false;							//indicates if generators in this station should be triggered one after each other, separated by delayBetweenGenTTL
     public bool awakeNextStation = false;							//indicates with next station should be woken
	
	[HideInInspector] public float stationEnemyDelayTTL = 0;		//delay before enemies can be attacked after station is started
	 public float delayBetweenGenTTL = 0;							//delay to wait between generators (when parallelGen is false)
		
	
	[HideInInspector] public bool genAwakened = false;				//indicates wether generators in the station were awakened
	[HideInInspector] public bool maidenAwakened = false;			//indicates wether maidens in the station were awakened
	[HideInInspector] public bool kitAwakened = false;				//indicates wether kits in the station were awakened
	
	 /// <summary>
	 /// When parallelGen is false, currentEnemyGenID walks this array by index, so its order is the
	 /// spawn order.
	 /// </summary>
	 public EnemyGenerator[] enemyGenList = new EnemyGenerator[0];
	 public DoorHandler[] doorsToOpenList = new DoorHandler[0];
	
	 MaidenHandler[] maidenList;
	 BonusHandler[] kitList;								
	 EnemyHandler[] enemyVampireList;
	
	 /// <summary>
	 /// Index of the generator driven in sequential mode; it only ever increases.
	 /// </summary>
	 int currentEnemyGenID = 0;
	 /// <summary>
	 /// Gets clamped frame time in sequential mode. BORN preloads it with delayBetweenGenTTL, so
	 /// the first generator starts on the first LIVE frame rather than after one delay.
	 /// </summary>
	 float waitTimer = 0;
	
	 Transform objectTransform;
	 Transform camTransform;
	
	public virtual void Awake(){
		
		objectTransform = transform;
		camTransform = Camera.main.transform.parent;

		UnityScript.Lang.Array tmpKitList = new UnityScript.Lang.Array();
		
		//create kitList
		if(objectTransform.GetComponentsInChildren(typeof(Transform)) != null){
			BonusHandler tmpKit;
			// GetComponentsInChildren also returns the station's own transform, so the station is
			// checked along with its children.
			foreach(Transform currentChild in objectTransform.GetComponentsInChildren(typeof(Transform))){
				tmpKit = null;
				if(currentChild.gameObject.layer == StageHandler.KIT){
					tmpKit = (BonusHandler)currentChild.GetComponent(typeof(BonusHandler));
					if(tmpKit != null) tmpKitList.Add(tmpKit);
				}
			}
			// kitList holds the KIT-layer children that carry a BonusHandler, and stays null when
			// none does. AwakeKits and the DEAD state check for that null.
			if(tmpKitList.length > 0) kitList = (BonusHandler[])tmpKitList.ToBuiltin(typeof(BonusHandler));
		}
		
		//autohide container
		if(!StageHandler.debugModeOn) GetComponent<Renderer>().enabled = false;
		
		//autohide maiden-related zombies and maidens
		foreach(Transform child in objectTransform.GetComponentsInChildren(typeof(Transform))){
			if(!StageHandler.debugModeOn){
				// Markers are recognised only by an exact name match against the StageHandler
				// constants.
				if(child.gameObject.name == StageHandler.MAIDEN ||
				   child.gameObject.name == StageHandler.ZOMBIE ||
				   child.gameObject.name == StageHandler.VAMPIRE ||
				   child.gameObject.name == StageHandler.WEREWOLF ||  
				   child.gameObject.name == StageHandler.CROW
				   )child.GetComponent<Renderer>().enabled = false;
			}
		}
		
		foreach(Transform child in objectTransform.GetComponentsInChildren(typeof(Transform))){
			if(!StageHandler.debugModeOn){
				// Any child whose name begins with "Path" counts as a route marker and is hidden.
				if(child.gameObject.name.StartsWith("Path"))child.GetComponent<Renderer>().enabled = false;	//autohide vampire ways
			}
		}
		
	}
	
	public virtual void WarmUp(){
	}
	
	public virtual void AwakeStaticEnemyGen(){
		// Only STATIC generators still in NONE start here; Update starts the DYNAMIC ones.
		genAwakened = true;
		foreach(EnemyGenerator gen in enemyGenList){
			if(gen.genState == EnemyGenerator.NONE && gen.genType == EnemyGenerator.STATIC) gen.Init(this);
		}
	}
	
	public virtual void AwakeMaidens(){
		maidenAwakened = true;
		// Two passes over the children: the first counts MAIDEN markers to size the array, the
		// second fills it.
		int maidenCount = 0;
		int tmpListIndex = 0;
		foreach(Transform currentChild in objectTransform.GetComponentsInChildren(typeof(Transform))){
			if(currentChild.gameObject.name == StageHandler.MAIDEN) maidenCount ++;
		}
		if(maidenCount == 0)return;
			
		Transform[] tmpMaidenList = new Transform[maidenCount];
		foreach(Transform currentChild in objectTransform.GetComponentsInChildren(typeof(Transform))){
			if(currentChild.gameObject.name == StageHandler.MAIDEN){
				tmpMaidenList[tmpListIndex] = currentChild;
				tmpListIndex ++;
			}
		}
		
		// The pool may return null or fewer maidens than asked for, so maidenCount is reset to the
		// number actually obtained.
		maidenList = EnemyPoolManager.FetchFreeMaidensFromPool(maidenCount, EnemyHandler.MAIDEN);
		if(maidenList != null) maidenCount = maidenList.Length; else maidenCount = 0;

		// Each marker takes the first free maiden in the list. It is renamed PROXY, so a later
		// AwakeMaidens call no longer counts it.
		foreach(Transform maidenTransform in tmpMaidenList){
			if(maidenTransform.gameObject.name == StageHandler.MAIDEN && maidenList != null){
				foreach(MaidenHandler maiden in	maidenList){
					if(maiden != null && maiden.isFree){
						maiden.InitElement(maidenTransform.position, maidenTransform.localEulerAngles);
						maidenTransform.gameObject.name = StageHandler.PROXY;
						break;
					}
				}
			}
		}
		// One female vampire is fetched per maiden obtained, kept for when a maiden becomes
		// VAMPIRIZED during LIVE.
		enemyVampireList = EnemyPoolManager.FetchFreeEnemiesFromPool(maidenCount, EnemyHandler.VAMPIRE_F);
	}
	
	public virtual void AwakeKits(){
		kitAwakened = true;
		if(kitList != null){
			// kitList is null when Awake found no kits.
			foreach(BonusHandler bonus in kitList)bonus.InitElement();
		}
	}
	
	public virtual void Init(){
		enabled = true;
		
		stationState = BORN;

	}
	
	public virtual void Update(){
		
		// While paused, the whole state machine stops, timers included.
		if(LoopHandler.gameInPause) return;
		
		//for jitering (when UI is tweaked)
		float  tmpFrameTime = Time.deltaTime;
      	// Frame time is capped at 0.0625 s, so a 0.2 s hitch advances waitTimer by only 0.0625.
      	if (tmpFrameTime > 0.0625f) tmpFrameTime = 0.0625f;
		
		// Every CLOSED door gets Init on each BORN frame. The station leaves BORN only once no
		// door is CLOSED or OPENING.
		if(stationState == BORN){						
			bool allDoorsAreOpened = true;
			if(doorsToOpenList != null){
				foreach(DoorHandler door in doorsToOpenList){
					if(door.state == DoorHandler.CLOSED){
						door.Init();
						allDoorsAreOpened = false;
					}else{
						if (door.state == DoorHandler.OPENING) allDoorsAreOpened = false;
					}
				}
			}
			// Runs on every BORN frame; the NONE check keeps a generator from starting again once
			// it has left NONE.
			if(parallelGen){
				foreach(EnemyGenerator gen in enemyGenList){
					if(gen.genState == EnemyGenerator.NONE && gen.genType == EnemyGenerator.DYNAMIC) gen.Init(this);
				}
			}else{
				if(delayBetweenGenTTL > 0) waitTimer = delayBetweenGenTTL;					//make the station wait first before starting first enemy generator
			}
			// With generators, the station goes LIVE once the doors are open. With none, it goes
			// straight to DEAD and skips LIVE.
			if(enemyGenList.Length > 0 && allDoorsAreOpened != false){
				stationState = LIVE;
			}else{
				if(enemyGenList.Length == 0){
					if(allDoorsAreOpened)stationState = DEAD;
				}
			}
		}	
		else if(stationState == LIVE){
			bool tmpStationStillLive = true;
			bool tmpStationEnnemiVampire = false;
			
			if(maidenList != null){
				foreach(MaidenHandler currentMaiden in maidenList){
					// A VAMPIRIZED maiden is swapped for the first free female vampire, which
					// starts at her first path node and follows her path. Her subState becomes 2
					// (this class's DEAD) so she isn't handled again. If no vampire is free, she
					// is retried next frame.
					if(currentMaiden != null && !currentMaiden.isFree && currentMaiden.subState == MaidenHandler.VAMPIRIZED){
						foreach(EnemyHandler currentEnemyVampire in enemyVampireList){
							if(currentEnemyVampire != null && currentEnemyVampire.isFree){
								currentMaiden.subState = DEAD;
								currentEnemyVampire.InitElement(currentMaiden.enemyVampirePathNodeList[0].position, Vector3.zero, 
																EnemyHandler.RUN, 2.0f, StageHandler.enemyPriorityCounter, 
																currentMaiden.enemyVampirePathNodeList, this, false);
								// Raised after each use so each vampire gets its own priority
								// value.
								StageHandler.enemyPriorityCounter++; 
								break;
							}
						}
					}
				}
			}
			//enemyList check
			if(!parallelGen){
					if(currentEnemyGenID < enemyGenList.Length){				// stationEnemyGenList loop
					// A null slot is skipped, and return ends this frame, so the next index is
					// handled next frame.
					if(enemyGenList[currentEnemyGenID] == null){
						currentEnemyGenID ++;
						return;
					}
					waitTimer += tmpFrameTime;												//progressively wait for generation
					if(waitTimer >= delayBetweenGenTTL){
						waitTimer = 0;
						// After the delay, a DYNAMIC generator in NONE is started. Otherwise the
						// index moves on when the generator reaches END (it is cleared first) or,
						// with sequenceNoWaitGen, as soon as its four enemy counts add up to 0,
						// for example 0+0+0+0.
						if(enemyGenList[currentEnemyGenID].genState == EnemyGenerator.NONE && enemyGenList[currentEnemyGenID].genType == EnemyGenerator.DYNAMIC){
							enemyGenList[currentEnemyGenID].Init(this);
						}else if(!sequenceNoWaitGen){
							if(enemyGenList[currentEnemyGenID].genState == EnemyGenerator.END){
								enemyGenList[currentEnemyGenID].Clear();
								currentEnemyGenID ++;
							}
						}else if(sequenceNoWaitGen){
							int remainingEnnemiInCurrentGen = enemyGenList[currentEnemyGenID].enemyZombieCount + enemyGenList[currentEnemyGenID].enemyVampireCount + enemyGenList[currentEnemyGenID].enemyWerewolfCount + enemyGenList[currentEnemyGenID].enemyCrowCount;
							if(remainingEnnemiInCurrentGen <= 0) currentEnemyGenID ++;
						}
					}
				}else{
					// Past the last index, sequential mode makes the same end check as parallel
					// mode.
					if(enemyVampireList != null){									//special case for vampires running away, maiden are freed when vampire gone
						tmpStationEnnemiVampire = false;
						foreach(EnemyHandler currentVampire in enemyVampireList){
							if(currentVampire != null && !currentVampire.isFree){
								tmpStationEnnemiVampire = true;
								break;
							}
						}
					}
					
					tmpStationStillLive = true;
					// Any generator not at END sets the flag true and stops the loop. At END, an
					// enabled generator is cleared and a disabled one sets the flag false, so DEAD
					// needs every generator at END.
					foreach(EnemyGenerator gen in enemyGenList){				// stationEnemyGenList loop
						if(gen.genState == EnemyGenerator.END && gen.enabled) gen.Clear();
						else if(gen.genState == EnemyGenerator.END && !gen.enabled) tmpStationStillLive = false;
						else{
							tmpStationStillLive = true;
							break;
						}
					}
					// DEAD also waits until every fetched vampire is back in the pool.
					if(!tmpStationStillLive && !tmpStationEnnemiVampire)stationState = DEAD;
				}
			}else if(parallelGen){
				if(enemyVampireList != null){									//special case for vampires running away, maiden are freed when vampire gone
					tmpStationEnnemiVampire = false;
					foreach(EnemyHandler currentVampire in enemyVampireList){
						if(currentVampire != null && !currentVampire.isFree){
							tmpStationEnnemiVampire = true;
							break;
						}
					}
				}
				
				tmpStationStillLive = true;
				foreach(EnemyGenerator gen in enemyGenList){				// stationEnemyGenList loop
					if(gen.genState == EnemyGenerator.END && gen.enabled) gen.Clear();
					else if(gen.genState == EnemyGenerator.END && !gen.enabled) tmpStationStillLive = false;
					else{
						tmpStationStillLive = true;
						break;
					}
				}
				if(!tmpStationStillLive && !tmpStationEnnemiVampire)stationState = DEAD;
				
			}
			
		}else if(stationState == DEAD){									// station dead, this final state is maintained until game is ended
			// Each maiden still out is released and counted as saved, with its score.
			if(maidenList != null){											//save remaining maidens
				foreach(MaidenHandler currentMaiden in maidenList){
					if(currentMaiden != null && !currentMaiden.isFree){
						currentMaiden.freeNow = true;
						ScoreHandler.ComputeScore(MaidenHandler.MAIDEN_SUCCESS_SCORE, false, Vector3.zero);
							ScoreHandler.savedGirlsCount ++;
							LoopHandler.needGirlScoreText = true;
					}
				}
			}
			if(kitList != null){											//live remaining kits
				foreach(BonusHandler kit in kitList){
					if(kit != null && !kit.isFree)kit.freeNow = true;
				}
			}
			// END has no branch in Update, so this DEAD block runs only once.
			stationState = END;
			// In debug mode, the finished station turns grey and half transparent.
			if(StageHandler.debugModeOn)GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}	
	}
	
	
	public virtual void Clear(){
	
		// Disabling stops Update; Init sets enabled again.
		enabled = false;
		
		enemyGenList = null;
		doorsToOpenList = null;
		maidenList = null;
		kitList = null;
		enemyVampireList = null;
	}
	
	public virtual void Main(){
	}

}
