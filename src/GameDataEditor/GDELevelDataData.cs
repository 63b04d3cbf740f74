/*
 * Holds one level's unlocked flag and star count and writes each change straight to saved data.
 * LoadFromDict takes the data file's values as defaults, then LoadFromSavedData replaces them with
 * any value saved under the record key joined to the field key, such as "Level1_nowStars".
 */
using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// One level record: whether the level is unlocked and the stars won in it, each saved under
	/// "&lt;record key&gt;_&lt;field key&gt;".
	/// </summary>
	public class GDELevelDataData : IGDEData
	{
		private static string isunlcokKey = "isunlcok";
		private static string nowStarsKey = "nowStars";

		private bool _isunlcok;
		private int _nowStars;

		public bool isunlcok
		{
			get { return _isunlcok; }
			set
			{
				// A value equal to the current one writes nothing.
				if( _isunlcok != value )
				{
					_isunlcok = value;
					GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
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

		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			// A record missing from the data file keeps false and 0 as its defaults before the
			// saved values are read.
			if( dict == null )
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
				dict.TryGetBool( isunlcokKey, out _isunlcok );
				dict.TryGetInt( nowStarsKey, out _nowStars );
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			// A saved value wins; the file's value counts only when nothing is saved under the
			// key.
			_isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
			_nowStars = GDEDataManager.GetInt( _key + "_" + nowStarsKey, _nowStars );
		}
	}
}
