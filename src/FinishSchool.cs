/*
 * Plays a cutscene at one of several scene points. It pauses the game timer and music, hides the
 * game UI, spawns random dancer prefabs, places them on the point's stand transforms, switches to
 * the point's camera and starts them walking. PlayEvent then runs the point's camera tween, which
 * ends in AnimationEnd, as the skip button does too. AnimationEnd restores cameras, UI, music and
 * timer, destroys the students and calls the callback saved at start.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

public class FinishSchool : MonoBehaviour
{
	public static FinishSchool single;
	public float durationTime = 5;
	public float GetOndurationTime = 5;

	public List<DancePeople> nowStudents = new List<DancePeople>();

	public PeoplePrefabLoader peopleload;

	public List<FinishSchoolAnimationPoint>
		schoolPoints = new List<FinishSchoolAnimationPoint>();

	public List<FinishSchoolAnimationPoint>
		startschoolPoints = new List<FinishSchoolAnimationPoint>();

	public List<FinishSchoolAnimationPoint>
		finishschoolPoints = new List<FinishSchoolAnimationPoint>();

	/// <summary>
	/// Blocks a second start until AnimationEnd clears it.
	/// </summary>
	private bool isPlay;

	public float randomRotationValue = 10;

	public int animationStudentCount = 15;

	void Awake()
	{
		single = this;
	}

	public UnityEngine.Camera maincamera;

	void Start()
	{
	}

	private bool isInit;

	/// <summary>
	/// Spawns students unless they are loaded. AnimationEnd destroys them and clears isInit.
	/// </summary>
	public void InitLoadStudent()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;
		for (int i = 0; i < animationStudentCount; i++)
		{
			DancePeople nowPeople = GameObject.Instantiate(peopleload.RandomDancePeoplePrefab());

			nowStudents.Add(nowPeople);
		}
	}

	public Vector3 RandomRotationAngle(Vector3 rota)
	{
		// Yaw varies by up to randomRotationValue degrees either way, e.g. y 90 with 10 gives 80 to 100.
		return new Vector3(rota.x, Random.Range(rota.y - randomRotationValue, rota.y + randomRotationValue), rota.z);
	}


	public void PlayAnimation(InitLevelDataNode data, System.Action posNode = null, bool isstart = true)
	{
		if (isstart)
		{
			// The chosen list itself is assigned, not a copy; every later index lookup reads from
			// it.
			schoolPoints = startschoolPoints;
		}
		else
		{
			schoolPoints = finishschoolPoints;
		}
		
		// Picks the point nearest the node on the ground plane, ignoring height. With a null node
		// or no points, nothing plays: the main camera stays on and the skip button hidden.
		if (data != null && schoolPoints.Count > 0)
		{
			CarParkGameRule.single.ToggleSkipAnimationButton(true, () =>
			{
				AnimationEnd();
			});

			if (maincamera != null)
			{
				maincamera.enabled = false;
			}

			int mindex = -1;
			float mindist = float.MaxValue;
			Vector3 distv = Vector3.zero;
			for (int i = 0; i < schoolPoints.Count; i++)
			{
				distv = schoolPoints[i].transform.position - data.transform.position;
				distv.y = 0;
				if (distv.magnitude < mindist)
				{
					mindex = i;
					mindist = distv.magnitude;
				}
			}

			PlayAnimation(mindex, posNode);
		}
	}

	public int nowPlayIndex;

	public void PlayAnimation(int playindex, System.Action posNode = null)
	{
		if (isPlay)
		{
			return;
		}
		isPlay = true;
		// Kept so PlayEvent and AnimationEnd address the same point's camera and tween.
		nowPlayIndex = playindex;
		CarParkGameRule.single.StopTime();
		MasterAudio.StopPlaylist();
		AnimationNode = posNode;
		InitLoadStudent();
		CarParkGameRule.single.uiCtrl.HideGameUI();
		schoolPoints[nowPlayIndex].targetCamera.enabled = true;
		schoolPoints[nowPlayIndex].cameraTween.enabled = true;
		List<Transform> pointList = new List<Transform>();
		pointList.AddRange(schoolPoints[nowPlayIndex].studentPosition);
		for (int i = 0; i < nowStudents.Count; i++)
		{
			Transform point = null;
			// Each student takes a distinct stand transform, removed from a copy of the list;
			// Range(0, n*100) % n yields 0 to n-1, e.g. with 4 points a draw of 237 gives 1.
			if (pointList.Count > 0)
			{
				Debug.Log("length than 0" + pointList.Count);
				point = pointList[UnityEngine.Random.Range(0, pointList.Count * 100) % pointList.Count];
				pointList.Remove(point);
			}
			Debug.Log("name--->" + nowStudents[i].gameObject.name);
			Debug.Log("t-->" + point.position);
			nowStudents[i].transform.position = nowStudents[i].GetGroundPosition(point.position);
			nowStudents[i].transform.rotation = point.rotation;
			nowStudents[i].transform.Rotate(0, Random.Range(-randomRotationValue, randomRotationValue), 0);
		}

		MasterAudio.PlaySound("FinishSound");


		for (int i = 0; i < nowStudents.Count; i++)
		{
			// With a zero delay every student starts walking together.
			float animeTime = 0;
			DOVirtual.DelayedCall(animeTime, nowStudents[i].WalkToForward);
		}
		Debug.Log("播放走路动画  ==");
	}

	public void PlayEvent()
	{
		MasterAudio.PlaySound("FinishSound2");
		// The tween's completion callback ends the cutscene.
		schoolPoints[nowPlayIndex].cameraTween.Play(AnimationEnd);
	}

	public System.Action AnimationNode;

	void AnimationEnd()
	{
		CarParkGameRule.single.ToggleSkipAnimationButton(false, null);
		Debug.Log("结束镜头");
		isPlay = false;

		if (maincamera != null)
		{
			maincamera.enabled = true;
		}
		schoolPoints[nowPlayIndex].targetCamera.enabled = false;
		schoolPoints[nowPlayIndex].cameraTween.enabled = false;
		// Destroys and removes from the front until the list is empty, so after isInit is cleared
		// the next run spawns a fresh set.
		while (nowStudents.Count > 0)
		{
			Debug.Log("");
			Destroy(nowStudents[0].gameObject);
			nowStudents.Remove(nowStudents[0]);
		}
		isInit = false;
		CarParkGameRule.single.uiCtrl.ShowGameUI();

		// Music resumes with the playlist for the current mode.
		if (ModeInfo.GetSington().IsInSchoolBusMode())
		{
			MasterAudio.StartPlaylist("game3");
		}
		else
		{
			MasterAudio.StartPlaylist("game1");
		}
		CarParkGameRule.single.StartTime();

		// The saved callback runs last, after the timer restarts, so it sees the restored game
		// state.
		if (AnimationNode != null)
		{
			AnimationNode();
		}
	}

	void CheckAnimationEnd()
	{
		
	}
}
