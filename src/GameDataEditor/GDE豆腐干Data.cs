/*
 * Holds one data entry of eight values, kept in step with GDEDataManager storage: two ints, one
 * float, a Color, and references to a GameObject, Texture2D, Material and AudioClip. As in
 * GDEUserDataData, LoadFromDict fills the fields from a defaults dictionary and then
 * LoadFromSavedData lets saved values win. Setters write changed values under "<_key>_<field
 * name>". The Reset_ methods restore fields from the defaults without going through the setters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public class GDE豆腐干Data : IGDEData
	{
		/// <summary>
		/// _key stays empty until a load call, so setters used before then write keys such as
		/// "_fuck".
		/// </summary>
		public GDE豆腐干Data()
		{
			_key = string.Empty;
		}

		public GDE豆腐干Data( string key )
		{
			_key = key;
		}

		/// <summary>
		/// Each name is both the defaults-dictionary key and the storage-key suffix; for example,
		/// with _key "d" the field a1 is stored as "d_a1".
		/// </summary>
		private static string fuckKey = "fuck";
		private static string fuck2Key = "fuck2";
		private static string a1Key = "a1";
		private static string a2Key = "a2";
		private static string a3Key = "a3";
		private static string a4Key = "a4";
		private static string a5Key = "a5";
		private static string a6Key = "a6";

		/// <summary>
		/// These are private fields without SerializeField, and the class lacks Serializable, so
		/// Unity stores none of them with a scene or asset.
		/// </summary>
		private int _fuck;
		private int _fuck2;
		private float _a1;
		private Color _a2;
		private GameObject _a3;
		private Texture2D _a4;
		private Material _a5;
		private AudioClip _a6;

		public int fuck
		{
			get { return _fuck; }
			set
			{
				if( _fuck != value )
				{
					_fuck = value;
					GDEDataManager.SetInt( _key + "_" + fuckKey, _fuck );		
				}
			}
		}

		public int fuck2
		{
			get { return _fuck2; }
			set
			{
				if( _fuck2 != value )
				{
					_fuck2 = value;
					GDEDataManager.SetInt( _key + "_" + fuck2Key, _fuck2 );		
				}
			}
		}

		public float a1
		{
			get { return _a1; }
			set
			{
				if( _a1 != value )
				{
					_a1 = value;
					GDEDataManager.SetFloat( _key + "_" + a1Key, _a1 );		
				}
			}
		}

		/// <summary>
		/// Color is a struct, so the check compares values through Unity's Color equality, and
		/// SetColor runs only when that equality reports a change.
		/// </summary>
		public Color a2
		{
			get { return _a2; }
			set
			{
				if( _a2 != value )
				{
					_a2 = value;
					GDEDataManager.SetColor( _key + "_" + a2Key, _a2 );		
				}
			}
		}

		/// <summary>
		/// For asset references, != is UnityEngine.Object's overloaded comparison. A destroyed
		/// object therefore counts as equal to null, so assigning one over a null field writes
		/// nothing.
		/// </summary>
		public GameObject a3
		{
			get { return _a3; }
			set
			{
				if( _a3 != value )
				{
					_a3 = value;
					GDEDataManager.SetGameObject( _key + "_" + a3Key, _a3 );		
				}
			}
		}

		public Texture2D a4
		{
			get { return _a4; }
			set
			{
				if( _a4 != value )
				{
					_a4 = value;
					GDEDataManager.SetTexture2D( _key + "_" + a4Key, _a4 );		
				}
			}
		}

		public Material a5
		{
			get { return _a5; }
			set
			{
				if( _a5 != value )
				{
					_a5 = value;
					GDEDataManager.SetMaterial( _key + "_" + a5Key, _a5 );		
				}
			}
		}

		public AudioClip a6
		{
			get { return _a6; }
			set
			{
				if( _a6 != value )
				{
					_a6 = value;
					GDEDataManager.SetAudioClip( _key + "_" + a6Key, _a6 );		
				}
			}
		}

		/// <summary>
		/// Follows the same order as GDEUserDataData: defaults come from dict, then saved values
		/// override them through LoadFromSavedData. A null dict means only saved data is read.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			if( dict == null )
			{
				LoadFromSavedData(dataKey);	
			}
			else
			{
				dict.TryGetInt( fuckKey, out _fuck ); 
				dict.TryGetInt( fuck2Key, out _fuck2 ); 
				dict.TryGetFloat( a1Key, out _a1 ); 
				dict.TryGetColor( a2Key, out _a2 ); 
				dict.TryGetGameObject( a3Key, out _a3 ); 
				dict.TryGetTexture2D( a4Key, out _a4 ); 
				dict.TryGetMaterial( a5Key, out _a5 ); 
				dict.TryGetAudioClip( a6Key, out _a6 ); 
				LoadFromSavedData( dataKey );
			}
		}

		/// <summary>
		/// Each getter takes the current field as its fallback, so keys with nothing saved keep the
		/// dictionary default, which for the asset fields may be null.
		/// </summary>
		public override void LoadFromSavedData( string dataKey )
		{ 
			_key = dataKey;
			_fuck = GDEDataManager.GetInt( _key + "_" + fuckKey, _fuck );
			_fuck2 = GDEDataManager.GetInt( _key + "_" + fuck2Key, _fuck2 );
			_a1 = GDEDataManager.GetFloat( _key + "_" + a1Key, _a1 );
			_a2 = GDEDataManager.GetColor( _key + "_" + a2Key, _a2 );
			_a3 = GDEDataManager.GetGameObject( _key + "_" + a3Key, _a3 );
			_a4 = GDEDataManager.GetTexture2D( _key + "_" + a4Key, _a4 );
			_a5 = GDEDataManager.GetMaterial( _key + "_" + a5Key, _a5 );
			_a6 = GDEDataManager.GetAudioClip( _key + "_" + a6Key, _a6 );
		}

		/// <summary>
		/// Resets storage for one key, then reads only the dictionary default back into the field,
		/// without calling the setter.
		/// </summary>
		public void Reset_fuck()
		{
			GDEDataManager.ResetToDefault( _key, fuckKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( fuckKey, out _fuck ); 
		}
		public void Reset_fuck2()
		{
			GDEDataManager.ResetToDefault( _key, fuck2Key );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetInt( fuck2Key, out _fuck2 ); 
		}
		public void Reset_a1()
		{
			GDEDataManager.ResetToDefault( _key, a1Key );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetFloat( a1Key, out _a1 ); 
		}
		public void Reset_a2()
		{
			GDEDataManager.ResetToDefault( _key, a2Key );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetColor( a2Key, out _a2 ); 
		}
		public void Reset_a3()
		{
			GDEDataManager.ResetToDefault( _key, a3Key );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetGameObject( a3Key, out _a3 ); 
		}
		public void Reset_a4()
		{
			GDEDataManager.ResetToDefault( _key, a4Key );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetTexture2D( a4Key, out _a4 ); 
		}
		public void Reset_a5()
		{
			GDEDataManager.ResetToDefault( _key, a5Key );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetMaterial( a5Key, out _a5 ); 
		}
		public void Reset_a6()
		{
			GDEDataManager.ResetToDefault( _key, a6Key );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			dict.TryGetAudioClip( a6Key, out _a6 ); 
		}

		/// <summary>
		/// Resets storage for all eight keys, then LoadFromDict rebuilds every field. Any saved
		/// value the resets left behind still takes precedence over the default.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, fuckKey );
			GDEDataManager.ResetToDefault( _key, fuck2Key );
			GDEDataManager.ResetToDefault( _key, a1Key );
			GDEDataManager.ResetToDefault( _key, a2Key );
			GDEDataManager.ResetToDefault( _key, a3Key );
			GDEDataManager.ResetToDefault( _key, a4Key );
			GDEDataManager.ResetToDefault( _key, a5Key );
			GDEDataManager.ResetToDefault( _key, a6Key );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict ); 
			LoadFromDict( _key, dict);
		}
	}
}
