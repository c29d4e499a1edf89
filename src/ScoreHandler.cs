/*
 * Keeps the run's score, combo and pickup tallies in static fields, and animates three text popups
 * (combo, coins and score) plus a coin icon. The static methods ComputeScore, ShowCoins and
 * ShowScore blow a popup up to a large scale, put it in the SCALE_DOWN state and queue a value.
 * Each frame, Update shrinks the popup back to the start scale, then its FADE state shrinks it to
 * zero and hides it. Update also closes a combo once comboTimer reaches HIT_MIN_TIME, folding it
 * into the best-combo tallies. Awake must run before the static methods, because it caches the
 * transforms and renderers they use.
 */
using UnityEngine;

[System.Serializable]
public class ScoreHandler : MonoBehaviour {

   /// <summary>
   /// Seconds gathered from the clamped frame deltas since the combo timer was last zeroed. A hit
   /// during play zeroes it, and so does closing a combo.
   /// </summary>
   public static float comboTimer;
   /// <summary>
   /// Update compares these two and rewrites textCombo only when the current count differs from the
   /// last value written.
   /// </summary>
   public static int currentHitComboCount;
   public static int lastHitComboCount;
   public static float currentScore;
   public static float lastScore;
   /// <summary>
   /// maxComboCount counts closed combos of more than one hit. maxHitComboCount keeps the largest
   /// hit count seen, so a single hit can still raise it to 1.
   /// </summary>
   public static int maxComboCount;
   public static int maxHitComboCount;
   public static int enemiesKilledCount;
   public static int starsCollectedCount;
   public static int coinsCollectedCount;
   public static int savedGirlsCount;
   public static int bonusCoinsEarned;
   public static int bonusScoreObtained;
   public static int bonusCoinsGenerated;
   /// <summary>
   /// One-shot values queued by ShowCoins and ShowScore. Update writes each into its text and then
   /// zeroes it, so zero means nothing is pending.
   /// </summary>
   public static int lastBonusCoinsCollected;
   public static int lastBonusScoreObtained;
   public static bool showComboStat;
   public static bool showCoinsStat;
   public static bool showScoreStat;
   /// <summary>
   /// Popup animation states. In IDLE, Update leaves the popup untouched.
   /// </summary>
   public static int SCALE_DOWN = 1;
   public static int FADE = 2;
   public static int IDLE = 3;
   public static float START_X_SCALE = 1.5f;
   public static float START_Y_SCALE = 1.5f;
   /// <summary>
   /// Works out to 3.75 on each axis. The coin and score popups start at 0.8 of this, which is 3.0.
   /// </summary>
   public static float END_X_SCALE = START_X_SCALE * 2.5f;
   public static float END_Y_SCALE = START_Y_SCALE * 2.5f;
   public static float HIT_MIN_TIME = 2f;
   /// <summary>
   /// The states are static because the static Show and Compute methods switch them.
   /// </summary>
   private static int textComboState = IDLE;
   private static int textCoinsState = IDLE;
   private static int textScoreState = IDLE;
   public TextMesh textCombo;
   public TextMesh textCoins;
   public TextMesh textScore;
   public MeshRenderer eCoinRenderer;
   private Transform eCoinTransform;
   /// <summary>
   /// Static so the static methods can reach the instance's serialized TextMesh objects. Awake
   /// fills these.
   /// </summary>
   public static Transform textComboTransform;
   private static MeshRenderer textComboRenderer;
   public static Transform textCoinsTransform;
   private static MeshRenderer textCoinsRenderer;
   public static Transform textScoreTransform;
 
   //================================
   // public methods
   //
   // 
   // the Awake function is called once when the code
   // starts to run
   //================================
   public virtual void  Awake ()
   {
      // Each cache is guarded, so a missing inspector reference leaves its static field unchanged
      // instead of throwing.
      if ((textCombo != null))
         textComboTransform = textCombo.transform;
      if ((textCombo != null))
         textComboRenderer = (MeshRenderer)textCombo.renderer;
      
      if ((textCoins != null))
         textCoinsTransform = textCoins.transform;
      if ((textCoins != null))
         textCoinsRenderer = (MeshRenderer)textCoins.renderer;
      
      if ((textScore != null))
         textScoreTransform = textScore.transform;

      if ((eCoinRenderer != null))
         eCoinTransform = eCoinRenderer.transform;
   }
   
   /// <summary>
   /// Re-enables the component so Update runs again after a hard Clear. It resets only the combo
   /// and popup display, not the score or pickup tallies.
   /// </summary>
   public virtual void  Init ()
   {
      this.enabled = true;
      
      comboTimer = 0;
      currentHitComboCount = lastHitComboCount = 0;
      
      lastBonusCoinsCollected = lastBonusScoreObtained = 0;

      showComboStat = false;
      showCoinsStat = false;
      showScoreStat = false;
      
      textComboState = IDLE;
      textCoinsState = IDLE;
      textScoreState = IDLE;
      
      if ((textCombo != null))
         textCombo.text = "x0";
      if ((textComboTransform != null))
         textComboTransform.localScale = new Vector3(START_X_SCALE, START_Y_SCALE, 1);
      
      if ((textCoins != null))
         textCoins.text = "+0000 $";
      if ((textCoinsTransform != null))
         textCoinsTransform.localScale = new Vector3(START_X_SCALE, START_Y_SCALE, 1);

      if ((textScore != null))
         textScore.text = "+00000 pts";
      if ((textScoreTransform != null))
         textScoreTransform.localScale = new Vector3(START_X_SCALE, START_Y_SCALE, 1);
   }

   public virtual void  Update ()
   {
      float _deltaTime = Time.deltaTime;
      // Clamps the step to 1/16 s, so a 0.2 s hitch advances the timers and animations by only
      // 0.0625.
      if (_deltaTime > 0.0625f)
         _deltaTime = 0.0625f;
      
      if (currentHitComboCount >= 1)
      {
         comboTimer += _deltaTime;
         
         if (currentHitComboCount != lastHitComboCount)
         {
            textCombo.text = "x" + currentHitComboCount;
            lastHitComboCount = currentHitComboCount;
         }
            
         // Closes the combo. For example, a 3-hit combo adds 1 to maxComboCount and raises
         // maxHitComboCount to at least 3, then the count restarts from zero.
         if (comboTimer >= HIT_MIN_TIME
             && currentHitComboCount > 0)
         {
            if (currentHitComboCount > 1)
               maxComboCount ++;
            if (currentHitComboCount > maxHitComboCount)
               maxHitComboCount = currentHitComboCount;
            
            comboTimer = 0;
            
            currentHitComboCount = lastHitComboCount = 0;
         }
      }
      
      // A queued coin bonus shows the coin icon at scale 6 and writes the amount. The coins
      // popup's own animation then shrinks the icon.
      if (lastBonusCoinsCollected != 0)
      {
         eCoinRenderer.gameObject.SetActive(true);
         eCoinTransform.localScale = new Vector3(6, 6, 6);
         
         textCoins.text = "+" + lastBonusCoinsCollected + " $";
         lastBonusCoinsCollected = 0;
      }

      if (lastBonusScoreObtained != 0)
      {
         textScore.text = "+" + lastBonusScoreObtained + " pts";
         lastBonusScoreObtained = 0;
      }
      
      if (showComboStat)
      {
         // The combo popup shrinks at 2 units per second. Going from 3.75 down to 1.5 takes 1.125
         // s, then the scale snaps to exactly 1.5 so FADE starts from a known size.
         if (textComboState == SCALE_DOWN)
         {
            textComboTransform.localScale = textComboTransform.localScale - new Vector3(_deltaTime * 2, _deltaTime * 2, 0);
            
            if (textComboTransform.localScale.x < START_X_SCALE)
            {
               textComboState = FADE;
               
               Vector3 _scale = textComboTransform.localScale;
               _scale.x = START_X_SCALE;
               _scale.y = START_Y_SCALE;
               textComboTransform.localScale = _scale;
            }
         }
         else if (textComboState == FADE)
         {
            // FADE shrinks the combo popup at 3 per second and lowers its alpha at the same rate,
            // so the popup vanishes in 0.5 s. ComputeScore restores alpha to 1 on the next hit.
            textComboTransform.localScale = textComboTransform.localScale - new Vector3(_deltaTime * 3, _deltaTime * 3, 0);
            Color _color = textComboRenderer.material.color;
            _color.a = _color.a - _deltaTime * 3;
            textComboRenderer.material.color = _color;
            
            // Clamps negative scale to zero so the popup never flips inside out, and the hide
            // check below fires on this frame.
            if (textComboTransform.localScale.x < 0)
            {
               Vector3 _scale = textComboTransform.localScale;
               _scale.x = 0;
               _scale.y = 0;
               textComboTransform.localScale = _scale;
            }
            
            // Hides the popup and returns it to IDLE, so Update stops touching it until a Show or
            // Compute call sets it up again.
            if (textComboTransform.localScale.x <= 0 && textComboTransform.localScale.y <= 0)
            {
               showComboStat = false;
               
               textComboState = IDLE;
               
               textComboTransform.gameObject.SetActive(false);
            }
         }
      }
      
      if (showCoinsStat)
      {
         if (textCoinsState == SCALE_DOWN)
         {
            // The coins popup and icon shrink by the same amount at 1 unit per second. The text
            // goes from 3.0 to 1.5 in 1.5 s, then fades to 0 in another 1.5 s, and its alpha is
            // not changed.
            textCoinsTransform.localScale = textCoinsTransform.localScale - new Vector3(_deltaTime, _deltaTime, 0);
            eCoinTransform.localScale = eCoinTransform.localScale - new Vector3(_deltaTime, _deltaTime, 0);

            if (textCoinsTransform.localScale.x < START_X_SCALE)
            {
               textCoinsState = FADE;
               
               Vector3 _scale = textCoinsTransform.localScale;
               _scale.x = START_X_SCALE;
               _scale.y = START_Y_SCALE;
               textCoinsTransform.localScale = _scale;
            }
         }
         else if (textCoinsState == FADE)
         {
            textCoinsTransform.localScale = textCoinsTransform.localScale - new Vector3(_deltaTime, _deltaTime, 0);
            eCoinTransform.localScale = eCoinTransform.localScale - new Vector3(_deltaTime, _deltaTime, 0);
            
            if (textCoinsTransform.localScale.x < 0)
            {
               Vector3 _scale = textCoinsTransform.localScale;
               _scale.x = 0;
               _scale.y = 0;
               textCoinsTransform.localScale = _scale;
            }
            
            if (textCoinsTransform.localScale.x <= 0 && textCoinsTransform.localScale.y <= 0)
            {
               showCoinsStat = false;
               
               textCoinsState = IDLE;
               
               textCoinsTransform.gameObject.SetActive(false);
               // The icon is hidden together with the text, at whatever scale it has reached.
               eCoinRenderer.gameObject.SetActive(false);
            }
         }
      }

      if (showScoreStat)
      {
         if (textScoreState == SCALE_DOWN)
         {
            // The score popup follows the same 1 unit per second timing as the coins popup, with
            // no icon and no alpha change.
            textScoreTransform.localScale = textScoreTransform.localScale - new Vector3(_deltaTime, _deltaTime, 0);
            if (textScoreTransform.localScale.x < START_X_SCALE)
            {
               textScoreState = FADE;
               
               Vector3 _scale = textScoreTransform.localScale;
               _scale.x = START_X_SCALE;
               _scale.y = START_Y_SCALE;
               textScoreTransform.localScale = _scale;
            }
         }
         else if (textScoreState == FADE)
         {
            textScoreTransform.localScale = textScoreTransform.localScale - new Vector3(_deltaTime, _deltaTime, 0);
            
            if (textScoreTransform.localScale.x < 0)
            {
               Vector3 _scale = textScoreTransform.localScale;
               _scale.x = 0;
               _scale.y = 0;
               textScoreTransform.localScale = _scale;
            }
            
            if (textScoreTransform.localScale.x <= 0 && textScoreTransform.localScale.y <= 0)
            {
               showScoreStat = false;
               
               textScoreState = IDLE;
               
               textScoreTransform.gameObject.SetActive(false);
            }
         }
      }
   }

   /// <summary>
   /// A soft clear zeroes the tallies but leaves the component running and the popups as they are.
   /// A hard clear also disables Update and hides every popup. Neither resets the live combo count
   /// or comboTimer.
   /// </summary>
   public virtual void  Clear ( bool soft  )
   {
      if (!soft)
      {
         this.enabled = false;
         
         if ((textComboTransform != null))
            textComboTransform.gameObject.SetActive(false);
         if ((textCoinsTransform != null))
            textCoinsTransform.gameObject.SetActive(false);
         if ((textScoreTransform != null))
            textScoreTransform.gameObject.SetActive(false);

         if ((eCoinRenderer != null))
            eCoinRenderer.gameObject.SetActive(false);
      }
      
      currentScore = lastScore = 0;

      maxComboCount = maxHitComboCount = 0;
      
      enemiesKilledCount = starsCollectedCount = coinsCollectedCount = 0;
      
      savedGirlsCount = 
         bonusCoinsEarned = bonusScoreObtained = 
            bonusCoinsGenerated = 0;
      
      lastBonusCoinsCollected = lastBonusScoreObtained = 0;
   }
   
   /// <summary>
   /// With generateCombo set, the score is multiplied by the hit count, so base 100 on the third
   /// hit adds 300. Outside the PLAY/UPDATE states the count and score still grow, but the popup is
   /// not shown and comboTimer is not zeroed. The added amount is handed to EnemyHandler, and
   /// LoopHandler is flagged to show it. Without generateCombo, the raw score is added.
   /// </summary>
   public static void  ComputeScore ( int score,  bool generateCombo,  Vector3 newPos )
   {
      if (generateCombo)
      {
         currentHitComboCount ++;
         
         int _scoreToAdd = score * currentHitComboCount;
         currentScore += _scoreToAdd;
         
         if (LoopHandler.loopMainState == LoopHandler.PLAY_STATE
             && LoopHandler.loopSubState == LoopHandler.UPDATE_STATE)
         {
            comboTimer = 0;
            showComboStat = true;
            textComboState = SCALE_DOWN;
            
            textComboTransform.gameObject.SetActive(true);
            
            Vector3 _scale = textComboTransform.localScale;
            _scale.x = END_X_SCALE;
            _scale.y = END_Y_SCALE;
            textComboTransform.localScale = _scale;
            
            Color _color = textComboRenderer.material.color;
            _color.a = 1f;
            textComboRenderer.material.color = _color;
            
            // Only the x position follows the hit; y and z keep their scene values.
            Vector3 _position = textComboTransform.localPosition;
            _position.x = newPos.x;
            textComboTransform.localPosition = _position;
         }
      
         LoopHandler.needEnemyScoreText = true;
         EnemyHandler.enemyLatestScore = _scoreToAdd;
      }
      else
         currentScore += score;
   }

   /// <summary>
   /// Works only during the PLAY/UPDATE states; otherwise nothing is queued. The amount is only
   /// displayed here and is not added to any tally.
   /// </summary>
   public static void  ShowCoins ( int bonusCoins )
   {
      if (LoopHandler.loopMainState == LoopHandler.PLAY_STATE
          && LoopHandler.loopSubState == LoopHandler.UPDATE_STATE)
      {
         showCoinsStat = true;
         textCoinsState = SCALE_DOWN;
         
         textCoinsTransform.gameObject.SetActive(true);
         
         Vector3 _scale = textCoinsTransform.localScale;
         _scale.x = END_X_SCALE * 0.8f;
         _scale.y = END_Y_SCALE * 0.8f;
         textCoinsTransform.localScale = _scale;
         
         Color _color = textCoinsRenderer.material.color;
         _color.a = 1f;
         textCoinsRenderer.material.color = _color;
         
         lastBonusCoinsCollected = bonusCoins;
      }
   }

   /// <summary>
   /// Same as ShowCoins but for the score popup. It does not reset alpha, since the score fade
   /// never lowers it.
   /// </summary>
   public static void  ShowScore ( int bonusScore )
   {
      if (LoopHandler.loopMainState == LoopHandler.PLAY_STATE
          && LoopHandler.loopSubState == LoopHandler.UPDATE_STATE)
      {
         showScoreStat = true;
         textScoreState = SCALE_DOWN;
         
         textScoreTransform.gameObject.SetActive(true);
         
         Vector3 _scale = textScoreTransform.localScale;
         _scale.x = END_X_SCALE * 0.8f;
         _scale.y = END_Y_SCALE * 0.8f;
         textScoreTransform.localScale = _scale;
         
         lastBonusScoreObtained = bonusScore;
      }
   }

   /// <summary>
   /// Closes the current combo at once, with the same bookkeeping Update uses on timeout. It
   /// switches the combo popup to FADE, which takes effect only while showComboStat is still set.
   /// </summary>
   public static void  FlushComboStats ()
   {
      if (currentHitComboCount > 0)
      {
         if (currentHitComboCount > 1)
            maxComboCount ++;
         if (currentHitComboCount > maxHitComboCount)
            maxHitComboCount = currentHitComboCount;
      }
         
      comboTimer = 0;
      currentHitComboCount = lastHitComboCount = 0;
      
      textComboState = FADE;
   }

   public virtual void Main() 
   {
   }
}
