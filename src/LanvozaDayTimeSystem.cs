/*
 * Runs a 24-hour clock that drives a directional light's angle, shadows and colour, the ambient
 * sky colour and the skybox tint from curves in the selected data set. In editor mode it instead
 * applies the colour fields directly, and SettingNowValue stores those values into the curves.
 * Init picks the starting hour from the device clock, the saved value or the field. Other
 * components read the hour through GetSington. Updates run every tenth frame from FixedUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class LanvozaDayTimeSystem : MonoBehaviour
{
	public enum TimeInitType
	{
		LocalTime,
		LastTime,
		FieldValue
	}
	public float changeSpeed = 1f;
	public float nowTime = 0;

	/// <summary>
	/// Keeps the inspector value so OnDestroy can put it back after a run has overwritten nowTime.
	/// </summary>
	private float _nowTime;
	
	public bool isEditorMode = false;

	public Light sun;
	public Color sunColor;
	public Color skyBoxColor;
	public Color skyColor;

	public float shadowStrength;
	public int index = 0;

	public DayTimeData nowData;

	public List<DayTimeData> datas = new List<DayTimeData>();
	public Vector3 nowLightAngle;

	public TimeInitType timeInitType = TimeInitType.LocalTime;
	
	private static LanvozaDayTimeSystem sington;

	private bool _initFlag;

	public void Init()
	{
		// Runs once, and only in play mode.
		if (_initFlag == true || !Application.isPlaying)
		{
			return;
		}
		_initFlag = true;
		if (timeInitType != TimeInitType.FieldValue)
		{
			_nowTime = nowTime;
			if (timeInitType == TimeInitType.LocalTime)
			{
				// Local time as hours with a fraction, e.g. 14:30 gives 14.5.
				nowTime = Mathf.Repeat(DateTime.Now.Hour, 24) + DateTime.Now.Minute * 1f / 60;
			}
			else if (timeInitType == TimeInitType.LastTime)
			{
				this.nowTime = GetPlayerPrefsNowTime(this.nowTime);
			}
		}
		
		// Applies the lighting right away rather than waiting for the first update.
		NormalMode();
	}

	void Awake()
	{
		sington = this;
		if (!isEditorMode)
		{
			Init();
		}
	}
	
	float GetPlayerPrefsNowTime(float defaultValue)
	{
		return PlayerPrefs.GetFloat("LanvozaDayTimeSystem_NowTime", defaultValue);
	}

	void SetPlayerPrefsNowTime(float targetValue)
	{
		PlayerPrefs.SetFloat("LanvozaDayTimeSystem_NowTime", targetValue);
	}

	void FixedUpdate()
	{		
		//根据准备时间，播放默认时间模式
		if (Time.frameCount % 10 == 0)
		{
			if (isEditorMode)
			{
				EditorMode();
			}
			else
			{
				NormalMode();
			}
		}
	}

	public void AddTime()
	{
		nowTime++;
		NormalMode();
	}


	private void EditorMode()
	{
		// Wraps the hour: above 24 restarts at 0, below 0 jumps to 24.
		if (nowTime > 24)
		{
			nowTime = 0;
		}

		if (nowTime < 0)
		{
			nowTime = 24;
		}

		// The light is on with soft shadows only strictly between hours 6 and 18; otherwise it is
		// off with no shadows.
		if (nowTime > 6 && nowTime < 18)
		{
			sun.shadows = LightShadows.Soft;
			sun.shadowStrength = shadowStrength;
			sun.intensity = 1;
		}
		else
		{
			sun.shadows = LightShadows.None;
			sun.intensity = 0;
		}

		sun.color = sunColor;

		// 0.0417 is close to 1/24, so the x angle runs from -90 at hour 0 through about 90 at hour
		// 12 to about 270 at hour 24.
		nowLightAngle.x = Mathf.Lerp(-90, 270, nowTime * 0.0417f);
		sun.transform.eulerAngles = nowLightAngle;

		sun.color = sunColor;
		RenderSettings.ambientSkyColor = skyColor;
		RenderSettings.skybox.SetColor("_Tint", skyBoxColor);
	}

	public void SettingNowValue()
	{
		// Stores the current colours and shadow strength as keys at the current hour in the
		// selected set, building the curves NormalMode reads.
		datas[index].lightColorCurve.AddColor(sunColor, nowTime);
		datas[index].skyColorCurve.AddColor(skyColor, nowTime);
		datas[index].skyBoxColorCurve.AddColor(skyBoxColor, nowTime);
		Keyframe key = new Keyframe();
		key.tangentMode = 0x15;
		key.value = shadowStrength;
		key.time = nowTime;
		datas[index].shadowCurve.AddKey(key);
	}

	public void ClearNowCurveData()
	{
		datas[index].lightColorCurve.Clear();
		datas[index].skyColorCurve.Clear();
		datas[index].skyBoxColorCurve.Clear();
		// Resets all four curves of the selected set.
		datas[index].shadowCurve = new AnimationCurve();
	}


	public void NormalMode()
	{

		// Advances before wrapping, so a step past 24 lands on 0 and drops the remainder.
		nowTime += changeSpeed * Time.deltaTime;

		if (nowTime > 24)
		{
			nowTime = 0;
		}

		if (nowTime < 0)
		{
			nowTime = 24;
		}

		if (nowTime > 6 && nowTime < 18)
		{
			sun.shadows = LightShadows.Soft;
			sun.shadowStrength = datas[index].shadowCurve.Evaluate(nowTime);
			sun.intensity = 1;
		}
		else
		{
			sun.shadows = LightShadows.None;
			sun.intensity = 0;
		}

		// Overwritten further down by the curve value.
		sun.color = sunColor;

		nowLightAngle.x = Mathf.Lerp(-90, 270, nowTime * 0.0417f);
		sun.transform.eulerAngles = nowLightAngle;

		// Each colour channel is read from its own curve at the current hour.
		sun.color = datas[index].lightColorCurve.GetColor(nowTime);
		RenderSettings.ambientSkyColor = datas[index].skyColorCurve.GetColor(nowTime);
		RenderSettings.skybox.SetColor("_Tint", datas[index].skyBoxColorCurve.GetColor(nowTime));
	}

	public void AddNewData()
	{
		DayTimeData data = new DayTimeData();
		// Names the set by its position, e.g. NewData2 when two sets exist.
		data.name = "NewData" + datas.Count;
		datas.Add(data);
	}
	
	public static LanvozaDayTimeSystem GetSington()
	{
		// Outside play mode the scene is searched on each call, so edit-mode components find the
		// instance before Awake has set it.
		if (!Application.isPlaying)
		{
			sington = FindObjectOfType<LanvozaDayTimeSystem>();
			return sington;
		}
		return sington;
	}

	private void OnDestroy()
	{
		// With LastTime the hour is saved for the next launch; for both non-field sources nowTime
		// then goes back to the inspector value.
		if (timeInitType == TimeInitType.LastTime)
		{
			SetPlayerPrefsNowTime(nowTime);
		}
		if (timeInitType != TimeInitType.FieldValue)
		{
			nowTime = _nowTime;
		}
	}
}

/// <summary>
/// One lighting preset: three colour curves and a shadow-strength curve, each keyed by hour.
/// </summary>
[System.Serializable]
public class DayTimeData
{
	public string name;
    public ColorCurveData skyColorCurve = new ColorCurveData();
	public ColorCurveData skyBoxColorCurve = new ColorCurveData();
	public ColorCurveData lightColorCurve = new ColorCurveData();

	public AnimationCurve shadowCurve = new AnimationCurve();


}


/// <summary>
/// Color curve data.
/// </summary>
[System.Serializable]
public class ColorCurveData
{
	public AnimationCurve R = new AnimationCurve();
	public AnimationCurve G = new AnimationCurve();
	public AnimationCurve B = new AnimationCurve();

	public void Clear()
	{
		R = new AnimationCurve();
		B = new AnimationCurve();
		G = new AnimationCurve();
	}

	/// <summary>
	/// Keys all three channels at the same time; alpha is not stored, and GetColor returns alpha 1.
	/// </summary>
	public void AddColor(Color inputColor, float time)
	{
		Keyframe key = new Keyframe();
		key.tangentMode = 0x15;
		key.value = inputColor.r;
		key.time = time;
		R.AddKey(key);

		key.value = inputColor.g;
		key.time = time;
		G.AddKey(key);
		
		key.value = inputColor.b;
		key.time = time;
		B.AddKey(key);
	}

	public Color GetColor(float time)
	{
		return new Color(R.Evaluate(time), G.Evaluate(time), B.Evaluate(time));
	}
}
