/*
 * Each frame, in edit mode too, reads the hour from the day-time singleton and sets a shader float
 * on every listed material: 0 strictly inside the day window, 1 otherwise.
 */
using UnityEngine;

/// <summary>
/// Build lightmap day time handle.
/// </summary>
[ExecuteInEditMode]
public class BuildLightmapDayTimeHandle : MonoBehaviour
{
	public Material[] buildMaterials;
	public float dayTimeStart = 9;
	public float dayTimeEnd = 18;

	/// <summary>
	/// Holds the last applied state so materials are written only on a change; since it starts
	/// true, a start in daytime leaves the materials as they were.
	/// </summary>
	public bool isDay = true;

	// Update is called once per frame
	void Update()
	{
		Freash();
	}

	void Freash()
	{
		if (LanvozaDayTimeSystem.GetSington() == null)
		{
			return;
		}
		if (LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd)
		{
			ChangeToDay();
		}
		else
		{
			ChangeToNight();
		}
	}

	void ChangeToDay()
	{
		if (isDay == false)
		{
			isDay = true;
			for (int i = 0; i < buildMaterials.Length; i++)
			{
				buildMaterials[i].SetFloat("_LightValue", 0);
			}
		}
	}

	void ChangeToNight()
	{
		if (isDay == true)
		{
			isDay = false;
			for (int i = 0; i < buildMaterials.Length; i++)
			{
				buildMaterials[i].SetFloat("_LightValue", 1);
			}
		}
	}
}
