using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The game's data. Made on first use, it loads the data file; the user's record is loaded once and
/// kept.
/// </summary>
public class Main
{
    private const string dataFilePath = "Resources/gde_data.json";
    private const string userDataKey = "UserData";

    private static Main sington;

    private GDEUserDataData userData;

    public static Main Sington()
    {
        if (sington == null)
        {
            sington = new Main();
            GDEDataManager.Init(dataFilePath);
        }
        return sington;
    }

    public GDEUserDataData GetUserData()
    {
        if (userData == null)
        {
            Dictionary<string, object> dict;
            GDEDataManager.Get(userDataKey, out dict);
            userData = new GDEUserDataData();
            userData.LoadFromDict(userDataKey, dict);
        }
        return userData;
    }

    /// <summary>
    /// A new list with one loaded record for each record of the schema.
    /// </summary>
    public List<T> GetAnyData<T>(string schema) where T : IGDEData, new()
    {
        List<T> datas = new List<T>();
        foreach (string key in GDEDataManager.KeysOfSchema(schema))
        {
            Dictionary<string, object> dict;
            GDEDataManager.Get(key, out dict);
            T data = new T();
            data.LoadFromDict(key, dict);
            datas.Add(data);
        }
        return datas;
    }
}
