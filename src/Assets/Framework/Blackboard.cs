using UnityEngine;


/*
 * El objetivo de esta clase es evitar herencias, crear singletons o persistir objetos en escena.
 * Su uso, debería estar limitado simplemente a consultar información. No hay que abusar de este recurso.
 * Dado que utiliza estáticos, no hay que olvidarse de eliminar los datos que hayamos guardado.
 * 
 * USAR SOLO DE MANERA TEMPORAL
 */
public static class Blackboard {

    #region Web Service Values
    public static int rankingChallengeId = 1;			//ID del ranking Challenge, que contendrá los puntos botados en ese ranking.
    public static int rankingSurvivalPointsId = 2;		//ID del ranking Survival basado en Score, que contendrá los obtenidos en ese ranking.
    public static int rankingSurvivalTimeId = 3;        //ID del ranking Survival basado en Timepo de Juego, que contendrá los obtenidos en ese ranking.
    public static int rankingValbezaId = 4;				//ID del ranking Valbeza basado en puntuación
	#endregion

    //Tiempo de cada modalidad de juego
	#region Game Times
    public static int challengeGameTime = 60;
    public static int survivalGameTime = 30;
    #endregion

    #region RatioValues
    public static bool ratioAdaptedToWidth = false;
    public static float xRatio = 0;
    public static float yRatio = 0;
    #endregion

    #region ShootTypes
    public static float failedShotLimit = 65.0F;   //porcentaje en el que el tiro es fallado
    public static float scoredShotLimit = 80.0F;   //a partir de , el tiro se considera perfecto
    public static float trailShotLimit = 100.0F;    //a partir de ese porcentaje el resto se consideran parabolas fallada y perfecta
    public enum ShootType
    {
        Ok = 1,
        Ko,
        Perfect
    };
    public static BIInterface.PlatformEvent m_platform;
    #endregion

    public static Vector3 scoreNotification;

    #region COLORS
    public static Color colorBlueButtonMenu = new Color(0.17647F, 0.20784F, 0.2549F);	//Color azul de los botones del menú 45x53x65
    public static Color colorOrangeInGame = new Color(1f, 0.653f, 0f, 1f);	//Color naranja usado en Ingame
    public static Color colorScoreInGame = new Color(1f, 0.596f, 0f, 1f);		//Color amarillo puntuación Ingame
    public static Color colorTimeInGame = new Color(0f, 0.666f, 1f, 1f);		//Color azul del tiempo Ingame
    public static Color colorBlueTimeInGame = new Color(0.372f, 0.741f, 1f, 1f);		//Color azul que usamos en algunos textos Ingame
    public static Color colorBlueTimeInGameStrong = new Color(0f, 0.455f, 1f, 1f);		//Color azul que usamos en algunos textos Ingame
    public static Color colorFeedbackMessageShadow = new Color(0f, 0.078f, 1f, 1f);		//Color azul que usamos en la sombra del mensaje de feedback Ingame
    public static Color colorPinkPrineren = new Color(1F, 0.4314F, 0.851F);		//Color rosa que usamos en algunos textos Ingame
    public static Color colorBrownMenu = new Color(0.3568F, 0.1411F, 0F, 1F);
    public static Color colorGreenIngame = new Color(0F, 1F, 0F);
    #endregion

    #region FONT SIZES
    public static int smallFontSize;
    public static int medFontSize;
    public static int bigFontSize;
    public static int hugeFontSize;
    public static int hugeFontSize2;
    public static int ingameFontSize;	//Tamaño de letra base para el juego
    #endregion
    #region FONTS
    public static Font m_apexNewMedium = null;	//Fuente usada en la interfaz del juego
    public static Font m_apexNewBold = null;	//Fuente usada para textos en negrita en la interfaz del juego
    public static Font m_tonduInGame = null;	//Fuente especial
    #endregion

    #region VECTORES
    public static Vector3 fireBallPos = new Vector3(-0.007f, 0.1642f, -0.2698021f);
    public static Vector2 BaseScreenRes =  new Vector2(640,960);
    public static Vector2 BannerSize = new Vector2(640,100);
    #endregion

    #region MATCH VALUES
    public static int CoinsFirstGame = 5;	//Monedas que se le daran al jugador en su 1ª partida
	public static int numberOfPlayers = 12;	//Jugadores que hay en la lista del ranking Challenge
    #endregion

    #region BANNERS
    public static string LastAdUrlOpened = string.Empty;
    #endregion

    #region TRAMAS
    public static int TramaVersion = 2;
    #endregion
    public static float Ratio
    {
        get;
        set;
    }
	
    public static Vector3 GetBallTorque()
    {
        return new Vector3((Random.value * -20) - 15f, Random.Range(-4f, 4f), Random.Range(-4f, 4f));
    }
	
    public static BIInterface.PlatformEvent GetPlatform()
    {
		return BIInterface.PlatformEvent.android;
    }
    public static float GetMatchId()
    {
        float index = PlayerPrefs.GetFloat("GamesPlayed");
        return index;
    }
    public static void AddNewMatch()
    {
        float playerMatchId = PlayerPrefs.GetFloat("GamesPlayed");
        playerMatchId += 1;
        PlayerPrefs.SetFloat("GamesPlayed", playerMatchId);
    }
}
