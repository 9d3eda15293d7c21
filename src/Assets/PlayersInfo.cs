/*
 * Holds two fixed character rosters, a main one of twelve and a second one of two, and serves
 * their stats by name or by slot number. Init builds both rosters: it adds each character's data
 * to a dictionary keyed by name and writes that name into an array at its slot. The name lookups
 * go through the dictionaries, the number lookups go through the arrays and then the dictionaries,
 * and GetPlayerNumber goes back from a name to its slot. Init must run once before any lookup,
 * because both rosters start empty.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PlayersInfo{
	
	
	/// <summary>
	/// Per-character values set in Init. In the main roster scoreTrailBonus is always five times
	/// scoreBonus, for example 12 and 60, but the two second-roster entries do not follow that
	/// ratio.
	/// </summary>
	public struct CharacterData{
		public int shoot;
		public int speed;
		public int anotacion;
		public string image;
		public int textCode;
		public bool locked;
		public int topBarPos;
		public int bottomBarUp;
		public int bottomBarDown;
		public int perfectLineSize;
		public int scoreBonus;
		public int scoreTrailBonus;
		public int coinsToUnlock;
		public int playerRequirement;
	};
	
	/// <summary>
	/// The arrays below are sized from these counts when the class is first used. To add a
	/// character, raise the count and also fill the new slot in Init.
	/// </summary>
	private static int m_playerNumber = 12;
	private static int m_playerNumberValbeza = 2;
	
	/// <summary>
	/// Map each name to its data. Dictionary.Add in Init throws on a repeated name, so every name
	/// in a roster must be unique.
	/// </summary>
	private static Dictionary<string, CharacterData> m_charactersData = new Dictionary<string, CharacterData>();
	private static Dictionary<string, CharacterData> m_charactersDataValbeza = new Dictionary<string, CharacterData>();
	
	/// <summary>
	/// Slot-to-name tables. A slot holds null until Init writes it.
	/// </summary>
	private static string[] m_playersIndex = new string[m_playerNumber];
	private static string[] m_playersIndexValbeza = new string[m_playerNumberValbeza];
	
	/// <summary>
	/// Returns null for an unknown name, or for any name before Init has run, so callers must check
	/// HasValue before they use the result.
	/// </summary>
	public static System.Nullable<CharacterData> GetPlayerInfo(string playerName){
		
		if(!m_charactersData.ContainsKey(playerName)){
			return null;
		}
		return m_charactersData[playerName];
	}
	
	public static System.Nullable<CharacterData> GetPlayerInfoValbeza(string playerName){
		
		if(!m_charactersDataValbeza.ContainsKey(playerName)){
			return null;
		}
		return m_charactersDataValbeza[playerName];
	}
	
	/// <summary>
	/// This is the fixed roster size, not a count of the entries Init has added.
	/// </summary>
	public static int GetPlayerNumber(){
		return m_playerNumber;
	}
	
	public static int GetPlayerNumberValbeza(){
		return m_playerNumberValbeza;
	}
	
	/// <summary>
	/// Unlike the string overload, this throws instead of returning null. A slot outside 0 to 11
	/// throws IndexOutOfRangeException, and a slot that is still null before Init makes the
	/// dictionary indexer throw.
	/// </summary>
	public static CharacterData GetPlayerInfo(int playerNumber){		
		return m_charactersData[m_playersIndex[playerNumber]];
	}

	public static CharacterData GetPlayerInfoValbeza(int playerNumber){		
		return m_charactersDataValbeza[m_playersIndexValbeza[playerNumber]];
	}	
	
	public static string GetPlayerName (int playerNumber){
		return m_playersIndex[playerNumber];
	}
	
	public static string GetPlayerNameValbeza (int playerNumber){
		return m_playersIndexValbeza[playerNumber];
	}
	
	/// <summary>
	/// Linear scan over the slots that compares by string value. It returns -1 when no slot
	/// matches, for example "Octopus", which lives only in the second roster.
	/// </summary>
	public static int GetPlayerNumber (string playerName){
		for (int i = 0; i < m_playersIndex.Length; i ++){
			if(m_playersIndex[i] == playerName){
				return i;
			}
		}
			
		return -1;
	}

	public static int GetPlayerNumberValbeza (string playerName){
		for (int i = 0; i < m_playersIndexValbeza.Length; i ++){
			if(m_playersIndexValbeza[i] == playerName){
				return i;
			}
		}
			
		return -1;
	}	
	
	
	
	
	/// <summary>
	/// Init never assigns locked, so every entry it adds keeps the default false.
	/// </summary>
	public static bool IsPlayerLocked(int playerNumber){
		return m_charactersData[m_playersIndex[playerNumber]].locked;
	}
	
	
	/// <summary>
	/// Not guarded against a second call. Running it again would hit Dictionary.Add with names that
	/// already exist and throw ArgumentException.
	/// </summary>
	public static void Init(){
		
		// A single struct is reused for every entry. Each Add stores a copy, so later changes do
		// not touch earlier entries. A field left unset in a block would carry over the previous
		// character's value; locked is never set and so stays false.
		CharacterData temp = new CharacterData();
			temp.shoot = 92;
			temp.speed = 65;
			temp.anotacion = 45;
			temp.image = "UI/Textures/Players/Scope";
			temp.textCode = 502;
        temp.topBarPos = 324;
        temp.bottomBarUp = 387;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 35;
        temp.scoreBonus = 1;
        temp.scoreTrailBonus = 5;		
        temp.coinsToUnlock = 0;	
        temp.playerRequirement = 0;			
		m_charactersData.Add("Scope", temp);
		// Each block ends by pairing a dictionary key with a slot. The slot number is what the int
		// overloads and GetPlayerNumber use, so the order of these assignments sets the roster
		// order.
		m_playersIndex[0] = "Scope";
		
			temp.shoot = 75;
			temp.speed = 60;
			temp.anotacion = 50;
			temp.image = "UI/Textures/Players/ElDuque";
			temp.textCode = 501;				
        temp.topBarPos = 324;
        temp.bottomBarUp = 387;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 30;
        temp.scoreBonus = 2;
        temp.scoreTrailBonus = 10;		
        temp.coinsToUnlock = 0;	
        temp.playerRequirement = 0;			
		m_charactersData.Add("ElDuque", temp);
		m_playersIndex[1] = "ElDuque";

			temp.shoot = 60;
			temp.speed = 80;
			temp.anotacion = 55;
			temp.image = "UI/Textures/Players/Jack Lee";
			temp.textCode = 505;				
        temp.topBarPos = 324;
        temp.bottomBarUp = 387;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 25;
        temp.scoreBonus = 3;
        temp.scoreTrailBonus = 15;		
        temp.coinsToUnlock = 5;	
        temp.playerRequirement = 0;			
		m_charactersData.Add("Jack Lee", temp);
		m_playersIndex[2] = "Jack Lee";

			temp.shoot = 64;
			temp.speed = 68;
			temp.anotacion = 60;
			temp.image = "UI/Textures/Players/Swamp";
			temp.textCode = 503;				
        temp.topBarPos = 324;
        temp.bottomBarUp = 387;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 25;
        temp.scoreBonus = 4;
        temp.scoreTrailBonus = 20;
        temp.coinsToUnlock = 15;
        temp.playerRequirement = 102;;			
		m_charactersData.Add("Swamp", temp);
		m_playersIndex[3] = "Swamp";

			temp.shoot = 78;
			temp.speed = 58;
			temp.anotacion = 65;
			temp.image = "UI/Textures/Players/Professor";
			temp.textCode = 500;				
        temp.topBarPos = 356;
        temp.bottomBarUp = 403;
        temp.bottomBarDown = 464;
        temp.perfectLineSize = 35;
        temp.scoreBonus = 5;
        temp.scoreTrailBonus = 25;	
        temp.coinsToUnlock = 30;	
        temp.playerRequirement = 3;			
		m_charactersData.Add("Professor", temp);
		m_playersIndex[4] = "Professor";

			temp.shoot = 63;
			temp.speed = 73;
			temp.anotacion = 70;
			temp.image = "UI/Textures/Players/Engineer";
			temp.textCode = 506;				
        temp.topBarPos = 356;
        temp.bottomBarUp = 403;
        temp.bottomBarDown = 473;
        temp.perfectLineSize = 27;
        temp.scoreBonus = 6;
        temp.scoreTrailBonus = 30;		
        temp.coinsToUnlock = 45;	
        temp.playerRequirement = 103;			
		m_charactersData.Add("Engineer", temp);
		m_playersIndex[5] = "Engineer";

			temp.shoot = 76;
			temp.speed = 77;
			temp.anotacion = 75;
			temp.image = "UI/Textures/Players/Machinegun";
			temp.textCode = 507;				
        temp.topBarPos = 356;
        temp.bottomBarUp = 403;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 25;
        temp.scoreBonus = 7;
        temp.scoreTrailBonus = 35;		
        temp.coinsToUnlock = 55;	
        temp.playerRequirement = 5;			
		m_charactersData.Add("Machinegun", temp);
		m_playersIndex[6] = "Machinegun";

			temp.shoot = 85;
			temp.speed = 70;
			temp.anotacion = 80;
			temp.image = "UI/Textures/Players/Casanova";
			temp.textCode = 510;				
        temp.topBarPos = 356;
        temp.bottomBarUp = 403;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 25;
        temp.scoreBonus = 8;
        temp.scoreTrailBonus = 40;
		
        temp.coinsToUnlock = 80;
        temp.playerRequirement = 106;
			
		m_charactersData.Add("Casanova", temp);
		m_playersIndex[7] = "Casanova";

			temp.shoot = 79;
			temp.speed = 69;
			temp.anotacion = 85;
			temp.image = "UI/Textures/Players/Quartermaster";
			temp.textCode = 508;				
        temp.topBarPos = 403;
        temp.bottomBarUp = 427;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 25;
        temp.scoreBonus = 9;
        temp.scoreTrailBonus = 45;	
        temp.coinsToUnlock = 100;
        temp.playerRequirement = 104;			
		m_charactersData.Add("Quartermaster", temp);
		m_playersIndex[8] = "Quartermaster";

			temp.shoot = 60;
			temp.speed = 92;
			temp.anotacion = 90;
			temp.image = "UI/Textures/Players/Speedy Parker";
			temp.textCode = 509;				
        temp.topBarPos = 403;
        temp.bottomBarUp = 427;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 25;
        temp.scoreBonus = 10;
        temp.scoreTrailBonus = 50;		
        temp.coinsToUnlock = 120;
        temp.playerRequirement = 8;			
		m_charactersData.Add("Speedy Parker", temp);
		m_playersIndex[9] = "Speedy Parker";

			temp.shoot = 75;
			temp.speed = 85;
			temp.anotacion = 95;
			temp.image = "UI/Textures/Players/The Man";
			temp.textCode = 511;				
        temp.topBarPos = 403;
        temp.bottomBarUp = 427;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 20;
        temp.scoreBonus = 11;
        temp.scoreTrailBonus = 55;	
        temp.coinsToUnlock = 150;
        temp.playerRequirement = 108;			
		m_charactersData.Add("The Man", temp);
		m_playersIndex[10] = "The Man";

			temp.shoot = 90;
			temp.speed = 89;
			temp.anotacion = 100;
			temp.image = "UI/Textures/Players/Magicroissant";
			temp.textCode = 504;				
        temp.topBarPos = 403;
        temp.bottomBarUp = 427;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 20;
        temp.scoreBonus = 12;
        temp.scoreTrailBonus = 60;	
        temp.coinsToUnlock = 200;
        temp.playerRequirement = 11;			
		m_charactersData.Add("Magicroissant", temp);
		m_playersIndex[11] = "Magicroissant";
		
		//Valbeza
		
		temp.shoot = 87;
		// Second-roster entries reuse the same struct. Every field other than locked is assigned
		// again here, so nothing carries over from Magicroissant.
		temp.speed = 75;
		temp.anotacion = 82;
		temp.image = "UI/Textures/Players/Namloc";
		temp.textCode = 513;				
        temp.topBarPos = 324;
        temp.bottomBarUp = 387;
        temp.bottomBarDown = 450;
        temp.perfectLineSize = 35;
        temp.scoreBonus = 8;
        temp.scoreTrailBonus = 42;		
        temp.coinsToUnlock = 200;	
        temp.playerRequirement = 11;				
		// These entries go only into the second dictionary and array. GetPlayerInfo(string) and
		// GetPlayerNumber(string) return null and -1 for these names, so callers must use the
		// Valbeza variants.
		m_charactersDataValbeza.Add("Namloc", temp);
		m_playersIndexValbeza[0] = "Namloc";
		
		temp.shoot = 92;
		temp.speed = 80;
		temp.anotacion = 102;
		temp.image = "UI/Textures/Players/Octopus";
		temp.textCode = 514;				
        temp.topBarPos = 356;
        temp.bottomBarUp = 403;
        temp.bottomBarDown = 464;
        temp.perfectLineSize = 35;
        temp.scoreBonus = 14;
        temp.scoreTrailBonus = 65;	
        temp.coinsToUnlock = 200;
        temp.playerRequirement = 11;			
		m_charactersDataValbeza.Add("Octopus", temp);
		m_playersIndexValbeza[1] = "Octopus";
		
		
	}
	
	/// <summary>
	/// Returns the main slot array itself, not a copy. A caller that writes to it changes which
	/// name every int-based lookup resolves to, and a name that is not in the dictionary then makes
	/// those lookups throw.
	/// </summary>
	public static string[] GetPlayersIndex(){
		return m_playersIndex;
	}
	
}
