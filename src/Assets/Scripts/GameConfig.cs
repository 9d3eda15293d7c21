/*
 * Keeps the game's persistent state in static dictionaries for statistics records, player locks,
 * achievement flags and options, backed by Unity PlayerPrefs and, for player locks and coins,
 * EncryptedPlayerPrefs. Init must run before most other members, because the getters, counters and
 * setters index dictionaries that only LoadAllKeys creates. Gameplay code bumps counters in memory
 * and SaveRecords writes them out. CheckIfAchievementsUnlocked compares the totals with fixed
 * thresholds, queues the codes that are met, marks them and saves. Unlocked achievements and
 * queued ranking scores are reported through SocialManager in SyncAchievementsAndRankings, and
 * per-player best scores live directly in PlayerPrefs under name-prefixed keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no instance state: every field and method is static, so Instance only hands out an object
/// reference while all data is reached through the static members.
/// </summary>
public sealed class GameConfig
{

    #region nested classes

    // Esta clase se utiliza para almacenar las solicitudes de envío de puntuación y no reintentar siempre
    // la operación de envío
    public struct RankingScore {
        /// <summary>
        /// Truncated to long when SyncAchievementsAndRankings reports it, so a fractional part is
        /// dropped.
        /// </summary>
        public float score;
        public int rankingId;

        /// <summary>
        /// Two values built from the same score and ranking compare equal under the default struct
        /// Equals, which EnqueueScore and RemoveEnqueuedScore rely on to find matching entries in
        /// the queue.
        /// </summary>
        public RankingScore( float newScore, int ranking) {
            score = newScore;
            rankingId = ranking;
        }

    }

    /// <summary>
    /// Its numbers match the integer stored under the "Idioma" option: Init and LoadAllStoredData
    /// treat 0 as Spanish and anything else as English.
    /// </summary>
    public enum LanguageType : byte
    {
        SPANISH = 0,
        ENGLISH = 1
    }

       /// <summary>
    /// Códigos de los logros relacionados con el servicio de social que se utiliza en el recurso de Achievements 
    /// </summary>
    public enum AchievementsCode : byte
    {
        /// <summary>
        /// Each number is the key in m_achivementsInfo, the PlayerPrefs key through ToString (e.g.
        /// "100") and the id passed to SocialManager.ReportAchievement. CheckIfAchievementsUnlocked
        /// chooses a family by numeric range, so codes within a family must stay contiguous. 138 is
        /// not used, and 141 to 143 fall outside every range, so only the Valbeza methods set them.
        /// Because the enum is byte-backed, values cannot exceed 255.
        /// </summary>
        C100Canastas = 100,
        C1000Canastas = 101,
        C5000Canastas = 102,
        C10000Canastas = 103,
        C25000Canastas = 104,
        C50000Canastas = 105,
        C100000Canastas = 106,
        C100Estelas = 107,
        C500Estelas = 108,
        C1000Estelas = 109,
        C2400Estelas = 110,
        C5000Estelas = 111,
        C10000Estelas = 112,
        C25BalonesMulticolor = 113,
        C100BalonesMulticolor = 114,
        C500BalonesMulticolor = 115,
        C1000BalonesMulticolor = 116,
        C3000BalonesMulticolor = 117,
        C5000BalonesMulticolor = 118,
        CFalla100Lanzamientos = 119,
        CFalla500Lanzamientos = 120,
        CFalla1000Lanzamientos = 121,
        CConsiguePuntuacionde500 = 122,
        CConsiguePuntuacionde1000 = 123,
        CConsiguePuntuacionde2500 = 124,
        CConsiguePuntuacionde5000 = 125,
        CConsiguePuntuacionde9000 = 126,
        CConsiguePuntuacionde15000 = 127,
        CConsiguePuntuacionde25000 = 128,
        CConsiguePuntuacionde50000 = 129,
        CConsiguePuntuacionde70000 = 130,
        CConsiguePuntuacionde100000 = 131,
        CDesbloquea3Jugador = 132,
        CDesbloquea7Jugadores = 133,
        CDesbloqueaTodosJugadores = 134,
        CAguanta2MinutosEnSurvival = 135,
        CAguanta4MinutosEnSurvival = 136,
        CAguanta8MinutosEnSurvival = 137,
        CPartidasJugadas100 = 139,
        CPartidasJugadas200 = 140,
        CJuegaPrimeraVezNamlocValbeza = 141,
        CJuegaPrimeraVezOctopusValbeza = 142,
        CJuegaPrimeraVezValbeza = 143
    }

    #endregion

    #region Singleton Members

    /// <summary>
    /// Created when the type initializes, before the static constructor body runs.
    /// </summary>
    private static readonly GameConfig instance = new GameConfig();

    private GameConfig() { }

    /// <summary>
    /// Creates only the two queues; the four dictionaries stay null until Init runs LoadAllKeys, so
    /// any member that indexes them before then throws NullReferenceException.
    /// </summary>
    static GameConfig() {
        m_achievementsEnqueded = new List<int>();
        m_scoresEnqueded = new List<RankingScore>();

    }


    public static GameConfig Instance {
        get { return instance; }
    }

    #endregion


    #region Members

    // Diccionario para los récords
    private static Dictionary<string, float> m_recordKeys;
    // Diccionario para los jugadores bloqueados
    private static Dictionary<string, int> m_playersLocked;
    // Diccionario para logros conseguidos
    private static Dictionary<int, int> m_achivementsInfo;
    // Diccionario par opciones
    private static Dictionary<string, int> m_configOptions;


    // No se persisten los records de canastas consecutivas y es suficiente con este member dada su frecuencia
    // de utilización
    private static float m_curScoredRecord;

    // Lista a comprobar de logros conseguidos
    private static List<int> m_achievementsEnqueded;
    // Lista a comprobar de puntuaciones conseguidas
    private static List<RankingScore> m_scoresEnqueded;


    #endregion

    #region Config player locks


    /// <summary>
    /// Startup order matters. A store without the "ProperPk" flag is migrated first. Then every
    /// dictionary is rebuilt with defaults. Only after that are either the first-run values written
    /// or the saved values read over the defaults. IsFirstTimeInitialized sets its flag when it
    /// answers true, so the first-run branch executes once per PlayerPrefs store.
    /// </summary>
    public static void Init()
    {
        // LoadFirstInsecure sets "ProperPk" itself, so this migration runs once; the lock map it
        // builds is replaced by LoadAllKeys right after.
        if (!PlayerPrefs.HasKey("ProperPk"))
        {
            LoadFirstInsecure();
        }

        // Carga y guarda las keys en el playerprefs
        LoadAllKeys();

        // On a first run the defaults just built in memory are written out, and LoadAllStoredData
        // is skipped because there is nothing saved to read.
        if (IsFirstTimeInitialized()) {
            SavePlayersLocked();
            InitFirstTimeAchievements();
            // Only the exact string "es" gives option 0 (Spanish); any other stored value gives 1
            // (English).
            if(PlayerPrefs.GetString("YourLanguageKey")=="es")
            {
                LocalizationManager.SetLanguage(SystemLanguage.Spanish);
                // Both PlayerPrefs and the in-memory option are set, so later SaveConfig calls
                // write the same value back.
                PlayerPrefs.SetInt("Idioma", 0);
                m_configOptions["Idioma"] = 0;
            }
            else
            {
                LocalizationManager.SetLanguage(SystemLanguage.English);
                PlayerPrefs.SetInt("Idioma", 1);
                m_configOptions["Idioma"] = 1;
            }
            // This "GamesPlayed" key is separate from the "PartidasJugadas" record that
            // AddGamePlayed counts and CheckIfGamesPlayedAchievement reads.
            PlayerPrefs.SetFloat("GamesPlayed", 0);
            // Se desbloquean los personajes de la primera vez aquellos que no portan coste de desbloqueo en coins
            // y cuentan con el nivel de desbloqueo por defecto
            InitialPlayersUnlock();
        }
        else {
            // Returning players get saved values copied over the defaults, and the sound, FX and
            // language options are applied to SoundManager and LocalizationManager.
            LoadAllStoredData();
        }
    }

    // Se desbloquean los jugadores que no portan coste de juego y el número de partidas requerido es 0
    private static void InitialPlayersUnlock() {
        // The key array only supplies the count. Each player is looked up by index i through
        // PlayersInfo, so the index list, the info lookup and the name lookup must share one
        // ordering. Each match goes through UnlockPlayer, which rewrites the whole lock map to the
        // encrypted store on every call.
        string[] keys = PlayersInfo.GetPlayersIndex();
        for (int i = 0; i < keys.Length; i++) {
            if ((PlayersInfo.GetPlayerInfo(i).coinsToUnlock == 0) && (PlayersInfo.GetPlayerInfo(i).playerRequirement == 0)) {
                    UnlockPlayer(PlayersInfo.GetPlayerName(i));
                }
        }
    }

    private static void InitFirstTimeAchievements()
    {
        // Writes 0 under each code's decimal text, so every achievement has a stored entry for
        // LoadAllStoredData to read back on later runs.
        List<int> keys = new List<int>(m_achivementsInfo.Keys);
        foreach (int key in keys)
        {
            PlayerPrefs.SetInt(key.ToString(), 0);
        }
        // Sets the starting coin balance in the encrypted store; on a first run this replaces the
        // value LoadFirstInsecure may have copied earlier in the same Init.
        EncryptedPlayerPrefs.SetInt("Coins", Blackboard.CoinsFirstGame);

    }

    /// <summary>
    /// Has a side effect: the first call sets the flag and answers true, so a second call in the
    /// same run, or any later run, answers false.
    /// </summary>
    private static bool IsFirstTimeInitialized() {
        if (!PlayerPrefs.HasKey("FirstTimeInitialized")) {
            Debug.Log("FIRST TIME INITIALIZED");
            PlayerPrefs.SetInt("FirstTimeInitialized", 1);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Each loader replaces its dictionary with a new one holding defaults, so anything held in
    /// memory before this call is dropped.
    /// </summary>
    private static void LoadAllKeys()
    {
        // Carga diccionario de récords
        LoadRecordKeys();
        // Carga jugadores bloqueados
        LoadPlayersLocked();
        // Carga diccionario de logros conseguidos
        LoadAchievementsLocked();
        // Carga las opciones de config
        LoadConfigOptions();

    }

    /// <summary>
    /// These are the record keys at start. The per-mode counters build keys by suffixing
    /// "Challenge" or "Survival", so each such pair must be listed here or the indexer throws
    /// KeyNotFoundException. All start at 0, and for returning players they are overwritten from
    /// PlayerPrefs.
    /// </summary>
    private static void LoadRecordKeys() {
        m_recordKeys = new Dictionary<string, float>();
        m_recordKeys.Add("PartidasJugadas", 0.0f);
        m_recordKeys.Add("CanastasConsecutivas", 0.0f);
        m_recordKeys.Add("TiempoDeJuego", 0.0f);
        m_recordKeys.Add("Efectividad", 0.0f);
        m_recordKeys.Add("BalonesTricolores", 0.0f);
        m_recordKeys.Add("RacksCompletosChallenge", 0.0f);
        m_recordKeys.Add("CanastasChallenge", 0.0f);
        m_recordKeys.Add("CanastasFalladasChallenge", 0.0f);
        m_recordKeys.Add("CanastasTricolorChallenge", 0.0f);
        m_recordKeys.Add("EstelasChallenge", 0.0f);
        m_recordKeys.Add("MejorPuntuacionChallenge", 0.0f);
        m_recordKeys.Add("MejorPuntuacionValbeza", 0.0f);
        m_recordKeys.Add("RacksCompletosSurvival", 0.0f);
        m_recordKeys.Add("CanastasSurvival", 0.0f);
        m_recordKeys.Add("CanastasFalladasSurvival", 0.0f);
        m_recordKeys.Add("CanastasTricolorSurvival", 0.0f);
        m_recordKeys.Add("EstelasSurvival", 0.0f);
        m_recordKeys.Add("MejorPuntuacionSurvivalPoints", 0.0f);
        m_recordKeys.Add("MejorPuntuacionSurvivalTime", 0.0f);
    }

    
    /// <summary>
    /// Moves lock flags and coins from plain PlayerPrefs into EncryptedPlayerPrefs. The plain value
    /// for each player name replaces the default, the map is written encrypted, the plain coin
    /// count is copied, and "ProperPk" marks the move as done.
    /// </summary>
    public static void LoadFirstInsecure()
    {
        LoadPlayersLocked();
        List<string> keys = new List<string>(m_playersLocked.Keys);
        foreach (string key in keys)
        {
            // A missing plain key reads as 0 (locked) and replaces the default that
            // LoadPlayersLocked gave that player.
            m_playersLocked[key] = PlayerPrefs.GetInt(key, 0);
        }
        SavePlayersLocked();
        EncryptedPlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0));
        PlayerPrefs.SetInt("ProperPk", 1);
    }

    /// <summary>
    /// Overwrites each default with its stored value. The keys come from the dictionaries, so a
    /// stored key not listed by the Load methods is not read, and a listed key that is missing from
    /// storage reads as 0.
    /// </summary>
    private static void LoadAllStoredData()
    {
        // Records
        List<string> keys = new List<string>(m_recordKeys.Keys);
        // The keys were copied into a list first, which lets this loop assign values without
        // enumerating the dictionary it writes to.
        foreach (string key in keys) {
            m_recordKeys[key] = PlayerPrefs.GetFloat(key);
        }

        // Lista de personajes desbloqueados
        List<string> keysPlayersLocked = new List<string>(m_playersLocked.Keys);
        foreach (string key in keysPlayersLocked) {
            // Lock flags come from the encrypted store, where SavePlayersLocked or the migration
            // put them; 0 means locked.
            m_playersLocked[key] = EncryptedPlayerPrefs.GetInt(key, 0);
            Debug.Log("CARGA PLAYER " + key + " : " + EncryptedPlayerPrefs.GetInt(key, 0));
        }

        // Lista de logros conseguidos
        List<int> keysAchievements = new List<int>(m_achivementsInfo.Keys);
        foreach (int key in keysAchievements) {
            // Achievement flags are read back under the code's decimal text, e.g. code 107 from
            // key "107".
            m_achivementsInfo[key] = PlayerPrefs.GetInt(key.ToString());
        }
                

        // Opciones de configuración
        List<string> keysConfig = new List<string>(m_configOptions.Keys);
        foreach (string key in keysConfig) {
            m_configOptions[key] = PlayerPrefs.GetInt(key);
            // Any nonzero stored value turns sound on, and only 0 turns it off. FX follows the
            // same rule, and language maps 0 to Spanish and anything else to English.
            if (key == "SonidoOn") {
                if (m_configOptions[key] == 0) {
                    // SONIDO DESACTIVADO
                    SoundManager.SetSound(false);
                }
                else {
                    // SONIDO ACTIVADO 
                    SoundManager.SetSound(true);
                }
            }
            else if (key == "FXOn") {
                if (m_configOptions[key] == 0) {
                    // FX DESACTIVADO
                    SoundManager.SetFX(false);
                }
                else {
                    // FX ACTIVADO
                    SoundManager.SetFX(true);
                }
            }
            else if (key == "Idioma") {
                if (m_configOptions[key] == 0) {
                    LocalizationManager.SetLanguage(SystemLanguage.Spanish);
                }
                else {
                    LocalizationManager.SetLanguage(SystemLanguage.English);
                }
            }
            Debug.Log("CONFIG: " + key + " = " + m_configOptions[key]);

        }
        // NO SE ALMACENA EN LA PERSISTENCIA! (por su poca importancia)
        m_curScoredRecord = PlayerPrefs.GetFloat("CanastasConsecutivas");
    }

    /// <summary>
    /// Writes every entry, including any key that AddBestScore added at run time. The counters
    /// exist only in memory until this runs, and it does not call PlayerPrefs.Save.
    /// </summary>
    public static void SaveRecords() {
        foreach (KeyValuePair<string, float> pair in m_recordKeys) {
            PlayerPrefs.SetFloat(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Writes the full lock map each time, so a single change made by UnlockPlayer rewrites every
    /// player's entry.
    /// </summary>
    private static void SavePlayersLocked() {
        foreach (KeyValuePair<string, int> pair in m_playersLocked) {
            EncryptedPlayerPrefs.SetInt(pair.Key, pair.Value);
        }
    }
    /// <summary>
    /// Unlike the other savers it calls PlayerPrefs.Save to flush to disk, and it then reports
    /// through SyncAchievementsAndRankings, so every achievement save also contacts SocialManager.
    /// </summary>
    private static void SaveAchievements() {
        foreach (KeyValuePair<int, int> pair in m_achivementsInfo) {
            PlayerPrefs.SetInt(pair.Key.ToString(), pair.Value);
        }
        PlayerPrefs.Save();

        // SINCONIZAR LOGROS
        SyncAchievementsAndRankings();

    }

    /// <summary>
    /// Writes all three options. The setters change one entry and let this persist the whole set;
    /// PlayerPrefs.Save is not called.
    /// </summary>
    private static void SaveConfig() {
        foreach (KeyValuePair<string, int> pair in m_configOptions) {
            PlayerPrefs.SetInt(pair.Key, pair.Value);
        }
    }
    #endregion

    #region load methods


    /// <summary>
    /// Builds the lock map from PlayersInfo: players with no coin cost and no requirement start
    /// unlocked (1), and all others start locked (0). Dictionary.Add throws ArgumentException if
    /// two players share a name.
    /// </summary>
    private static void LoadPlayersLocked()
    {
        m_playersLocked = new Dictionary<string, int>();
        string[] players = PlayersInfo.GetPlayersIndex();
        for (int i = 0; i < players.Length; i++) {
            if ((PlayersInfo.GetPlayerInfo(i).coinsToUnlock == 0) && (PlayersInfo.GetPlayerInfo(i).playerRequirement == 0)) {
                m_playersLocked.Add(players[i], 1);
            }
            else {
                m_playersLocked.Add(players[i], 0);
            }
            // Each per-player record is read with a default of 0 and written back, which keeps
            // existing values and creates missing keys, so every listed player has all four
            // best-score keys.
            PlayerPrefs.SetFloat(players[i] + "_RecordChallengePoints", PlayerPrefs.GetFloat(players[i] + "_RecordChallengePoints", 0));
            PlayerPrefs.SetFloat(players[i] + "_RecordSurvivalPoints", PlayerPrefs.GetFloat(players[i] + "_RecordSurvivalPoints", 0));
            PlayerPrefs.SetFloat(players[i] + "_RecordSurvivalTime", PlayerPrefs.GetFloat(players[i] + "_RecordSurvivalTime", 0));
            PlayerPrefs.SetFloat(players[i] + "_RecordValbezaPoints", PlayerPrefs.GetFloat(players[i] + "_RecordValbezaPoints", 0));

        }
    }

    



    #endregion




    /// <summary>
    /// Lists the achievements that the checks, loads and sync iterate over. A code left out here
    /// would never be checked or reported, and UnlockAchievement would throw KeyNotFoundException
    /// for it. A code added twice makes Add throw.
    /// </summary>
    private static void LoadAchievementsLocked()
    {
        m_achivementsInfo = new Dictionary<int, int>();
        m_achivementsInfo.Add((int)AchievementsCode.C100Canastas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C1000Canastas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C5000Canastas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C10000Canastas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C25000Canastas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C50000Canastas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C100000Canastas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C100Estelas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C500Estelas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C1000Estelas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C2400Estelas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C5000Estelas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C10000Estelas, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C25BalonesMulticolor, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C100BalonesMulticolor, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C500BalonesMulticolor, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C1000BalonesMulticolor, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C3000BalonesMulticolor, 0);
        m_achivementsInfo.Add((int)AchievementsCode.C5000BalonesMulticolor, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CFalla100Lanzamientos, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CFalla500Lanzamientos, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CFalla1000Lanzamientos, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde500, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde1000, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde2500, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde5000, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde9000, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde15000, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde25000, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde50000, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde70000, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CConsiguePuntuacionde100000, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CDesbloquea3Jugador, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CDesbloquea7Jugadores, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CDesbloqueaTodosJugadores, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CAguanta2MinutosEnSurvival, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CAguanta4MinutosEnSurvival, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CAguanta8MinutosEnSurvival, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CPartidasJugadas100, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CPartidasJugadas200, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CJuegaPrimeraVezOctopusValbeza, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CJuegaPrimeraVezNamlocValbeza, 0);
        m_achivementsInfo.Add((int)AchievementsCode.CJuegaPrimeraVezValbeza, 0);

    }
    /// <summary>
    /// A stored value wins. When a key is absent the defaults are Spanish (0) with sound and FX on
    /// (1).
    /// </summary>
    private static void LoadConfigOptions()
    {
        m_configOptions = new Dictionary<string, int>();
        if (PlayerPrefs.HasKey("Idioma"))
            m_configOptions.Add("Idioma", PlayerPrefs.GetInt("Idioma"));
        else
            m_configOptions.Add("Idioma", 0);

        if (PlayerPrefs.HasKey("SonidoOn"))
            m_configOptions.Add("SonidoOn", PlayerPrefs.GetInt("SonidoOn"));
        else
            m_configOptions.Add("SonidoOn", 1);

        if (PlayerPrefs.HasKey("FXOn"))
            m_configOptions.Add("FXOn", PlayerPrefs.GetInt("FXOn"));
        else
            m_configOptions.Add("FXOn", 1);
    }

    /// <summary>
    /// Stores the choice as 1 or 0 and persists all options; it does not call SoundManager, so
    /// applying the change is left to the caller.
    /// </summary>
    public static void SetMusicState(bool active) {
        if (active) {
            m_configOptions["SonidoOn"] = 1;
        }
        else {
            m_configOptions["SonidoOn"] = 0;
        }
        SaveConfig();
    }

    /// <summary>
    /// Same pattern as SetMusicState for the FX option.
    /// </summary>
    public static void SetFXState(bool active) {
        if (active) {
            m_configOptions["FXOn"] = 1;
        }
        else {
            m_configOptions["FXOn"] = 0;
        }
        SaveConfig();
    }


    /// <summary>
    /// Nonzero means enabled, matching how LoadAllStoredData applies the stored value at startup.
    /// </summary>
    public static bool IsMusicEnabled() {
        int enabled = m_configOptions["SonidoOn"];
        if (enabled == 0) {
            return false;
        }
        return true;
    }

    public static bool IsFXEnabled() {
        int enabled = m_configOptions["FXOn"];
        if (enabled == 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the raw option; by LanguageType, 0 is Spanish and 1 is English.
    /// </summary>
    public static int GetLanguage()
    {
        return m_configOptions["Idioma"];
    }
    /// <summary>
    /// Stores any integer without a range check and does not call LocalizationManager; the stored
    /// value takes effect on the next load through LoadAllStoredData.
    /// </summary>
    public static void SetLanguage(int lang)
    {
        m_configOptions["Idioma"] = lang;
        SaveConfig();
    }

    /// <summary>
    /// An unknown name logs an error and counts as unlocked (false). A stored 0 means locked and
    /// any other value means unlocked.
    /// </summary>
    public static bool IsPlayerLocked(string playerName) {
        if (!m_playersLocked.ContainsKey(playerName)) {
            Debug.Log("ERROR: JUGADOR no encontrado en el data config");
            return false;
        }
        int value = m_playersLocked[playerName];
        Debug.Log("PLAYER " + playerName + " locked: " + value);
        if(value == 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Answers false for every name without consulting the lock map.
    /// </summary>
    public static bool IsPlayerLockedValbeza(string playerName) {
        return false;
    }

    /// <summary>
    /// An unknown name is ignored after logging. Otherwise the flag becomes 1 and the whole map is
    /// written to the encrypted store at once.
    /// </summary>
    public static void UnlockPlayer(string playerName) {
        if (!m_playersLocked.ContainsKey(playerName)) {
            Debug.Log("ERROR: JUGADOR no encontrado en el data config");
            return;
        }
        m_playersLocked[playerName] = 1;
        SavePlayersLocked();
    }

    #region statistics

    /// <summary>
    /// Any mode other than Challenge, Valbeza included, maps to "Survival", so its statistics land
    /// in the Survival counters.
    /// </summary>
    private static string GetFullModeName(Game.GameMode mode) {
        if (mode == Game.GameMode.Challenge) {
            return "Challenge";
        }
        return "Survival";
    }
    /*
     * Añade una partida a la lista de estadísticas
     * */
    public static void AddGamePlayed() {
        // incrementa 1 en una partida jugada
        string key = "PartidasJugadas";
        // Memory only: SaveRecords persists it, and CheckIfGamesPlayedAchievement reads the
        // persisted value, not this one.
        float oldVal = m_recordKeys[key];
        m_recordKeys[key] = oldVal + 1;
        Debug.Log("GAMES PLAYED: " + (oldVal + 1));
    }

    public static float GetGamesPlayed() {
        return m_recordKeys["PartidasJugadas"];
    }

    /*
     * Añade un rack al contador de estadísticas
     * */
    public static void AddRackCompleted(Game.GameMode mode) {
        // Challenge gives "RacksCompletosChallenge" and every other mode gives
        // "RacksCompletosSurvival"; LoadRecordKeys creates both.
        string key = "RacksCompletos" + GetFullModeName(mode);
        float oldVal = m_recordKeys[key];
        m_recordKeys[key] = oldVal + 1;
    }

    /*
     * Añade una canasta al contador de estadísticas
     * */
    public static void AddBallScored(Game.GameMode mode) {
        // Keys are "CanastasChallenge" or "CanastasSurvival", summed later by
        // CheckIfScoredAchievement.
        string key = "Canastas" + GetFullModeName(mode);
        float oldVal = m_recordKeys[key];
        m_recordKeys[key] = oldVal + 1;
    }
    /*
     * Añade a las estadísticas una canasta fallada
     * */
    public static void AddBallFailed(Game.GameMode mode) {
        // Feeds the failure totals that CheckIfFailedAchievement sums across both modes.
        string key = "CanastasFalladas" + GetFullModeName(mode);
        float oldVal = m_recordKeys[key];
        m_recordKeys[key] = oldVal + 1;
    }

    /*
     * Añade una canasta con todos los balones tricolores
     * */
    public static void AddTricolorScored(Game.GameMode mode) {
        // Feeds the multicolour totals that CheckIfScoredMulticolorAchievement sums across both
        // modes.
        string key = "CanastasTricolor" + GetFullModeName(mode);
        float oldVal = m_recordKeys[key];
        m_recordKeys[key] = oldVal + 1;
    }
    /* 
     * Añade una estela al contador de las estadísticas
     * */
    public static void AddTrail(Game.GameMode mode) {
        // Feeds the trail totals that CheckIfTrailsAchievement sums across both modes.
        string key = "Estelas" + GetFullModeName(mode);
        float oldVal = m_recordKeys[key];
        m_recordKeys[key] = oldVal + 1;
    }

    /*
     * Añade la mejor puntuación al contador de las estadísticas
     * */
    public static void AddBestScore(int rankingNumber, float newScore) {
        // The key is built from the ranking id; for example the challenge id gives
        // "MejorPuntuacion_RecordChallengePoints". An id that matches none of the four leaves the
        // key as "MejorPuntuacion".
        string key = "MejorPuntuacion";
        if (rankingNumber == Blackboard.rankingChallengeId) {
            key += "_RecordChallengePoints";
        }
        else if (rankingNumber == Blackboard.rankingSurvivalPointsId) {
            key += "_RecordSurvivalPoints";
        }
        else if (rankingNumber == Blackboard.rankingSurvivalTimeId) {
            key += "_RecordSurvivalTime";
        }
        else if (rankingNumber == Blackboard.rankingValbezaId)
        {
            // This branch appends without an underscore, so the key becomes
            // "MejorPuntuacionRecordValbeza".
            key += "RecordValbeza";
        }

        // The new score is compared with the saved PlayerPrefs value, which reads as 0 when
        // absent. The indexer assignment adds the key to m_recordKeys if LoadRecordKeys did not
        // list it, and SaveRecords later persists it under that name. An equal or lower score
        // returns before reporting.
        float oldRecord = PlayerPrefs.GetFloat(key);
        if (newScore > oldRecord) {
            m_recordKeys[key] = newScore;
        }
        else {
            return;
        }
        // Todo esto sólo para los rankings
        if (Court.GetGameMode() != Game.GameMode.Valbeza)
        {
            // Reporting truncates to long, e.g. 1234.9 becomes 1234. In Valbeza mode the record is
            // still updated but nothing is reported.
            SocialManager.ReportScore((long)newScore, rankingNumber);
        }
        
    }

    /*
     * Viene a actualizar a nivel de memoria el nuevo record de canastas consecutivas pero no 
     * lo persiste hasta que el jugador pierde.
     * Este método sí que protege de la pérdida de su record previo si no persiste
     * */
    public static void AddNewScoredInARowRecord(float curScored) {
        // Beating the cached best writes PlayerPrefs at once: with a cached 7 and curScored 9, 9
        // is stored and cached. An equal or lower value changes nothing. PlayerPrefs.Save is not
        // called here.
        if (curScored > m_curScoredRecord) {
            PlayerPrefs.SetFloat("CanastasConsecutivas", curScored);
            m_curScoredRecord = curScored;
        }
    }
    #endregion


    #region achievements
    /*
     * Desbloquea un logro según su código
     * Si el logro estaba desbloqueado no modifica nada
     * */
    public static void UnlockAchievement( int achievementNumber)
    {
        // Returns early only for an entry already marked 1. Otherwise the flag goes to PlayerPrefs
        // and the code is queued, while the dictionary stays 0 until CheckIfAchievementsUnlocked
        // applies the queue. An unknown code throws KeyNotFoundException.
        Debug.Log("DESBLOQUEADO LOGRO: " + achievementNumber );

        // Si ya esta desbloqueado el logro no hay que hacer ninguna actualización
        if (m_achivementsInfo[achievementNumber] == 1) {
            return;
        }
        // Stored under the code's decimal text, the same key that LoadAllStoredData and
        // SaveAchievements use.
        PlayerPrefs.SetInt(achievementNumber.ToString(), 1);

        EnqueueAchievement(achievementNumber);
       

    }
    /*
     * Comprueba en base a las estadísticas si se han desbloqueado los logros
     * */
    public static void CheckIfAchievementsUnlocked()
    {
        // Only entries still at 0 are checked, and the code's numeric range picks the family
        // checker; for example 110 falls within 107 to 112 and goes to CheckIfTrailsAchievement.
        // Codes 141 to 143 match no range and are skipped.
        foreach (KeyValuePair<int, int> pair in m_achivementsInfo)
        {
            if (pair.Value == 0 ) {
                if ((pair.Key >= (int)AchievementsCode.C100Canastas) && (pair.Key <= (int)AchievementsCode.C100000Canastas)) {
                    CheckIfScoredAchievement(pair.Key, pair.Value);
                }
                else if ((pair.Key >= (int)AchievementsCode.C100Estelas) && (pair.Key <= (int)AchievementsCode.C10000Estelas)) {
                    CheckIfTrailsAchievement(pair.Key, pair.Value);
                }
                else if ((pair.Key >= (int)AchievementsCode.C25BalonesMulticolor) && (pair.Key <= (int)AchievementsCode.C5000BalonesMulticolor)) {
                    CheckIfScoredMulticolorAchievement(pair.Key, pair.Value);
                }
                else if ((pair.Key >= (int)AchievementsCode.CFalla100Lanzamientos) && (pair.Key <= (int)AchievementsCode.CFalla1000Lanzamientos)) {
                    CheckIfFailedAchievement(pair.Key, pair.Value);
                }
                else if ((pair.Key >= (int)AchievementsCode.CConsiguePuntuacionde500) && (pair.Key <= (int)AchievementsCode.CConsiguePuntuacionde100000)) {
                    CheckIfFinalScoreAchievement(pair.Key, pair.Value);
                }
                else if ((pair.Key >= (int)AchievementsCode.CDesbloquea3Jugador) && (pair.Key <= (int)AchievementsCode.CDesbloqueaTodosJugadores)) {
                    CheckIfUnlockPlayer(pair.Key, pair.Value);
                }
                else if ((pair.Key >= (int)AchievementsCode.CAguanta2MinutosEnSurvival) && (pair.Key <= (int)AchievementsCode.CAguanta8MinutosEnSurvival)) {
                    CheckIfHoldMinutes(pair.Key, pair.Value);
                }
                else if ((pair.Key >= (int)AchievementsCode.CPartidasJugadas100) && (pair.Key <= (int)AchievementsCode.CPartidasJugadas200)) {
                    CheckIfGamesPlayedAchievement(pair.Key, pair.Value);
                }

            }
        }

        // Se desbloquean todos los logros encolados
        foreach (int achievementEnqueded in m_achievementsEnqueded) {
            // The marks are applied only after the loop above ends, so the dictionary is not
            // written while it is enumerated. A code queued again, or left from an earlier call,
            // is simply set to 1 once more.
            m_achivementsInfo[achievementEnqueded] = 1;
        }

        // Se guardan los siguientes cambios
        SaveAchievements();
    }

    /// <summary>
    /// Sums baskets from both mode counters. For example, 60 challenge plus 45 survival makes 105,
    /// which meets the 100 code but not the 1000 one. Each call tests only the code passed in, and
    /// an unknown code just logs.
    /// </summary>
    private static void CheckIfScoredAchievement(int key, int val) {
        // Ya comprueba si atañe o no al juego valbeza
        float scored = m_recordKeys["CanastasChallenge"] + m_recordKeys["CanastasSurvival"];
        bool unlocked = false;
        switch (key) {
            // 100 canastas
            case (int)AchievementsCode.C100Canastas:
                if (scored >= 100) {
                    unlocked = true;
                }
                break;
            // 1000 canastas
            case (int)AchievementsCode.C1000Canastas:
                if (scored >= 1000) {
                    unlocked = true;
                }
                break;
            // 5000 canastas
            case (int)AchievementsCode.C5000Canastas:
                if (scored >= 5000) {
                    unlocked = true;
                }
                break;
            // 10000 canastas
            case (int)AchievementsCode.C10000Canastas:
                if (scored >= 10000) {
                    unlocked = true;
                }
                break;
            // 25000 canastas
            case (int)AchievementsCode.C25000Canastas:
                if (scored >= 25000) {
                    unlocked = true;
                }
                break;
            // 50000 canastas
            case (int)AchievementsCode.C50000Canastas:
                if (scored >= 50000) {
                    unlocked = true;
                }
                break;
            // 100000 canastas
            case (int)AchievementsCode.C100000Canastas:
                if (scored >= 100000) {
                    unlocked = true;
                }
                break;
            default:
                break;
        }
        // En el caso de?? que se desbloquee el logro se chekea, si no la
        // espera por si desbloquea de otros de la misma familia
        if (unlocked) UnlockAchievement(key);
        else Debug.Log("LOGRO " + key + "NO CONSEGUIDO, VALOR REAL: " + scored);
    }

    /// <summary>
    /// Same pattern over trails: EstelasChallenge plus EstelasSurvival is compared with 100, 500,
    /// 1000, 2400, 5000 or 10000, depending on the code.
    /// </summary>
    private static void CheckIfTrailsAchievement(int key, int val) {
        float scored = m_recordKeys["EstelasChallenge"] + m_recordKeys["EstelasSurvival"];
        bool unlocked = false;
        switch (key) {
            // 100 estelas
            case (int)AchievementsCode.C100Estelas:
                if (scored >= 100) {
                    unlocked = true;
                }
                break;
            // 500 estelas
            case (int)AchievementsCode.C500Estelas:
                if (scored >= 500) {
                    unlocked = true;
                }
                break;
            // 1000 estelas
            case (int)AchievementsCode.C1000Estelas:
                if (scored >= 1000) {
                    unlocked = true;
                }
                break;
            // 2400 estelas
            case (int)AchievementsCode.C2400Estelas:
                if (scored >= 2400) {
                    unlocked = true;
                }
                break;
            // 5000 estelas
            case (int)AchievementsCode.C5000Estelas:
                if (scored >= 5000) {
                    unlocked = true;
                }
                break;
            // 10000 estelas
            case (int)AchievementsCode.C10000Estelas:
                if (scored >= 10000) {
                    unlocked = true;
                }
                break;

            default:
                break;
        }
        // En el caso de?? que se desbloquee el logro se chekea, si no la
        // espera por si desbloquea de otros de la misma familia
        if (unlocked) UnlockAchievement(key);
        else Debug.Log("LOGRO " + key + "NO CONSEGUIDO, VALOR REAL: " + scored);
    }

    /// <summary>
    /// Sums multicolour baskets from both modes against 25, 100, 500, 1000, 3000 or 5000; a total
    /// of 120 meets only the first two codes.
    /// </summary>
    private static void CheckIfScoredMulticolorAchievement(int key, int val) {
        float scored= m_recordKeys["CanastasTricolorChallenge"] + m_recordKeys["CanastasTricolorSurvival"];
        bool unlocked = false;
        switch (key) {
            // 25 balones mulitcolor
            case (int)AchievementsCode.C25BalonesMulticolor:
                if (scored >= 25) {
                    unlocked = true;
                }
                break;
            // 100 balones multicolor
            case (int)AchievementsCode.C100BalonesMulticolor:
                if (scored >= 100) {
                    unlocked = true;
                }
                break;
            // 500 balones multicolor
            case (int)AchievementsCode.C500BalonesMulticolor:
                if (scored >= 500) {
                    unlocked = true;
                }
                break;
            // 1000 balones multicolor
            case (int)AchievementsCode.C1000BalonesMulticolor:
                if (scored >= 1000) {
                    unlocked = true;
                }
                break;
            // 3000 balones multicolor
            case (int)AchievementsCode.C3000BalonesMulticolor:
                if (scored >= 3000) {
                    unlocked = true;
                }
                break;
            // 5000 balones multicolor
            case (int)AchievementsCode.C5000BalonesMulticolor:
                if (scored >= 5000) {
                    unlocked = true;
                }
                break;

            default:
                break;
        }
        // En el caso de?? que se desbloquee el logro se chekea, si no la
        // espera por si desbloquea de otros de la misma familia
        if (unlocked) UnlockAchievement(key);
        else Debug.Log("LOGRO " + key + "NO CONSEGUIDO, VALOR REAL: " + scored);
    }

    /// <summary>
    /// Sums failed throws from both modes against 100, 500 or 1000; a total of 499 meets only the
    /// 100 code.
    /// </summary>
    private static void CheckIfFailedAchievement(int key, int val) {
        float failed = m_recordKeys["CanastasFalladasChallenge"] + m_recordKeys["CanastasFalladasSurvival"];
        bool unlocked = false;
        switch (key) {
            // Falla 100 lanzamientos
            case (int)AchievementsCode.CFalla100Lanzamientos:
                if (failed >= 100) {
                    unlocked = true;
                }
                break;
            // Falla 500 lanzamientos
            case (int)AchievementsCode.CFalla500Lanzamientos:
                if (failed >= 500) {
                    unlocked = true;
                }
                break;
            // Falla 1000 lanzamientos
            case (int)AchievementsCode.CFalla1000Lanzamientos:
                if (failed >= 1000) {
                    unlocked = true;
                }
                break;

            default:
                break;
        }

        // En el caso de?? que se desbloquee el logro se chekea, si no la
        // espera por si desbloquea de otros de la misma familia
        if (unlocked) UnlockAchievement(key);
        else Debug.Log("LOGRO " + key + "NO CONSEGUIDO, VALOR REAL: " + failed);
    }

    /// <summary>
    /// Uses the best of the challenge, Valbeza and survival-points records rather than their sum;
    /// survival time is not included.
    /// </summary>
    private static void CheckIfFinalScoreAchievement(int key, int val) {
        float challengeScore = m_recordKeys["MejorPuntuacionChallenge"];
        float survivalTScore = m_recordKeys["MejorPuntuacionSurvivalPoints"];
        float valbezaScore = m_recordKeys["MejorPuntuacionValbeza"];

        // The maximum starts at 0, so negative records count as 0. With challenge 3000, Valbeza
        // 800 and survival 2000 the maximum is 3000, which meets the 500, 1000 and 2500 codes
        // only.
        float[] scores = new float[3] { challengeScore, valbezaScore, survivalTScore };
        float maxScore = 0;
        for (int i = 0; i < scores.Length; i++) {
            if (scores[i] > maxScore)
                maxScore = scores[i];
        }


        bool unlocked = false;
        switch (key) {
            // Consigue la puntuación de 500
            case (int)AchievementsCode.CConsiguePuntuacionde500:
                if (maxScore >= 500) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 1000
            case (int)AchievementsCode.CConsiguePuntuacionde1000:
                if (maxScore >= 1000) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 2500
            case (int)AchievementsCode.CConsiguePuntuacionde2500:
                if (maxScore >= 2500) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 5000
            case (int)AchievementsCode.CConsiguePuntuacionde5000:
                if (maxScore >= 5000) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 9000
            case (int)AchievementsCode.CConsiguePuntuacionde9000:
                if (maxScore >= 9000) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 15000
            case (int)AchievementsCode.CConsiguePuntuacionde15000:
                if (maxScore >= 15000) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 25000
            case (int)AchievementsCode.CConsiguePuntuacionde25000:
                if (maxScore >= 25000) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 50000
            case (int)AchievementsCode.CConsiguePuntuacionde50000:
                if (maxScore >= 50000) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 70000
            case (int)AchievementsCode.CConsiguePuntuacionde70000:
                if (maxScore >= 70000) {
                    unlocked = true;
                }
                break;
            // Consigue la puntuación de 100000
            case (int)AchievementsCode.CConsiguePuntuacionde100000:
                if (maxScore >= 100000) {
                    unlocked = true;
                }
                break;
            default:
                break;
        }

        // En el caso de?? que se desbloquee el logro se chekea, si no la
        // espera por si desbloquea de otros de la misma familia
        if (unlocked) UnlockAchievement(key);
        else Debug.Log("LOGRO " + key + "NO CONSEGUIDO, VALOR REAL: " + maxScore);
    }

    /// <summary>
    /// Only the exact, case-sensitive names "Namloc" and "Octopus" have first-play achievements;
    /// any other name returns at once. Each unlock is followed by SaveAchievements, which writes
    /// the dictionary flags and syncs with SocialManager.
    /// </summary>
    public static void CheckPlayerValbezaUnlockAchievement(string playerName) {
        if (playerName != "Namloc" && playerName != "Octopus") {
            return;
        }
        if (playerName == "Namloc") {
            if (m_achivementsInfo[(int)AchievementsCode.CJuegaPrimeraVezNamlocValbeza] == 0) {
                UnlockAchievement((int)AchievementsCode.CJuegaPrimeraVezNamlocValbeza);
                SaveAchievements();
            }
        }
        else if (playerName == "Octopus") {
            if (m_achivementsInfo[(int)AchievementsCode.CJuegaPrimeraVezOctopusValbeza] == 0) {
                UnlockAchievement((int)AchievementsCode.CJuegaPrimeraVezOctopusValbeza);
                SaveAchievements();
            }
        }
    }

    /// <summary>
    /// No dictionary check here; UnlockAchievement returns early when the code is already 1, and
    /// SaveAchievements then writes and syncs in every case.
    /// </summary>
    public static void CheckIfFirstLoginValbeza() {
        UnlockAchievement((int)AchievementsCode.CJuegaPrimeraVezValbeza);
        SaveAchievements();
    }

    /// <summary>
    /// Counts entries with a nonempty name and a flag of exactly 1.
    /// </summary>
    public static int GetNumberOfPlayersUnlocked() {
        int totalUnlocked = 0;
        foreach (KeyValuePair<string, int> pair in m_playersLocked) {
            if (pair.Key != string.Empty && pair.Value == 1) {
                totalUnlocked++;
            }
        }
        return totalUnlocked;
    }

    /// <summary>
    /// Same filter as GetNumberOfPlayersUnlocked; the order follows the enumeration of
    /// m_playersLocked.
    /// </summary>
    public static string[] GetListOfPlayersUnlocked() {
        List<string> unlocked = new List<string>();
        foreach (KeyValuePair<string, int> pair in m_playersLocked) {
            if (pair.Key != string.Empty && pair.Value == 1) {
                unlocked.Add(pair.Key);
            }
        }
        return unlocked.ToArray();
    }

    /// <summary>
    /// Gives the active player's position within GetListOfPlayersUnlocked. A player not in that
    /// list, whether locked or unknown, gives 0, the same result as the first entry.
    /// </summary>
    public static int GetPlayerIndexInUnlockedPlayers() {

        string activePlayerName = Court.GetActivePlayer();
        string[] allPlayersUnlocked = GetListOfPlayersUnlocked();

        int res = 0;
        for (int i = 0; i < allPlayersUnlocked.Length; i++) {
            if (allPlayersUnlocked[i] == activePlayerName) {
                res = i;
            }
        }
        return res;
    }

    /// <summary>
    /// True once the unlocked count reaches Blackboard.numberOfPlayers; the size of the lock map
    /// itself is not consulted.
    /// </summary>
    public static bool AreAllPlayersUnlocked() {
        int totalUnlocked = GetNumberOfPlayersUnlocked();

        if(totalUnlocked < Blackboard.numberOfPlayers) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Counts the named players and the unlocked ones. Codes 132 and 133 use the absolute
    /// thresholds 3 and 7, while 134 needs every named entry unlocked, so 9 of 10 fails. An empty
    /// map gives 0 equal to 0.
    /// </summary>
    private static void CheckIfUnlockPlayer(int key, int val) {
        int totalUnlocked = 0;
        int totalPlayers = 0;
        bool unlocked = false;
        foreach (KeyValuePair<string, int> pair in m_playersLocked) {
            if (pair.Key != string.Empty ) {  
                totalPlayers++;
                if (pair.Value == 1) {
                    totalUnlocked++;
                }
            }
        }
        switch (key) {
            
            case (int)AchievementsCode.CDesbloquea3Jugador:
                if (totalUnlocked >= 3) {
                    unlocked = true;
                }
                break;
            case (int)AchievementsCode.CDesbloquea7Jugadores:
                if (totalUnlocked >= 7) {
                    unlocked = true;
                }
                break;
            case (int)AchievementsCode.CDesbloqueaTodosJugadores:
                if (totalUnlocked == totalPlayers) {
                    unlocked = true;
                }
                break;
            default:
                break;
        }
        // En el caso de?? que se desbloquee el logro se chekea, si no la
        // espera por si desbloquea de otros de la misma familia
        if (unlocked) UnlockAchievement(key);
        else Debug.Log("LOGRO " + key + "NO CONSEGUIDO, VALOR REAL: " + totalUnlocked);
    }

    /// <summary>
    /// Reads the persisted count, so games added with AddGamePlayed count only after SaveRecords
    /// has run.
    /// </summary>
    private static void CheckIfGamesPlayedAchievement(int key, int val) {
        float gamesPlayed = PlayerPrefs.GetFloat("PartidasJugadas");
        bool unlocked = false;
        switch (key) {
            // Juega 100 partidas
            case (int)AchievementsCode.CPartidasJugadas100:
                if (gamesPlayed >= 100) {
                    unlocked = true;
                }
                break;
            // Juega 200 partidas
            case (int)AchievementsCode.CPartidasJugadas200:
                if (gamesPlayed >= 200) {
                    unlocked = true;
                }
                break;
            default:
                break;
        }
        // En el caso de?? que se desbloquee el logro se chekea, si no la
        // espera por si desbloquea de otros de la misma familia
        if (unlocked) UnlockAchievement(key);
        else Debug.Log("LOGRO " + key + "NO CONSEGUIDO, VALOR REAL: " + gamesPlayed);
    }

    /// <summary>
    /// Reads the key that AddBestScore adds for the survival-time ranking once SaveRecords persists
    /// it. The thresholds 120, 240 and 480 are 60 times the minutes in the code names, so a stored
    /// 250 meets the 2- and 4-minute codes only.
    /// </summary>
    private static void CheckIfHoldMinutes(int key, int val) {
        float minutesSurvivaling;
        bool unlocked = false;

        minutesSurvivaling = PlayerPrefs.GetFloat("MejorPuntuacion_RecordSurvivalTime");


        switch (key) {
            // Mantente 2 minutos en survival
            case (int)AchievementsCode.CAguanta2MinutosEnSurvival:
                if (minutesSurvivaling >= 120) {
                    unlocked = true;
                }
                break;
            // Mantente 4 minutos en survival
            case (int)AchievementsCode.CAguanta4MinutosEnSurvival:
                if (minutesSurvivaling >= 240) {
                    unlocked = true;
                }
                break;
            // Mantente 8 minutos en survival
            case (int)AchievementsCode.CAguanta8MinutosEnSurvival:
                if (minutesSurvivaling >= 480) {
                    unlocked = true;
                }
                break;
            default:
                break;
        }
        // En el caso de?? que se desbloquee el logro se chekea, si no la
        // espera por si desbloquea de otros de la misma familia
        if (unlocked) UnlockAchievement(key);
        else Debug.Log("LOGRO " + key + "NO CONSEGUIDO, VALOR REAL: " + minutesSurvivaling);
    }


    /// <summary>
    /// Appends without a duplicate check, so a code can appear more than once;
    /// CheckIfAchievementsUnlocked marks every listed code.
    /// </summary>
    public static void EnqueueAchievement(int achievementNumber)
    {
        m_achievementsEnqueded.Add(achievementNumber);
    }

    /// <summary>
    /// Struct equality skips exact duplicates, so the same score for the same ranking is queued
    /// once, while the same score for another ranking is a separate entry.
    /// </summary>
    public static void EnqueueScore(float newScore, int rankingId) {
        RankingScore score = new RankingScore(newScore, rankingId);
        if (!m_scoresEnqueded.Contains(score)) {
            m_scoresEnqueded.Add(score);
        }
       
    }

    /// <summary>
    /// Removes the first entry with exactly equal score and ranking; a float that differs in any
    /// bit leaves the queue unchanged.
    /// </summary>
    public static void RemoveEnqueuedScore(float newScore, int rankingId) {
        RankingScore score = new RankingScore(newScore, rankingId);
        if (m_scoresEnqueded.Contains(score)) {
            m_scoresEnqueded.Remove(score);
        }
    }

    /// <summary>
    /// Reports every queued score on each call; the queue is not emptied here, so an entry stays
    /// until RemoveEnqueuedScore removes it. Then every achievement marked 1 is reported with its
    /// decimal code text and the value 100.
    /// </summary>
    public static void SyncAchievementsAndRankings() {
        // Puntuaciones
        for(int i = 0; i < m_scoresEnqueded.Count; i++) {
            RankingScore rankingScore = m_scoresEnqueded[i];
            SocialManager.ReportScore((long)rankingScore.score, rankingScore.rankingId);
        }
        // logros
        foreach(int key in m_achivementsInfo.Keys) {
            if (m_achivementsInfo[key] == 1) {
                SocialManager.ReportAchievement(key.ToString(), 100);
            }
        }
    }



    /// <summary>
    /// Keeps only the longest duration under "MaxSurvivalTime"; when the key is absent, the first
    /// duration is stored whatever its value.
    /// </summary>
    public static void AddTimePlayed(float duration) {
        if (!PlayerPrefs.HasKey("MaxSurvivalTime")) {
            PlayerPrefs.SetFloat("MaxSurvivalTime", duration);
        }
        else {
            float actualMaxTime = PlayerPrefs.GetFloat("MaxSurvivalTime");
            if (duration > actualMaxTime) {
                PlayerPrefs.SetFloat("MaxSurvivalTime", duration);
            }
        }
       
    }

    /// <summary>
    /// Accumulates across calls, e.g. a stored 30 plus 12.5 gives 42.5; the first call stores its
    /// time directly.
    /// </summary>
    public static void UpdatePlayedTime(float time) {
        if (!PlayerPrefs.HasKey("TotalTime")) {
            PlayerPrefs.SetFloat("TotalTime", time);
        }
        else {
            float actTime = PlayerPrefs.GetFloat("TotalTime");
            actTime += time;
            PlayerPrefs.SetFloat("TotalTime", actTime);
        }
    }
    /// <summary>
    /// When the new streak beats the saved one, both the record dictionary and PlayerPrefs are
    /// updated, whereas AddNewScoredInARowRecord updates only the cached field and PlayerPrefs.
    /// </summary>
    public static void CheckInMaxConsecutiveScoredRecord(float newRecord) {
        float maxConsecs = PlayerPrefs.GetFloat("CanastasConsecutivas");
        if (newRecord > maxConsecs) {
            m_recordKeys["CanastasConsecutivas"] = newRecord;
            PlayerPrefs.SetFloat("CanastasConsecutivas", newRecord);
        }
    }


    #endregion



    #region best scores player
    /// <summary>
    /// A missing key reads as 0; LoadPlayersLocked creates this key for every listed player.
    /// </summary>
    public static float GetBestChallengeScore(string playerName) {
        float val = PlayerPrefs.GetFloat(playerName + "_RecordChallengePoints");
        return val;
    }

    /// <summary>
    /// Same lookup as GetBestChallengeScore, using the "_RecordValbezaPoints" suffix.
    /// </summary>
    public static float GetBestValbezaScore(string playerName) {
        float val = PlayerPrefs.GetFloat(playerName + "_RecordValbezaPoints");
        return val;
    }
    /// <summary>
    /// The per-player best goes straight to PlayerPrefs. The global best changes only in
    /// m_recordKeys and is compared with its last saved value, so it persists on SaveRecords. With
    /// a saved global of 800, newScore 900 sets 900 in memory.
    /// </summary>
    public static void AddBestChallengeScore(float newScore, string playerName) {
        float oldRecord = PlayerPrefs.GetFloat(playerName + "_RecordChallengePoints");
        if (newScore > oldRecord) {
            PlayerPrefs.SetFloat(playerName + "_RecordChallengePoints", newScore);
        }
        // Buscamos el record del challenge
        float bestScoreRecord = PlayerPrefs.GetFloat("MejorPuntuacionChallenge");
        if (newScore > bestScoreRecord) {
            m_recordKeys["MejorPuntuacionChallenge"] = newScore;
        }
    }

    /// <summary>
    /// Same two-level update as AddBestChallengeScore, using the Valbeza keys; the in-memory global
    /// feeds CheckIfFinalScoreAchievement.
    /// </summary>
    public static void AddBestValbezaScore(float newScore, string playerName) {
        float oldRecord = PlayerPrefs.GetFloat(playerName + "_RecordValbezaPoints");
        if (newScore > oldRecord) {
            PlayerPrefs.SetFloat(playerName + "_RecordValbezaPoints", newScore);
        }
        // Buscamos el record del valbeza
        float bestScoreRecord = PlayerPrefs.GetFloat("MejorPuntuacionValbeza");
        if (newScore > bestScoreRecord) {
            m_recordKeys["MejorPuntuacionValbeza"] = newScore;
        }
    }

    /// <summary>
    /// A missing key reads as 0; LoadPlayersLocked creates the key for every listed player.
    /// </summary>
    public static float GetBestSurvivalScorePlayer(string playerName) {
        float val = PlayerPrefs.GetFloat(playerName + "_RecordSurvivalPoints");
        return val;
    }
    /// <summary>
    /// Same two-level update for survival points; the global value feeds
    /// CheckIfFinalScoreAchievement once set.
    /// </summary>
    public static void AddBestSurvivalScore(float newScore, string playerName) {
        float oldRecord = PlayerPrefs.GetFloat(playerName + "_RecordSurvivalPoints");
        if (newScore > oldRecord) {
            PlayerPrefs.SetFloat(playerName + "_RecordSurvivalPoints", newScore);
        }
        // Buscamos el record del survival
        float bestScoreRecord = PlayerPrefs.GetFloat("MejorPuntuacionSurvivalPoints");
        if( newScore > bestScoreRecord) {
            m_recordKeys["MejorPuntuacionSurvivalPoints"] = newScore;
        }
    }

    /// <summary>
    /// Reads the per-player survival time, which is 0 when never set.
    /// </summary>
    public static float GetBestSurvivalTimePlayer(string playerName) {
        float val = PlayerPrefs.GetFloat(playerName + "_RecordSurvivalTime");
        return val;
    }
    /// <summary>
    /// Same two-level update for survival time; the global "MejorPuntuacionSurvivalTime" record
    /// persists only through SaveRecords.
    /// </summary>
    public static void AddBestSurvivalTime(float newTime, string playerName) {
        float oldRecord = PlayerPrefs.GetFloat(playerName + "_RecordSurvivalTime");
        if (newTime > oldRecord) {
            PlayerPrefs.SetFloat(playerName + "_RecordSurvivalTime", newTime);
        }

        // Actualización del record del survival tiempo
        float bestScoreRecord = PlayerPrefs.GetFloat("MejorPuntuacionSurvivalTime");
        if (newTime > bestScoreRecord) {
            m_recordKeys["MejorPuntuacionSurvivalTime"] = newTime;
        }
    }
    #endregion
}
