/*
 * Keeps a static table of interface strings, each id mapping to a Spanish and English pair, and
 * returns the variant for the current language. Init must run first: it builds a fresh dictionary
 * and fills ids 1 to 160, then the 5000-range entries through AddPlayerTexts, all via AddText.
 * GetTextById reads the table against m_curLanguage, which only SetLanguage changes; SetLanguage
 * also forwards English or Spanish choices to GameConfig. Looking up an id that was never added
 * returns a visible placeholder message rather than throwing an exception.
 */
using System.Collections.Generic;

public static class LocalizationManager
{	
	/// <summary>
	/// Pairs the two translations stored for one id; GetTextById uses the Spanish field only when
	/// the current language is Spanish and the English field otherwise.
	/// </summary>
	public struct LocalizationText
	{
		public string Spanish;
		public string English;
		public LocalizationText(string spanish,string english)
		{
			this.Spanish = spanish;
			this.English = english;
		}
		
	};
	
	/// <summary>
	/// Id-to-text table; it is null until Init runs, so calling AddText or GetTextById before Init
	/// would throw a NullReferenceException on it.
	/// </summary>
	private static Dictionary<int, LocalizationText> m_textValues;
	
	/// <summary>
	/// Language used by GetTextById; it holds the enum's default value until SetLanguage is called,
	/// and any value other than Spanish yields the English text.
	/// </summary>
	private static UnityEngine.SystemLanguage m_curLanguage;
	
	/// <summary>
	/// Each call replaces the table with a new empty dictionary, so entries added earlier through
	/// the public AddText, by any caller, are lost and must be added again after Init.
	/// </summary>
	public static void Init()
	{
		m_textValues = new Dictionary<int, LocalizationText>();
	
		// The numeric ids are the keys callers pass to GetTextById; they need not be contiguous,
		// and ids 103 and 137 are never added in this range, so looking them up returns the
		// placeholder message.
		AddText(1, "ATRÁS","BACK");
		AddText(2, "JUGAR","PLAY");
		AddText(3, "CLASIFICACIÓN","LEADERBOARD");
		AddText(4, "MENÚ","MENU");
		AddText(5, "SIGUIENTE","NEXT");
		AddText(6, "REINTENTAR","RETRY");
		AddText(7, "CAMBIAR JUGADOR","CHANGE PLAYER");
		AddText(8, "PUNTUACIÓN","SCORES");
		AddText(9, "AYUDA","HELP");
		AddText(10, "IDIOMA","LANGUAGE");
		AddText(11, "MÚSICA","MUSIC");
		AddText(12, "FX","FX");
		AddText(13, "SALIR","EXIT");
		
		
		//HIGH_SCORES MENU
		AddText(14, "ESTADÍSTICAS","STATISTICS");
		// Some entries carry the same string in both languages, so switching language leaves them
		// unchanged on screen.
		AddText(15, "GAME CENTER","GAME CENTER");
		AddText(16, "LOGROS","ACHIEVEMENTS");
		AddText(17, "CANASTAS FALLADAS","MISSED SHOTS");
		
		//PLAYER_HUD
		AddText(18, "Tiro de 3","3-point shot");
		AddText(19, "Velocidad","Speed");
		AddText(20, "Anotación","Scoring");
		AddText(21, "CARROS","RACK");
		AddText(22, "BONUS","BONUS");

		//PAUSEMENU
		AddText(23, "¿Seguro?","Are you sure?");
		AddText(24, "MODO DE JUEGO","GAME MODE");

		//PRE_FLASH_SCORES
		AddText(25, "MEJOR PUNTUACIÓN","BEST SCORE");

		
		//FLASH SCORES
		AddText(26, "ESTELAS","BLUE TRAILS");
		AddText(27, "CARROS CONSEGUIDOS","RACKS COMPLETED");
		AddText(28, "PARTIDAS JUGADAS","GAMES PLAYED");
		AddText(29, "TIEMPO DE JUEGO","GAME TIME");

		//ENDGAME
		AddText(30, "TRIPLES EN EL ULTIMO SEGUNDO","LAST SECOND SHOTS");		
		AddText(31, "EQUIPO","TEAM");
		
		//OPTIONS
		AddText(32, "SONIDO","SOUND");
		// The two language option labels are identical in both languages, so each option is always
		// shown in its own language, whichever language is selected.
		AddText(33, "ENGLISH","ENGLISH");
		AddText(34, "ESPAÑOL","ESPAÑOL");
		
		AddText(35, "DEMASIADO CORTO","TOO SHORT!");
		AddText(36, "DEMASIADO ALTO","TOO HIGH!");

		// Ids 37 and 38 hold identical pairs; separate ids can share the same text, as do 41 and
		// 42, 7 and 90, 13 and 133, 66 and 72, and 120 and 127.
		AddText(37, "¡Tiro Desviado!","Off Angle Shot!");
		AddText(38, "¡Tiro Desviado!","Off Angle Shot!");
		

		// The \" escape puts a literal double-quote character at the start of both strings, unlike
		// the similar entry 40 below.
		AddText(39, "\"¡Lanza el Balón!","\"Grab the Ball!");
		AddText(40, "Lanza el Balón","Shot the Ball");
		

		AddText(41, "DESLIZADO MUY CORTO","TOO SHORT FLICK");
		AddText(42, "DESLIZADO MUY CORTO","TOO SHORT FLICK");
		
		AddText(43, "OPCIONES","OPTIONS");
		AddText(44, "DUDES","DUDES");
		AddText(45, "RESULTADOS","RESULTS");
		
		//CONFIG_MENU
		AddText(46, "Bienvenidos","Welcome");
		// The \n escapes become line breaks in the returned text; the two languages place them
		// differently, so the same id can wrap into a different number of lines.
		AddText(47, "El equipo de BasketDudes os da la bienvenida a el concurso de triples más adictivo y divertido.\n\nHa llegado el momento de medirse cara a cara desde la línea de 3.\n\n¡Tus jugadores favoritos de hoopsgame.example ahora en tu smartphone!","The BasketDudes team welcomes you\nto the most addicting and fun 3-point shootout.\nYour favorite hoopsgame.example players now on your smartphone!.\n\nTime to take on the 3-point line!");
		
		//HELP
		AddText(48, "Cómo jugar","How to play");
		AddText(49, "Desliza tu dedo sobre la pantalla para lanzar el balón. Debes iniciar el movimiento sobre el balón.","Grab and slide your finger on the screen to throw the ball. (Start movement from the ball).");
		AddText(50, "Técnica de tiro","Technique");
		AddText(51, "Tu lanzamiento dependerá de la Velocidad, la Fuerza y precisión de la orientación.","Your shots depend on the Speed, Power and the Angle accuracy.");
		AddText(52, "Modo Challenge","Challenge mode");
		AddText(53, "Tienes 60 segundos para anotar todas las canastas posibles.","You've got 60 seconds to score shots.\nMulticolor baskets count double.");
		AddText(54, "Modo Survival","Survival mode");
		AddText(55, "30 segundos prolongables dependiendo de la progresión de tu partida.\n","30 second extension depending on your match progress.\n");
		
		//ACHIEVEMENTS MENU
		AddText(56, "GENERAL","GENERAL");
		AddText(57, "MODO CHALLENGE","CHALLENGE MODE");
		AddText(58, "MODO SURVIVAL","SURVIVAL MODE");
		AddText(59, "Partidos jugados","Games played");
		AddText(60, "Estelas totales","Total Trails");
		AddText(61, "Canastas consecutivas","Scored in a row");
		AddText(62, "Carros completos","Complete racks");
		AddText(63, "Tiempo de juego","Game time");
		AddText(64, "Efectividad","Effectiveness ");
		AddText(65, "Balones tricolores","Tricolor balls");
		AddText(66, "Estelas","Trails");
		AddText(67, "Hi-Score Total","Total Hi-Score");
		
		//Estaditicas Menú
		AddText(68, "RECORDS","RECORDS");
		AddText(69, "Carros jugados","Racks played");
		AddText(70, "Canastas","Scored");
		AddText(71, "Canastas multicolor","Multicolor balls");
		AddText(72, "Estelas","Trails");
		AddText(73, "Canastas falladas","Failed shots");
		AddText(74, "Tiempo","Time");

		//FINAL de la partida endless
		AddText(75, "FINAL","FINAL");
		AddText(76, "¡Magistral!","Brilliant!");
		AddText(77, "¡Fantástico!","Terrific!");
		AddText(78, "¡Bien hecho!","Well Done!");
		AddText(79, "¡No está mal!","Not bad");
		AddText(80, "¿Qué has hecho?","What have you done?");
		AddText(81, "No tengo palabras","I'm speechless");
		AddText(82, "Eres un paquete","You're hopeless");

		//LOADING DIFICULTY
		AddText(83, "Encesta tantas canastas como puedas hasta que finalice el tiempo.\nLa práctica es imprescindible para conseguir un buen tiro.","Shoot as many baskets as you can until\ntime runs out.\nPractice is important to make good shots.");
		AddText(84, "\nCada canasta simple o doble sumará segundos a tu cronómetro.\nUn carro completo sumará 2 segundos.\n¡A ver cuánto aguantas!","Every single or double basket will add seconds to your stopwatch.\nA Complete Rack adds 2 seconds.\nLet's see what you've got!");
		AddText(85, "Estela de Precisión: ¡Consigue Estelas realizando tiros perfectos! Cada personaje tiene 3 habilidades y distintas puntuaciones.", "Precision Trail: Get Blue Trails by making perfect shots! Every character has three skills and different scoring points.");
	    AddText(86, "Las canastas multicolor puntúan el doble.\nTu puntuación se verá incrementada si anotas carros completos.\nLos tiros perfectos provocan Estelas.\nAl encadenar Estelas conseguirás multiplicar tu puntuación progresivamente.","Score a Complete Rack and raise your score. Perfect shots make Blue Trails. Shoot consecutive Blue Trails and progressively multiply your score.");
        AddText(87, "Ptos","Pts");
		
		//RANKING
		AddText(88, "RONDA","ROUND");
        AddText(89, "¡BUEN INTENTO!","WELL DONE!");
        AddText(90, "CAMBIAR JUGADOR","CHANGE PLAYER");
		AddText(91, "5 tiros seguidos", "5 In a Row");
		AddText(92, "5 tricolor anotados", "5 Multicolor Scored");
		AddText(93, "¡Carro completo!", "Full Rack!");
		AddText(94, "¡5 carros completos!", "5 Racks Completed!");
		AddText(95, "¡Carro completo de estelas!", "Full Trail Bonus!");
		AddText(96, "¡5 Carros Completos de Estelas!", "5 Full Trail Racks!");
		AddText(97, "¡Bonus por estela!", "Trail Bonus!");
		AddText(98, "¡Date prisa!", "Hurry Up!");
		AddText(99, "VOLVER A JUGAR", "RESUME GAME");
		
		//VICTORY
		AddText(100, "Ptos partido", "Total Score");
		AddText(101, "Ptos Tiempo Extra", "Extra Time Pts");
		AddText(102, "Mejor Tiempo", "Best time");
		AddText(104, "Recompensa", "Reward");
		AddText(105, "Hi-Score jugador", "Player's Hi-Score");
		AddText(106, "Resultado", "Game Result");
		AddText(107, "Tiempo", "Player's Best Time");
		AddText(108, "Mejor tiempo Total", "Best Time Ever");
		AddText(109, "Tiempo ganado", "Time Gained");
		AddText(110, "Consíguelo por ", "Get for ");
		AddText(111, "¿Estás seguro?","Are you sure?");
		AddText(112, "Tiempo del partido","Game Time");
        
		//REWARD UNLOCKED
		AddText(113,"Has desbloqueado a...","You've unlocked...");
		AddText(114,"¡ENHORABUENA!","CONGRATULATIONS!");
		
		//PLAYERPROFILE
		AddText(115,"PERFIL","PROFILE");
		AddText(116,"Si","Yes");
		AddText(117,"No","No");
		AddText(118,"PAUSA","PAUSE");
		AddText(119,"Desbloquea a","Unlock");
		AddText(120,"jugadores","players");
		AddText(121,"¡Sigue mejorando!","Keep on practicing!");
		AddText(122,"On Fire!","On Fire!");
		AddText(123,"Bitoons totales","Total Bitoons");
		AddText(124,"FINAL DE PARTIDO","END OF GAME");
		AddText(125,"Desbloquea antes a","Unlock");
		AddText(126,"para conseguir a este jugador","first to get this player");
		AddText(127,"jugadores","players");
		AddText(128,"¿SALIR DE LA PARTIDA?","EXIT GAME?");
		AddText(129,"SI","YES");
		AddText(130,"NO","NO");
		AddText(131,"TOCA PLAY PARA EMPEZAR","TOUCH PLAY TO START");
        
		// Spaces around the \n escapes are part of the stored text and are returned unchanged.
		AddText(132,"Crea tu propio equipo\n y compite online gratis\n en hoopsgame.example","Create your own team\n and compete online free\n en hoopsgame.example");
        AddText(133,"SALIR","EXIT");
		
		// Ids 134, 135, 139 and 140 are sentence fragments rather than whole messages, and they
		// carry no leading or trailing spaces of their own, so joining them with other text
		// requires adding the spacing.
		AddText(134,"¡He conseguido","I just got");
		AddText(135,"con el jugador","with the player");
		// Id 136 holds empty strings in both languages, so its lookup returns string.Empty instead
		// of the placeholder; id 137 is never added and does yield the placeholder.
		AddText(136,string.Empty, string.Empty);
		AddText(138,"Nuevo Record","New Record");
		AddText(139,"en el mejor juego de triples, Basketball Dudes Shots! @hoopsgame_team","in the best Three-Point Shootout game ever, Basketball Dudes Shots! @hoopsgame_team");
		AddText(140,"punto","point");
		
		AddText(141,"RANKING VALBEZA","VALBEZA RANKING");
		AddText(142,"Introduce tu nombre de usuario y contraseña de Espacio Liga Valbeza y pulsa enviar."," Fill your Espacio Liga Valbeza's username and password and click send.");
		AddText(143,"Enviar","Send");
		AddText(144,"Recordarme","Remember me");
		AddText(145,"Olvidé la contraseña","I forgot the password");
		AddText(146,"Regístrate","Sign Up");
		AddText(147,"Notificación","Notification");
		AddText(148,"Aceptar","OK");
		AddText(149,"Enviar puntuación","Send score");
		AddText(150,"Error de conexión","Connection error");
		AddText(151,"Compartir: ","Share: ");
		AddText(152,"La conexión con el servidor ha fallado. Disculpe las molestias. Pruebe de nuevo en unos minutos.","The connection to the server failed. Sorry for the inconvenience. Try again in a few minutes.");
		AddText(153,"Parece que tu conexión a internet no está activa.","You don't seem to have an active internet connection.");
		AddText(154,"Enviando su puntuación","Submitting your score.");
		AddText(155,"Ha ocurrido un error de conexión al enviar su puntuación. Por favor, inténtelo de nuevo","There may have been an error submitting your score, please try again.");
		AddText(156,"La puntuación fue enviada correctamente","Your score was submitted successfully");
		AddText(157,"Muchas Gracias","Thank you");
		
		AddText(158, "Novedades","Breaking News Updates");
		AddText(159, "Introduce correctamente tu nombre de usuario y contraseña","Fill your username and password correctly");

		AddText(160, "COMPRA DE MONEDAS","BUY COINS");

		// Runs last; the player texts use ids from 5000 up, so they do not overwrite any of the 1
		// to 160 entries above. If ids did collide, AddText would replace the earlier entry
		// without any error.
		AddPlayerTexts();
	}
	
	/// <summary>
	/// Adds one description per player in the 5000 range, mostly at steps of 10; insertion order
	/// does not matter because the dictionary is keyed by id. Ids 5021 and 5011 hold empty strings,
	/// so their lookups return string.Empty rather than the placeholder.
	/// </summary>
	private static void AddPlayerTexts()
	{
		// Each string embeds the score a player can reach; that figure is plain text and is not
		// read or parsed anywhere in this class.
		AddText(5020,"Frase:\n¿Creías que no llegaría?\n¡Ja! Iluso.\n\nPuede llegar a alcanzar\n4000 puntos.","Quote:\nYou thought I would't make it? Dream on!\n\nScope can reach\n4000 Points.");
		AddText(5021,string.Empty, string.Empty);
		
		AddText(5010,"Frase:\nLa derrota es para los necios.\n\nPuede llegar a alcanzar\n9000 puntos.","Quote:\nDefeat is for fools.\n\nDuque can reach\n9000 Points.");
		AddText(5011,string.Empty, string.Empty);
		
		AddText(5050,"Frase:\n¡¡¡Uoooooooo!!!\n\nPuede llegar a alcanzar\n15000 puntos.","Quote:\nWooooow!\n\nJack Lee can reach\n15000 Points.");

		AddText(5030,"Frase:\nDeja que te muestre\nel Lado Oscuro.\n\nPuede llegar a alcanzar\n20000 puntos.","Quote:\nLet me show you\nthe dark side of Basketball.\n\nSwamp can reach\n20000 Points.");

		AddText(5000,"Frase:\nUn partido es una ecuación que hay que resolver.\n\nPuede llegar a alcanzar\n30000 puntos.","Quote:\nA game is an equation to be solved.\n\nProfessor can reach\n30000 Points.");

		AddText(5070,"Frase:\n¡¡¡Ratatatatatata!!!\n\nPuede llegar a alcanzar\n50000 puntos.","Quote:\nRatatatatatata!!!\n\nMachinegun can reach\n50000 Points.");

		AddText(5100,"Frase:\nReconozco que soy impresionante.\n\nPuede llegar a alcanzar\n60000 puntos.", "Quote:\nI'm admit it, I'm amazing.\n\nCasanova can reach\n60000 Points.");

		AddText(5080,"Frase:\n¡Corred Gandules!\n\nPuede llegar a alcanzar\n70000 puntos.","Quote:\nRun, you lazybones!\n\nQuartermaster can reach\n70000 Points.");
		
		AddText(5090,"Frase:\n¡Más rápido!\n\nPuede llegar a alcanzar\n80000 puntos.","Quote:\nFaster!\n\nSpeedy Parker can reach\n80000 Points.");

		AddText(5060,"Frase:\nMirad, vamos a hacerlo\nde esta manera...\n\nPuede llegar a alcanzar\n40000 puntos.","Quote:\nListen, let's do it this way...\n\nThe Engineer can reach\n40000 Points.");
		
		AddText(5110,"Frase:\nHarder, Faster, Stronger.\n\nPuede llegar a alcanzar\n120000 puntos.","Quote:\nHarder, Faster, Stronger.\n\nThe Man can reach\n120000 Points.");
		
		AddText(5040,"Frase:\nEste es mi juego.\n\nPuede llegar a alcanzar\n140000 puntos.","Quote:\nThis is my game.\n\nMagicroissant can reach\n140000 Points.");
		
		AddText(5130,"Frase:\nEse balón no hace juego\ncon el color de tus ojos.\n\nPuede llegar a alcanzar\n188000 puntos.","Quote:\nThat ball doesn't match\nthe color of your eyes.\n\nOctopus reach\n188000 Points.");
		
		AddText(5140,"Frase:\nTu aún no sabes\ncómo me las gasto.\n\nPuede llegar a alcanzar\n73000 puntos.","Quote:\nYou still don't know\nwhat I'm made of.\n\nNamloc reach\n73000 Points.");
		
		
	}

	/// <summary>
	/// Uses the indexer rather than Dictionary.Add, so adding an id that already exists replaces
	/// its pair instead of throwing; a null string is stored as null, and GetTextById would then
	/// return it.
	/// </summary>
	public static void AddText(int textId, string spanish, string english)
	{
		m_textValues[textId] = new LocalizationText(spanish, english);
	}
	
	public static string GetTextById(int textId)
	{
		// Checked first so that an unknown id never reaches the indexer, which would throw a
		// KeyNotFoundException.
		if (m_textValues.ContainsKey(textId) == false)
		{
			// For example, GetTextById(103) returns "TEXT ID: 103 NOT EXISTS", so a missing entry
			// shows up as text instead of throwing.
			return "TEXT ID: " + textId + " NOT EXISTS";
		}

		// Only Spanish selects the Spanish field; English and every other SystemLanguage value
		// fall through to English.
		if (m_curLanguage == UnityEngine.SystemLanguage.Spanish)
		{
			return m_textValues[textId].Spanish;
		}
		else
		{
			return m_textValues[textId].English;
		}
	}
	
	public static void SetLanguage(UnityEngine.SystemLanguage newLanguage)
	{
		// Returning early when the language is unchanged also skips the GameConfig call below.
		if (newLanguage == m_curLanguage)
		{
			return;
		}
		
		// The new value is stored whatever it is, so GetTextById follows it immediately. Only
		// English and Spanish are passed on to GameConfig; any other language is kept only here
		// and produces English text.
		m_curLanguage = newLanguage;
		if (m_curLanguage == UnityEngine.SystemLanguage.English)
		{
			GameConfig.SetLanguage((byte)GameConfig.LanguageType.ENGLISH);
		}
		else if (m_curLanguage == UnityEngine.SystemLanguage.Spanish)
		{
			GameConfig.SetLanguage((byte)GameConfig.LanguageType.SPANISH);
		}
	}
	
	/// <summary>
	/// Returns the value last set by SetLanguage, or the enum's default before any call; Init does
	/// not reset it.
	/// </summary>
	public static UnityEngine.SystemLanguage GetCurrentLanguage()
	{
		return m_curLanguage;
	}
}
