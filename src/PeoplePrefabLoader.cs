using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The student prefabs of the school cutscene.
/// </summary>
public class PeoplePrefabLoader : MonoBehaviour
{
    public List<DancePeople> dancePeoplePrefabs = new List<DancePeople>();

    public DancePeople RandomDancePeoplePrefab()
    {
        return dancePeoplePrefabs[Random.Range(0, dancePeoplePrefabs.Count)];
    }
}
