/*
 * Holds one record of nineteen values (twelve ints, five floats, two strings) and keeps each one
 * in step with GDEDataManager storage. LoadFromDict fills the private fields from a defaults
 * dictionary and then calls LoadFromSavedData, so saved values win over defaults. Each property
 * setter writes a changed value back under the storage key "<_key>_<field name>". Loads and resets
 * assign the fields directly and write nothing. The Reset_ methods and ResetAll ask GDEDataManager
 * to restore defaults and then read those defaults back into the fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDEUserDataData : IGDEData
	{
		/// <summary>
		/// Leaves _key empty, so a setter used before any load writes storage keys with no prefix;
		/// for example, money goes to "_money".
		/// </summary>
		public GDEUserDataData()
		{
			_key = string.Empty;
		}

		/// <summary>
		/// Only records the key. Every field keeps its type default (0, 0f or null) until
		/// LoadFromDict or LoadFromSavedData runs.
		/// </summary>
		public GDEUserDataData( string key )
		{
			_key = key;
		}

		/// <summary>
		/// Each name serves twice: as the lookup key in the defaults dictionary, and as the suffix
		/// of the storage key. With _key "u1", money is saved as "u1_money", so changing a name
		/// changes both the defaults lookup and which saved entry is read.
		/// </summary>
		private static string moneyKey = "money";
		private static string nowlevelKey = "nowlevel";
		private static string nowStarsKey = "nowStars";
		private static string gamePPKey = "gamePP";
		private static string maxPPKey = "maxPP";
		private static string unlockStarsNumberKey = "unlockStarsNumber";
		private static string forbiddenSkipLevelCountKey = "forbiddenSkipLevelCount";
		private static string freeModeInitPeopleCountKey = "freeModeInitPeopleCount";
		private static string normalModeCheckPointRewardKey = "normalModeCheckPointReward";
		private static string freeModeCheckPointRewardKey = "freeModeCheckPointReward";
		private static string professionLevelKey = "professionLevel";
		private static string schoolLevelKey = "schoolLevel";
		private static string ppAddTimeKey = "ppAddTime";
		private static string gameOilKey = "gameOil";
		private static string MaxOilKey = "MaxOil";
		private static string oilAddTimeKey = "oilAddTime";
		private static string oilUseEmptyTimeKey = "oilUseEmptyTime";
		private static string nowcarKey = "nowcar";
		private static string nowSceneKey = "nowScene";

		/// <summary>
		/// SerializeField makes Unity serialize these private backing fields. Load and reset code
		/// writes them directly, bypassing the setters, so those paths never persist anything.
		/// </summary>
		[SerializeField]
		private int _money;
		[SerializeField]
		private int _nowlevel;
		[SerializeField]
		private int _nowStars;
		[SerializeField]
		private int _gamePP;
		[SerializeField]
		private int _maxPP;
		[SerializeField]
		private int _unlockStarsNumber;
		[SerializeField]
		private int _forbiddenSkipLevelCount;
		[SerializeField]
		private int _freeModeInitPeopleCount;
		[SerializeField]
		private int _normalModeCheckPointReward;
		[SerializeField]
		private int _freeModeCheckPointReward;
		[SerializeField]
		private int _professionLevel;
		[SerializeField]
		private int _schoolLevel;
		[SerializeField]
		private float _ppAddTime;
		[SerializeField]
		private float _gameOil;
		[SerializeField]
		private float _MaxOil;
		[SerializeField]
		private float _oilAddTime;
		[SerializeField]
		private float _oilUseEmptyTime;
		[SerializeField]
		private string _nowcar;
		[SerializeField]
		private string _nowScene;

		/// <summary>
		/// The setter persists only on change. With money at 50, assigning 50 does nothing, while
		/// assigning 80 stores 80 and calls SetInt("&lt;_key&gt;_money", 80). The getter never
		/// reads storage; it returns whatever the last load, reset or set left in the field.
		/// </summary>
		public int money
		{
			get { return _money; }
			set
			{
				if( _money != value )
				{
					_money = value;
					GDEDataManager.SetInt( _key + "_" + moneyKey, _money );		
				}
			}
		}

		public int nowlevel
		{
			get { return _nowlevel; }
			set
			{
				if( _nowlevel != value )
				{
					_nowlevel = value;
					GDEDataManager.SetInt( _key + "_" + nowlevelKey, _nowlevel );		
				}
			}
		}

		public int nowStars
		{
			get { return _nowStars; }
			set
			{
				if( _nowStars != value )
				{
					_nowStars = value;
					GDEDataManager.SetInt( _key + "_" + nowStarsKey, _nowStars );		
				}
			}
		}

		public int gamePP
		{
			get { return _gamePP; }
			set
			{
				if( _gamePP != value )
				{
					_gamePP = value;
					GDEDataManager.SetInt( _key + "_" + gamePPKey, _gamePP );		
				}
			}
		}

		public int maxPP
		{
			get { return _maxPP; }
			set
			{
				if( _maxPP != value )
				{
					_maxPP = value;
					GDEDataManager.SetInt( _key + "_" + maxPPKey, _maxPP );		
				}
			}
		}

		public int unlockStarsNumber
		{
			get { return _unlockStarsNumber; }
			set
			{
				if( _unlockStarsNumber != value )
				{
					_unlockStarsNumber = value;
					GDEDataManager.SetInt( _key + "_" + unlockStarsNumberKey, _unlockStarsNumber );		
				}
			}
		}

		public int forbiddenSkipLevelCount
		{
			get { return _forbiddenSkipLevelCount; }
			set
			{
				if( _forbiddenSkipLevelCount != value )
				{
					_forbiddenSkipLevelCount = value;
					GDEDataManager.SetInt( _key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount );		
				}
			}
		}

		public int freeModeInitPeopleCount
		{
			get { return _freeModeInitPeopleCount; }
			set
			{
				if( _freeModeInitPeopleCount != value )
				{
					_freeModeInitPeopleCount = value;
					GDEDataManager.SetInt( _key + "_" + freeModeInitPeopleCountKey, _freeModeInitPeopleCount );		
				}
			}
		}

		public int normalModeCheckPointReward
		{
			get { return _normalModeCheckPointReward; }
			set
			{
				if( _normalModeCheckPointReward != value )
				{
					_normalModeCheckPointReward = value;
					GDEDataManager.SetInt( _key + "_" + normalModeCheckPointRewardKey, _normalModeCheckPointReward );		
				}
			}
		}

		public int freeModeCheckPointReward
		{
			get { return _freeModeCheckPointReward; }
			set
			{
				if( _freeModeCheckPointReward != value )
				{
					_freeModeCheckPointReward = value;
					GDEDataManager.SetInt( _key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward );		
				}
			}
		}

		public int professionLevel
		{
			get { return _professionLevel; }
			set
			{
				if( _professionLevel != value )
				{
					_professionLevel = value;
					GDEDataManager.SetInt( _key + "_" + professionLevelKey, _professionLevel );		
				}
			}
		}

		public int schoolLevel
		{
			get { return _schoolLevel; }
			set
			{
				if( _schoolLevel != value )
				{
					_schoolLevel = value;
					GDEDataManager.SetInt( _key + "_" + schoolLevelKey, _schoolLevel );		
				}
			}
		}

		/// <summary>
		/// Float properties compare with exact !=, so any change however small triggers a SetFloat
		/// write. NaN never equals itself, so assigning NaN writes on every assignment.
		/// </summary>
		public float ppAddTime
		{
			get { return _ppAddTime; }
			set
			{
				if( _ppAddTime != value )
				{
					_ppAddTime = value;
					GDEDataManager.SetFloat( _key + "_" + ppAddTimeKey, _ppAddTime );		
				}
			}
		}

		public float gameOil
		{
			get { return _gameOil; }
			set
			{
				if( _gameOil != value )
				{
					_gameOil = value;
					GDEDataManager.SetFloat( _key + "_" + gameOilKey, _gameOil );		
				}
			}
		}

		/// <summary>
		/// The key and field keep their capital M, so the storage suffix is "MaxOil" exactly as
		/// written.
		/// </summary>
		public float MaxOil
		{
			get { return _MaxOil; }
			set
			{
				if( _MaxOil != value )
				{
					_MaxOil = value;
					GDEDataManager.SetFloat( _key + "_" + MaxOilKey, _MaxOil );		
				}
			}
		}

		public float oilAddTime
		{
			get { return _oilAddTime; }
			set
			{
				if( _oilAddTime != value )
				{
					_oilAddTime = value;
					GDEDataManager.SetFloat( _key + "_" + oilAddTimeKey, _oilAddTime );		
				}
			}
		}

		public float oilUseEmptyTime
		{
			get { return _oilUseEmptyTime; }
			set
			{
				if( _oilUseEmptyTime != value )
				{
					_oilUseEmptyTime = value;
					GDEDataManager.SetFloat( _key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime );		
				}
			}
		}

		/// <summary>
		/// String != compares contents, so assigning an equal string held in another instance
		/// writes nothing. Assigning null over a non-null value does write, passing null to
		/// SetString.
		/// </summary>
		public string nowcar
		{
			get { return _nowcar; }
			set
			{
				if( _nowcar != value )
				{
					_nowcar = value;
					GDEDataManager.SetString( _key + "_" + nowcarKey, _nowcar );		
				}
			}
		}

		public string nowScene
		{
			get { return _nowScene; }
			set
			{
				if( _nowScene != value )
				{
					_nowScene = value;
					GDEDataManager.SetString( _key + "_" + nowSceneKey, _nowScene );		
				}
			}
		}

		/// <summary>
		/// Defaults come first and saved data second. When dict is present its values fill the
		/// fields, and LoadFromSavedData then replaces any field that has a saved entry. With a
		/// null dict only saved data is read, using the current field values as fallbacks.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			if( dict == null )
			{
				// With no defaults dictionary, fields keep their current values wherever nothing
				// is saved; right after construction that means 0, 0f or null.
				LoadFromSavedData(dataKey);	
			}
			else
			{
				// Each TryGet writes straight into its backing field through out, not through the
				// property, so these defaults are not persisted.
				dict.TryGetInt( moneyKey, out _money ); 
				dict.TryGetInt( nowlevelKey, out _nowlevel ); 
				dict.TryGetInt( nowStarsKey, out _nowStars ); 
				dict.TryGetInt( gamePPKey, out _gamePP ); 
				dict.TryGetInt( maxPPKey, out _maxPP ); 
				dict.TryGetInt( unlockStarsNumberKey, out _unlockStarsNumber ); 
				dict.TryGetInt( forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount ); 
				dict.TryGetInt( freeModeInitPeopleCountKey, out _freeModeInitPeopleCount ); 
				dict.TryGetInt( normalModeCheckPointRewardKey, out _normalModeCheckPointReward ); 
				dict.TryGetInt( freeModeCheckPointRewardKey, out _freeModeCheckPointReward ); 
				dict.TryGetInt( professionLevelKey, out _professionLevel ); 
				dict.TryGetInt( schoolLevelKey, out _schoolLevel ); 
				dict.TryGetFloat( ppAddTimeKey, out _ppAddTime ); 
				dict.TryGetFloat( gameOilKey, out _gameOil ); 
				dict.TryGetFloat( MaxOilKey, out _MaxOil ); 
				dict.TryGetFloat( oilAddTimeKey, out _oilAddTime ); 
				dict.TryGetFloat( oilUseEmptyTimeKey, out _oilUseEmptyTime ); 
				dict.TryGetString( nowcarKey, out _nowcar ); 
				dict.TryGetString( nowSceneKey, out _nowScene ); 
				// This call must follow the TryGet calls; running it first would let dictionary
				// defaults overwrite saved values. Example: default money 0 and saved "u1_money"
				// 120, so money ends at 120.
				LoadFromSavedData( dataKey );
			}
		}

		/// <summary>
		/// Each Get call passes the field's current value as the fallback, so a key with nothing
		/// saved leaves the field unchanged. After LoadFromDict, that fallback is the dictionary
		/// default.
		/// </summary>
		public override void LoadFromSavedData( string dataKey )
		{ 
			// _key is reassigned here as well because this public method can be called without
			// going through LoadFromDict.
			_key = dataKey;
			// Example: money is 10 from the defaults and nothing is saved under "u1_money", so
			// GetInt returns 10 and money stays 10.
			_money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money );
			_nowlevel = GDEDataManager.GetInt( _key + "_" + nowlevelKey, _nowlevel );
			_nowStars = GDEDataManager.GetInt( _key + "_" + nowStarsKey, _nowStars );
			_gamePP = GDEDataManager.GetInt( _key + "_" + gamePPKey, _gamePP );
			_maxPP = GDEDataManager.GetInt( _key + "_" + maxPPKey, _maxPP );
			_unlockStarsNumber = GDEDataManager.GetInt( _key + "_" + unlockStarsNumberKey, _unlockStarsNumber );
			_forbiddenSkipLevelCount = GDEDataManager.GetInt( _key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount );
			_freeModeInitPeopleCount = GDEDataManager.GetInt( _key + "_" + freeModeInitPeopleCountKey, _freeModeInitPeopleCount );
			_normalModeCheckPointReward = GDEDataManager.GetInt( _key + "_" + normalModeCheckPointRewardKey, _normalModeCheckPointReward );
			_freeModeCheckPointReward = GDEDataManager.GetInt( _key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward );
			_professionLevel = GDEDataManager.GetInt( _key + "_" + professionLevelKey, _professionLevel );
			_schoolLevel = GDEDataManager.GetInt( _key + "_" + schoolLevelKey, _schoolLevel );
			_ppAddTime = GDEDataManager.GetFloat( _key + "_" + ppAddTimeKey, _ppAddTime );
			_gameOil = GDEDataManager.GetFloat( _key + "_" + gameOilKey, _gameOil );
			_MaxOil = GDEDataManager.GetFloat( _key + "_" + MaxOilKey, _MaxOil );
			_oilAddTime = GDEDataManager.GetFloat( _key + "_" + oilAddTimeKey, _oilAddTime );
			_oilUseEmptyTime = GDEDataManager.GetFloat( _key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime );
			// String fields also fall back to their current value, which is null when neither the
			// dictionary nor storage has supplied one.
			_nowcar = GDEDataManager.GetString( _key + "_" + nowcarKey, _nowcar );
			_nowScene = GDEDataManager.GetString( _key + "_" + nowSceneKey, _nowScene );
		}

		/// <summary>
		/// Restores one value. ResetToDefault is called for _key and the field name, then the field
		/// is refilled from the dictionary that Get returns for _key. The field is assigned
		/// directly, so no SetInt call follows.
		/// </summary>
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault( _key, moneyKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			// If the defaults dictionary lacks the key, the value that lands in the field is
			// decided by TryGetInt, not by this method.
			dict.TryGetInt( moneyKey, out _money ); 
		}
		public void Reset_nowlevel()
		{
			GDEDataManager.ResetToDefault( _key, nowlevelKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( nowlevelKey, out _nowlevel ); 
		}
		public void Reset_nowStars()
		{
			GDEDataManager.ResetToDefault( _key, nowStarsKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( nowStarsKey, out _nowStars ); 
		}
		public void Reset_gamePP()
		{
			GDEDataManager.ResetToDefault( _key, gamePPKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( gamePPKey, out _gamePP ); 
		}
		public void Reset_maxPP()
		{
			GDEDataManager.ResetToDefault( _key, maxPPKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( maxPPKey, out _maxPP ); 
		}
		public void Reset_unlockStarsNumber()
		{
			GDEDataManager.ResetToDefault( _key, unlockStarsNumberKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( unlockStarsNumberKey, out _unlockStarsNumber ); 
		}
		public void Reset_forbiddenSkipLevelCount()
		{
			GDEDataManager.ResetToDefault( _key, forbiddenSkipLevelCountKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount ); 
		}
		public void Reset_freeModeInitPeopleCount()
		{
			GDEDataManager.ResetToDefault( _key, freeModeInitPeopleCountKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( freeModeInitPeopleCountKey, out _freeModeInitPeopleCount ); 
		}
		public void Reset_normalModeCheckPointReward()
		{
			GDEDataManager.ResetToDefault( _key, normalModeCheckPointRewardKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( normalModeCheckPointRewardKey, out _normalModeCheckPointReward ); 
		}
		public void Reset_freeModeCheckPointReward()
		{
			GDEDataManager.ResetToDefault( _key, freeModeCheckPointRewardKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( freeModeCheckPointRewardKey, out _freeModeCheckPointReward ); 
		}
		public void Reset_professionLevel()
		{
			GDEDataManager.ResetToDefault( _key, professionLevelKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( professionLevelKey, out _professionLevel ); 
		}
		public void Reset_schoolLevel()
		{
			GDEDataManager.ResetToDefault( _key, schoolLevelKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( schoolLevelKey, out _schoolLevel ); 
		}
		/// <summary>
		/// Float fields reset the same way but read the default back with TryGetFloat, matching
		/// their declared type.
		/// </summary>
		public void Reset_ppAddTime()
		{
			GDEDataManager.ResetToDefault( _key, ppAddTimeKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetFloat( ppAddTimeKey, out _ppAddTime ); 
		}
		public void Reset_gameOil()
		{
			GDEDataManager.ResetToDefault( _key, gameOilKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetFloat( gameOilKey, out _gameOil ); 
		}
		public void Reset_MaxOil()
		{
			GDEDataManager.ResetToDefault( _key, MaxOilKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetFloat( MaxOilKey, out _MaxOil ); 
		}
		public void Reset_oilAddTime()
		{
			GDEDataManager.ResetToDefault( _key, oilAddTimeKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetFloat( oilAddTimeKey, out _oilAddTime ); 
		}
		public void Reset_oilUseEmptyTime()
		{
			GDEDataManager.ResetToDefault( _key, oilUseEmptyTimeKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetFloat( oilUseEmptyTimeKey, out _oilUseEmptyTime ); 
		}
		/// <summary>
		/// String fields read the default back with TryGetString.
		/// </summary>
		public void Reset_nowcar()
		{
			GDEDataManager.ResetToDefault( _key, nowcarKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetString( nowcarKey, out _nowcar ); 
		}
		public void Reset_nowScene()
		{
			GDEDataManager.ResetToDefault( _key, nowSceneKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetString( nowSceneKey, out _nowScene ); 
		}

		/// <summary>
		/// Resets all nineteen keys, in an order that differs from the declarations but covers each
		/// key exactly once. It then reloads through LoadFromDict, so dictionary defaults fill
		/// every field and anything still in saved storage overrides them.
		/// </summary>
		public void ResetAll()
		{
			// These calls touch only storage; the fields keep their old values until LoadFromDict
			// runs below.
			GDEDataManager.ResetToDefault( _key, moneyKey );
			GDEDataManager.ResetToDefault( _key, nowlevelKey );
			GDEDataManager.ResetToDefault( _key, nowcarKey );
			GDEDataManager.ResetToDefault( _key, nowSceneKey );
			GDEDataManager.ResetToDefault( _key, nowStarsKey );
			GDEDataManager.ResetToDefault( _key, gamePPKey );
			GDEDataManager.ResetToDefault( _key, maxPPKey );
			GDEDataManager.ResetToDefault( _key, ppAddTimeKey );
			GDEDataManager.ResetToDefault( _key, unlockStarsNumberKey );
			GDEDataManager.ResetToDefault( _key, gameOilKey );
			GDEDataManager.ResetToDefault( _key, MaxOilKey );
			GDEDataManager.ResetToDefault( _key, oilAddTimeKey );
			GDEDataManager.ResetToDefault( _key, oilUseEmptyTimeKey );
			GDEDataManager.ResetToDefault( _key, forbiddenSkipLevelCountKey );
			GDEDataManager.ResetToDefault( _key, freeModeInitPeopleCountKey );
			GDEDataManager.ResetToDefault( _key, normalModeCheckPointRewardKey );
			GDEDataManager.ResetToDefault( _key, freeModeCheckPointRewardKey );
			GDEDataManager.ResetToDefault( _key, professionLevelKey );
			GDEDataManager.ResetToDefault( _key, schoolLevelKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			// If Get yields a null dict, LoadFromDict falls back to reading saved data alone.
			LoadFromDict( _key, dict);
		}
	}
}
