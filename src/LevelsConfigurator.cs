/*
 * Converts the final score of levels 1 to 20 into a star rating of 1 to 3, written to
 * ScoreHandler.starsCollectedCount. Each level has its own upper and lower score thresholds, and
 * both are inclusive. Init and Clear only switch the component's enabled flag on and off. LevelUp
 * ignores its level argument and calls Reset, which is an empty virtual hook here.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelsConfigurator : MonoBehaviour {

	public LevelsConfigurator ()
	{
	}
		
	public virtual void Init(){
		// Clear undoes this by disabling the component again.
		enabled = true;
	}
	
	/// <summary>
	/// The level number is not used; all work is delegated to Reset.
	/// </summary>
	public virtual void LevelUp(int currentLevel){
		Reset();
	}
	
	/// <summary>
	/// A score at or above the upper threshold earns 3 stars, at or above the lower earns 2, and
	/// any other non-negative score earns 1. A negative score, or a level outside 1 to 20, leaves
	/// starsCollectedCount at whatever it held before.
	/// </summary>
	public virtual void CalculateLevelRewards(int currentLevel){
		if(currentLevel ==  1) {
			// Level 1: a score of exactly 200 earns 2 stars, and 399 still earns 2.
			if(ScoreHandler.currentScore >= 400) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 200) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  2) {
			// Level 2 example: a score of 650 fails the 900 test, passes the 400 test and gets 2
			// stars.
			if(ScoreHandler.currentScore >= 900) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 400) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  3) {
			if(ScoreHandler.currentScore >= 1700) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 900) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  4) {
			// Level 4 jumps well above level 3: 4500 for 3 stars and 2200 for 2.
			if(ScoreHandler.currentScore >= 4500) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 2200) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  5) {
			if(ScoreHandler.currentScore >= 5000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 2500) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  6) {
			if(ScoreHandler.currentScore >= 6000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 4000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  7) {
			// Levels 7, 8 and 9 share identical thresholds of 10000 and 6000.
			if(ScoreHandler.currentScore >= 10000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 6000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  8) {
			if(ScoreHandler.currentScore >= 10000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 6000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  9) {
			if(ScoreHandler.currentScore >= 10000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 6000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  10) {
			// Level 10 example: 12000 earns 3 stars, while 11999 falls back to 2 because it is
			// still at least 8000.
			if(ScoreHandler.currentScore >= 12000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 8000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  11) {
			// Level 11 has the highest thresholds up to this point.
			if(ScoreHandler.currentScore >= 20000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 14000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  12) {
			// Thresholds do not rise steadily with the level: level 12 asks far less than level
			// 11, only 7000 and 5000.
			if(ScoreHandler.currentScore >= 7000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 5000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  13) {
			// Levels 13 and 14 share thresholds of 11500 and 8500.
			if(ScoreHandler.currentScore >= 11500) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 8500) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  14) {
			if(ScoreHandler.currentScore >= 11500) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 8500) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  15) {
			// Level 15 peaks at 23000; levels 16, 18 and 19 then ask less again.
			if(ScoreHandler.currentScore >= 23000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 16000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  16) {
			if(ScoreHandler.currentScore >= 21000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 15000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  17) {
			if(ScoreHandler.currentScore >= 26000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 21500) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  18) {
			if(ScoreHandler.currentScore >= 24000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 19000) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  19) {
			if(ScoreHandler.currentScore >= 22000) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 17500) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}else if (currentLevel ==  20) {
			// Level 20 is the last level handled; any higher level number is left without a
			// rating.
			if(ScoreHandler.currentScore >= 24500) {
				ScoreHandler.starsCollectedCount = 3;
			}else if(ScoreHandler.currentScore >= 18500) {
				ScoreHandler.starsCollectedCount = 2;
			}else if(ScoreHandler.currentScore >= 0) {
				ScoreHandler.starsCollectedCount = 1;
			}
		}
	}
	
	public virtual void Clear(){
		enabled = false;
	}
	
	/// <summary>
	/// Empty here; being virtual, it can be overridden by a subclass.
	/// </summary>
	public virtual void Reset(){
	}
}
