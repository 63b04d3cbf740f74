using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// An interface that makes a data container
	/// readable by the DataManager
	/// </summary>
	public abstract class IGDEData
	{
		/// <summary>
		/// Record key used as the prefix for every saved value of this container; set by the
		/// constructors and loaders.
		/// </summary>
		protected string _key;

		/// <summary>
		/// Creates a data container from a dictionary
		/// </summary>
		public abstract void LoadFromDict(string key, Dictionary<string, object> dict);

		/// <summary>
		/// Loads data from saved data and assigns it to the container
		/// </summary>
		public abstract void LoadFromSavedData(string key);

		protected IGDEData() { }

		public string Key
		{
			get { return _key; }
			// Private setter; subclasses assign _key directly instead.
			private set { _key = value; }
		}
	}
}
