/// <summary>
/// Records one game's results: each shot's outcome in a 25-slot array indexed by ball number, each
/// rack's score in a 5-slot array, the remaining seconds clamped at zero, and a time bonus.
/// AddShootResult maps result 0 to Failed, 1 to Scored or Tricolor, and any other value to the
/// trail variants. AddTimeBonus adds its clamped bonus to m_finalScore, so a later AddFinalResult
/// overwrites that sum.
/// </summary>
public class GameScoresResult
{    
	public enum BallType 
	{
		NotShot,
		Scored,
		TrailScored,
		Tricolor,
		TrailTricolor,
		Failed		
	};
	
	public int m_remainingSeconds;
	public float m_timeBonus;
	public float m_finalScore;
	public float[] m_racksScore = new float[5];
	public GameScoresResult.BallType[] m_shotsResult = new GameScoresResult.BallType[25];

   	public GameScoresResult()
    {
    }

	public void AddShootResult(byte result, bool isTricolor, byte ballNumber)
	{
		BallType type;
		if (result == 0)
			type = BallType.Failed;
		else if (result == 1)
		{
			if (isTricolor)
				type = BallType.Tricolor;
			else
				type = BallType.Scored;
		}
		else
		{
			if (isTricolor)
				type = BallType.TrailTricolor;
			else
				type = BallType.TrailScored;
		}
		
		m_shotsResult[ballNumber] = type;
	}
	
	public void AddRackResult(int rackNumber, float score)
	{
		m_racksScore[rackNumber] = score;
	}
	
	public void AddRemainingSeconds(int seconds)
	{
		if (seconds < 0)
			m_remainingSeconds = 0;
		else
			m_remainingSeconds = seconds;
	}
	
	public void AddTimeBonus(float timeBonus)
	{
		if (timeBonus <= 0)
		{
			m_timeBonus = 0.0f;
		}
	    else
		{
			m_timeBonus = timeBonus;
		}
        m_finalScore += m_timeBonus;
	}
	
	public void AddFinalResult(float finalScore)
	{
		m_finalScore = finalScore;
	}	
}
