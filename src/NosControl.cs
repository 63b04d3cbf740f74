using UnityEngine;

public class NosControl : MonoBehaviour
{
	public ParticleSystem nosSystem;
	public ParticleSystem enginSmoke;
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Activating the GameObject starts or stops the effect. nosSystem must be assigned.
	/// </summary>
	public void NosToogle(bool flag)
	{
		nosSystem.gameObject.SetActive(flag);
	}

	public void EnginStart(bool flag)
	{
		enginSmoke.gameObject.SetActive(flag);
	}
}
