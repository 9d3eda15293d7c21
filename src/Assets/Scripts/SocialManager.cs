using UnityEngine;

public static class SocialManager
{
	//LEADERBOARD CONSTANTS
	//IOS ---------------------------------------
	public static void ShowLeaderboard()
	{
		
	}

	public static void ShowLeaderboardValbeza()
	{
		Application.OpenURL("http://www.league-portal.example/participa/basketdudes/ranking");
	} 
	//---------------------------------------



	public static void ShowAchievements()
	{
	}



	//ANDROID -------------
	static int[] m_iosRankingId = new int[]
	{
		0, //Endless
		1, //Battle
		2, //Survival
		3, //TimeAttack
	};
	
	static int[] m_androidRankingId = new int[]
	{
		0, //Endless
		7919, //Battle
		7921, //Survival
		7923, //TimeAttack
	};

	static int[] m_androidAchievementsId = new int[]
	{
		12055, //Achievement_speed
		
		12057, //Achievement_speed_1
		12059, //Achievement_speed_2
		12061, //Achievement_speed_3
		
		12063, //Achievement_consecutive
		
		12065, //Achievement_consecutive_5
		12067, //Achievement_consecutive_10
		12069, //Achievement_consecutive_15
		
		12071, //Achievement_maxTimeAttackScore
		
		12073, //Achievement_maxTimeattackScore_20
		12075, //Achievement_maxTimeattackScore_25
		12077, //Achievement_maxTimeattackScore_30
		
		12079, //Achievement_maxSurvivalTime
		
		12081, //Achievement_maxSurvivalTime_40
		12083, //Achievement_maxSurvivalTime_50
		12085, //Achievement_maxSurvivalTime_60
		12087, //Achievement_maxSurvivalTime_70
		
		12089, //Achievement_totalTime
		
		12091, //Achievement_totalTime_10
		12093, //Achievement_totalTime_50
		12095, //Achievement_totalTime_100
		12097, //Achievement_totalTime_150
		12099, //Achievement_totalTime_200
		
		12103, //Achievement_totalTricolors
		
		12105, //Achievement_totalTricolors_10
		12107, //Achievement_totalTricolors_15
		12109, //Achievement_totalTricolors_20
		12111, //Achievement_totalTricolors_25
		12113, //Achievement_totalTricolors_30
		
		12115, //Achievement_perfecttime
		12117, //Achievement_perfecttime_alwayscrowded
		12119, //Achievement_perfecttime_freepace
		12121, //Achievement_perfecttime_perfectionist
		12123, //Achievement_perfecttime_startingtonotice
		
		12125, //Achievement_lotsofoil
		12127, //Achievement_lotsofoil_oilyman
		12129, //Achievement_lotsofoil_oilycar
		12131, //Achievement_lotsofoil_giantvessel
		12133, //Achievement_lotsofoil_oilrig
		
		12135, //Achievement_trails
		12137, //Achievement_trails_catcher
		12819, //Achievement_trails_gundog
		12821, //Achievement_trails_pointer
		12823, //Achievement_trails_slaughter
	};

	static bool m_androidLogged = false;
	
	//------------ METHODS --------------

	public static void Init ()
	{
	}

	public static void ProcessAuthenticationGameCenter(bool success)
	{
		if (success)
		{
			Debug.Log("Authenticated, checking achievements");
		}
		else
		{
			Debug.Log("Failed to authenticate");
		}
		Social.CreateLeaderboard();
	}


	public static void ReportScore(long newScore, int rankingId)
	{
	}
	
	public static void ReportAchievement(string achievement, int progress)
	{
	}
	
	public static void DeleteAllData ()
	{
		
		//Delete all prefs
		PlayerPrefs.DeleteAll ();
	}

	//------------ PUBLIC METHODS --------------
}
