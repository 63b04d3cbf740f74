using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Behaviour with no logic.
/// </summary>
public class ShowLevelPage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
