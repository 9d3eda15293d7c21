/*
 * Keeps the score for one shooting round. AddScore takes a ball number and a result byte for each
 * shot: 0 is a miss, 1 is a score, and any other value is a trail. It updates the streak counters,
 * awards base points scaled by the streak and the player bonus, and adds bonus points for streaks,
 * tricolor sets and completed racks. In survival mode it also adds seconds through the game. Every
 * award goes through AddExtraPoints, which updates the total, the per-rack array and the game's
 * score display. Init must run before AddScore because it sets m_game and resets every counter.
 */
using UnityEngine;

public class ScoreManager : ScriptableObject
{
	/// <summary>
	/// Running total. GetTimeBonus also adds to it directly.
	/// </summary>
	private float m_totalScore;
	private const float m_consecutiveScored = 10f;
	private const float m_consecutiveScoredTricolor = 20f;
	/// <summary>
	/// Kept between 1 and 5 by SetMultiplier from m_consecutiveTotalShoots, and sent to the game
	/// with each score update.
	/// </summary>
	private int m_multiplier;
	/// <summary>
	/// Streak of shots that were not missed (scored or trail), reset only by a miss. It drives the
	/// fire effect, the multiplier and the base points.
	/// </summary>
	private int m_consecutiveTotalShoots;
	/// <summary>
	/// Counts non-missed shots toward the 5-in-a-row reward. It goes back to 0 when the reward is
	/// given or on a miss.
	/// </summary>
	private int m_shootsInARow;
	private const float m_shootsInARowReward = 30f;
	/// <summary>
	/// Non-missed shots in the current rack. It is reset by a miss and by GetRackFinishedBonus on
	/// each rack's tricolor ball.
	/// </summary>
	private int m_shootsInRack;
	/// <summary>
	/// Separate streak kept by AddConsecutiveScoredShoot; AddScore sets it to 0 on a miss.
	/// </summary>
	private int m_consecutiveScoredShoots;
	private int m_maxConsecutiveScoredShoots;
	/// <summary>
	/// Trail shots in the current rack; a value of 5 marks a full-trail rack.
	/// </summary>
	private int m_consecutiveTrailInOneRackShoots;
	/// <summary>
	/// Tricolors scored toward the 5-tricolor bonus. It wraps to 0 after each award.
	/// </summary>
	private int m_tricolorBallsScored;
	private int m_racksCompleted;
	/// <summary>
	/// This and the four bonus fields below are multiplied by the player bonus in Init.
	/// </summary>
	private float m_trailPoints = 10f;
	private float m_rackBonus = 30f;
	private float m_rackTrailBonus = 50f;
	private float m_allRacksBonus = 100f;
	private float m_allRacksTrailBonus = 500f;

	private const int m_shootSeconds = 1;
	private const int m_shootTricolorSeconds = 2;
	private const int m_shootTrailSeconds = 1;
	private const int m_rackCompleteSeconds = 2;
	private const int m_trailRackCompleteSeconds = 2;

	private const float m_allTriColorBallsBonus = 20f;
	private const int m_maxConsecutiveScored = 5;
	private const int m_timeMultiplier = 1;

	private Game m_game;
	/// <summary>
	/// Points per rack, indexed by ballNumber / 5. Ball numbers must stay below 25, or the index in
	/// AddExtraPoints throws.
	/// </summary>
	private float[] m_racks = new float[5];

	private int m_totalBalls;
	private int m_scoredBalls;
	private int m_scoredTricolor;
	private int m_trails;
	private int m_failedShots;
	//POINTS BY SHOOT
	private float m_scorePoints;
	private float m_scoreTricolorPoints;

	//Game Mode
	private Game.GameMode m_gameMode;
	/// <summary>
	/// Set from the game mode in Init; only in survival mode do shots and racks add seconds.
	/// </summary>
	private bool m_survivalMode;											

	/// <summary>
	/// Multiplies the base shot points, the streak reward and the tricolor set bonus; a value of 0
	/// makes all of them 0.
	/// </summary>
	private int m_playerBonus = 0;

	public void Init (Game game, Game.GameMode gameMode, int playerBonusScore, int playerTrailBonusScore)
	{
		m_game = game;
		m_gameMode = gameMode;
		m_playerBonus = playerBonusScore;

		m_totalScore = 0;
		m_multiplier = 1;
		m_consecutiveTotalShoots = 0;
		m_shootsInARow = 0;
		m_shootsInRack = 0;
		m_consecutiveScoredShoots = 0;
		m_maxConsecutiveScoredShoots = 0;
		m_consecutiveTrailInOneRackShoots = 0;
		m_tricolorBallsScored = 0;
		m_racksCompleted = 0;

		// With a player bonus of 2, the rack bonus becomes 60 and the trail points become 20.
		m_rackBonus *= playerBonusScore;
		m_rackTrailBonus *= playerBonusScore;
		m_allRacksBonus *= playerBonusScore;
		m_allRacksTrailBonus *= playerBonusScore;
		m_trailPoints *= playerBonusScore;

		m_totalBalls = 0;
		m_scoredBalls = 0;
		m_scoredTricolor = 0;
		m_trails = 0;
		m_failedShots = 0;

		if(gameMode == Game.GameMode.Survival){
			m_survivalMode = true;
		} else {
			m_survivalMode = false;
		}

		// Base points per shot before the streak and player-bonus scaling in AddScoredShootPoints.
		m_scorePoints = 1.0f;
		m_scoreTricolorPoints = 5.0f;

		Court.SetOnFire(false);
	}

	/// <summary>
	/// Order matters: the shot is counted first, then the 5-in-a-row reward, then the rack check,
	/// so the rack check sees this shot.
	/// </summary>
	public void AddScore (int ballNumber, byte shootResult)	{

		bool isTricolor = false;
		m_totalBalls ++;

		//Scored
		if (shootResult != 0) {
			// The longest streak is updated for trails as well as scored shots.
			AddConsecutiveScoredShoot ();
		} else {
			m_consecutiveScoredShoots = 0;
		}

		// Balls 4, 9, 14, 19 and 24 are tricolor: the last ball of each group of five.
		if (ballNumber % 5 == 4) {
			isTricolor = true;
		}

		//-------------RESULT TYPE---------------/
		if (shootResult == 0) {
			CountFailedShoot ();

		} else if (shootResult == 1) {
			CountScoredShoot(ballNumber, isTricolor);

		} else {
			CountTrailShoot (ballNumber, isTricolor);
		}
		//-------------RESULT TYPE---------------/

		if(m_shootsInARow == 5){
			m_shootsInARow = 0;
			AddExtraPoints(m_shootsInARowReward * m_playerBonus, true, ballNumber, LocalizationManager.GetTextById(91));
		}

		// Only the tricolor ball closes a rack, so the rack bonus is checked once per five balls.
		if(isTricolor){
			GetRackFinishedBonus(ballNumber);
		}
	}

	//------------ PRIVATE COUNTING SHOOTS METHODS ------------//

	/*
	* COUNT FAILED SHOOTS IN +- THE TRIPLE
	*/
	private void CountFailedShoot(){
		// A miss clears all three streaks. SetMultiplier then shows a multiplier of 1.
		m_consecutiveTotalShoots = 0;
		m_shootsInARow = 0;
		m_shootsInRack = 0;

		Court.SetOnFire (false);

		m_failedShots ++;
		
		SetMultiplier ();
	}

	/*
	* COUNT SHOOTS WITH POINTS
	*/
	private void CountScoredShoot (int ballNumber, bool isTricolor){
		
		//Points
		m_scoredBalls ++;
		m_consecutiveTotalShoots ++;
		m_shootsInARow ++;
		m_shootsInRack ++;

		// The fire effect starts on the fifth non-missed shot in a row and stays on until a miss
		// turns it off.
		if (m_consecutiveTotalShoots >= 5) {
			Court.SetOnFire(true);
		}
		
		// The multiplier is set before the points are added, so the score update sends the
		// multiplier that includes this shot.
		SetMultiplier ();
		AddScoredShootPoints (ballNumber, isTricolor);
		
		//Survival Mode
		if (m_survivalMode) {
			if (isTricolor) {
				AddExtraSeconds(m_shootTricolorSeconds);
			} else {
				AddExtraSeconds(m_shootSeconds);
			}
		}
		
		//Tricolors
		if (isTricolor) {
			m_tricolorBallsScored ++;
			m_scoredTricolor ++;
			// Every fifth tricolor scored gives the set bonus; the tricolors do not need to be
			// consecutive.
			if(m_tricolorBallsScored == 5){
				m_tricolorBallsScored = 0;
				AddExtraPoints (m_allTriColorBallsBonus*m_playerBonus, true, ballNumber, LocalizationManager.GetTextById(92));
			}
		}
	}

	/// <summary>
	/// Counts a trail like a scored shot for the streaks and base points, but does not raise
	/// m_scoredBalls. The trail bonus grows with the total trail count: with a player bonus of 1,
	/// the third trail gives 10 * 3 = 30.
	/// </summary>
	private void CountTrailShoot(int ballNumber, bool isTricolor)	{
		//Points
		m_consecutiveTotalShoots ++;
		m_shootsInARow ++;
		m_shootsInRack ++;

		if (m_consecutiveTotalShoots >= 5) {
			Court.SetOnFire(true);
		}

		m_consecutiveTrailInOneRackShoots ++;

		m_trails ++;
		m_game.GetHUD().SetTrailNumber(m_trails);
		AddExtraPoints (m_trailPoints * m_trails, true, ballNumber, LocalizationManager.GetTextById(97));
						
		SetMultiplier ();
				
		//Survival
		if (m_survivalMode) {
			AddExtraSeconds(m_shootTrailSeconds);
		}
				
		AddScoredShootPoints (ballNumber, isTricolor);
		if (isTricolor) {
			m_tricolorBallsScored++;
			m_scoredTricolor ++;
			if(m_tricolorBallsScored == 5){
				m_tricolorBallsScored = 0;
				AddExtraPoints (m_allTriColorBallsBonus*m_playerBonus, true, ballNumber, LocalizationManager.GetTextById(92));
			} 
				
		} 
	}

	/// <summary>
	/// Base points are the streak (capped at 5) times the player bonus times 1, or times 5 for a
	/// tricolor. A streak of 3 with bonus 2 on a tricolor gives 3 * 2 * 5 = 30; a streak of 7 with
	/// bonus 2 on a normal ball gives 5 * 2 * 1 = 10. Not a bonus, so it shows as floating text at
	/// the hoop.
	/// </summary>
	private void AddScoredShootPoints(int ballNumber, bool isTricolor){
		
		//Points
		float extraPoints;
		
		int consecutiveBonusShoots;
		
		if (m_consecutiveTotalShoots >= m_maxConsecutiveScored) {
			consecutiveBonusShoots = m_maxConsecutiveScored;
		} else {
			consecutiveBonusShoots = m_consecutiveTotalShoots;
		}


		if (isTricolor) {
			extraPoints = consecutiveBonusShoots * m_playerBonus * m_scoreTricolorPoints;

		} else {
			extraPoints = consecutiveBonusShoots * m_playerBonus * m_scorePoints;
		}
		
		AddExtraPoints (extraPoints, false, ballNumber, string.Empty);
	}
	 
	/*
	* ANALYZE RACK COMBINATION FINISHED SHOOTS
	*/
	private void GetRackFinishedBonus(int ballNumber){

		// A rack counts as completed only when all five of its shots were not missed.
		if(m_shootsInRack == 5){
			m_racksCompleted ++;
			
			GameConfig.AddRackCompleted(m_gameMode);

			if (m_survivalMode) {
				AddExtraSeconds(m_rackCompleteSeconds);
			}
						
			if(m_consecutiveTrailInOneRackShoots == 5) {
				AddTrailRackReward(ballNumber); //Full Trail
			} else {
				AddRackReward(ballNumber);
			}
		}		

		// Reset even when the rack was not completed, so each rack starts from zero.
		m_shootsInRack = 0;
		m_consecutiveTrailInOneRackShoots = 0;
	}

	/*
	* ADD RACK REWARD POINTS
	*/
	private void AddRackReward (int ballNumber){
		
			// m_racksCompleted counts across the whole round: the first four completed racks give
			// the rack bonus, the fifth and later give the all-racks bonus.
			if (m_racksCompleted < 5) {		
			AddExtraPoints (m_rackBonus, true, ballNumber, LocalizationManager.GetTextById(93));
				
			} else {
			AddExtraPoints (m_allRacksBonus, true, ballNumber, LocalizationManager.GetTextById(94));
			}
	}

	/*
	* ADD RACK REWARD POINTS
	*/
	private void AddTrailRackReward (int ballNumber){
			// Same split as AddRackReward, but with the larger full-trail amounts.
			if (m_racksCompleted < 5) {
			AddExtraPoints (m_rackTrailBonus, true, ballNumber, LocalizationManager.GetTextById(95));
				
			} else {
			AddExtraPoints (m_allRacksTrailBonus, true, ballNumber, LocalizationManager.GetTextById(96));
			}
	}

	/*
	* ADD EXTRASECONDS TO SURVIVAL MODE
	*/
	private void AddExtraSeconds(int seconds){
		m_game.AddSeconds (seconds);
	}
	//------------ PRIVATE COUNTING SHOOTS METHODS ------------//

	//------------- POINTS AN POINTS ------------//

	/*
	* ADD POINTS TO PLAYER
	*/
	private void AddExtraPoints (float points, bool bonus, int ballNumber, string bonusName)	{


		if(!bonus) {
				GameObject obj = (GameObject) Instantiate (Resources.Load ("Assets/bundles/Effects/ScoreText"));
				ScoreText scoreText = obj.GetComponent<ScoreText> ();
				scoreText.Init (Court.GetHoopPosition (), points.ToString (), bonus);
				obj.transform.parent = Court.GetParticleParent ();
				
			} else {
				m_game.GetHUD().ShowEnqueuedMessage(GetCenteredMessage("+" + points.ToString(), bonusName));
				
			}
		
		m_totalScore += points;
		
		// For example, ball 13 adds to rack 2.
		int rackIndex = ballNumber / 5;
		m_racks[rackIndex] += points;

		m_game.UpdateScore (m_totalScore, m_multiplier);
	}

	/// <summary>
	/// Pads the points with one "  \t" for every third character by which the message is longer. A
	/// 13-character message with "+30" gives (13 - 3) / 3 = 3 pads. If the message is not longer,
	/// the count is 0 or negative and no padding is added.
	/// </summary>
	private string GetCenteredMessage(string points, string bonusMessage){
		string result = string.Empty;

		int scoreLenght = points.Length;
		int messageLenght = bonusMessage.Length;
		int borders = (messageLenght-scoreLenght)/3;
		
		for(int i = 0;i < borders;i++){
			points = "  \t" + points;
		}
		
		result = points + "\n" + bonusMessage;

		return result;
	}

	/*
	* Set combo multiplier for actual combo
	*/
	private void SetMultiplier (){
		
		// The multiplier equals the streak, clamped to 1..5: a streak of 0 gives 1, 3 gives 3, and
		// 8 gives 5.
		m_multiplier = m_consecutiveTotalShoots;

		if (m_consecutiveTotalShoots == 0) {
			m_multiplier = 1;
		} else if (m_consecutiveTotalShoots >= m_maxConsecutiveScored) {
			m_multiplier = m_maxConsecutiveScored;
		}

		// The effect shows only while the streak is 5 or less, so it stops repeating once the
		// multiplier is capped. It still shows after a miss, with 1.
		if(m_consecutiveTotalShoots <= 5){
			m_game.GetHUD().ShowMultiplierEffect(m_multiplier);
		}
	}
	//------------- POINTS AN POINTS ------------//

	//----------- SURVIVAL MODE ---------//
	public float GetTimeBonus (int seconds)
	{
		
		// Negative seconds count as 0. With m_timeMultiplier at 1, 12 seconds add 12 points. The
		// per-rack array and the game display are not updated here.
		if (seconds <= 0){
			seconds = 0;
			}
		m_totalScore += seconds * m_timeMultiplier;

		return seconds * m_timeMultiplier;
	}
	//----------- SURVIVAL MODE ---------//

	//----------- RESULTS SCORE ---------//
	public float GetCurrentScore ()
	{
		return m_totalScore;
	}

	public MenuResultadosSurvival.SurvivalResults GetSurvivalResults()
	{
		MenuResultadosSurvival.SurvivalResults results = new MenuResultadosSurvival.SurvivalResults ();

		// Integer division, so only whole racks count: 23 balls give 4.
		results.racks = m_totalBalls/5;
		results.scored = m_scoredBalls;
		results.tricolor = m_scoredTricolor;
		results.trails = m_trails;
		results.failed = m_failedShots;
		results.points = m_totalScore;

		return results;
	}

	public float[] GetRackResults()
	{
		// Returns the array itself, so any change the caller makes also changes this object's rack
		// scores.
		return m_racks;
	}
	//----------- RESULTS SCORE ---------//

	public void AddConsecutiveScoredShoot ()
	{
		// The game is told only when a new maximum is reached.
		m_consecutiveScoredShoots ++;
		if (m_maxConsecutiveScoredShoots < m_consecutiveScoredShoots) {
			m_maxConsecutiveScoredShoots = m_consecutiveScoredShoots;
			m_game.SetMaxConsecutiveScored(m_consecutiveScoredShoots);
		}
	}
}
