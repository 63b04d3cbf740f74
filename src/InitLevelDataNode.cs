/*
 * A mission node that, when its mission starts, takes away car control, fades to black and asks
 * the cutscene player for the start or finish animation nearest to itself. The cutscene's end
 * callback restores control and resets the timer. It then completes the mission, after a bus UI
 * and a 1.5 second delay when isFinishAnimationStart is set.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class InitLevelDataNode : MissionNode
{
	[Header("使用的摄像机序列")]
	public int SchoolAnimationIndex;
	public bool isFinishAnimationStart;
	public bool isStartAnimation;
	public List<Vector3> upPosition = new List<Vector3>();

	public override void GetExData()
	{
		base.GetExData();
		// Of the fields declared here, only these two are passed to RegisterValue.
		RegisterValue(SchoolAnimationIndex, "SchoolAnimationIndex");
		RegisterValue(isFinishAnimationStart, "isFinishAnimationStart");
	}


	[ContextMenu("获取点")]
	private void GetPos()
	{
		var trasnfroms = GetComponentsInChildren<Transform>();
		for (int i = 0; i < trasnfroms.Length; i++)
		{
			if (trasnfroms[i] != this.transform)
			{
				upPosition.Add(trasnfroms[i].position);
			}
		}
	}

	public List<Vector3> GetRandomVector(int num)
	{
		// tlist is the same list as upPosition, so padding points are added to the field and kept
		// across calls; e.g. num 5 with 2 stored points appends three random points near this
		// node, with integer x offsets of -1 or 0 and z offsets from -3 to 2.
		List<Vector3> tlist = upPosition;
		while (num > tlist.Count)
		{
			tlist.Add(new Vector3(transform.position.x + Random.Range(-1, 1), transform.position.y,
				transform.position.z + Random.Range(-3, 3)));
		}
		return tlist;
	}

	public void PlaySchoolAnim()
	{
		UITween.ShowTween("UIControl");

		CarParkGameRule.single.CarControl = false;
		if (isStartAnimation)
		{
			LPHintInfo.HintInfoManage.PlayBlackEffect(() =>
			{
				FinishSchool.single.PlayAnimation(
					this,
					FinishEvent, true
				);
			},
				FinishSchool.single.PlayEvent, 1f, 0.5f);
		}
		else
		{
			LPHintInfo.HintInfoManage.PlayBlackEffect(() =>
			{
				FinishSchool.single.PlayAnimation(
					this,
					FinishEvent, false
				);
			}, FinishSchool.single.PlayEvent, 1f, 0.5f);
		}
	}

	public override void MissionInit()
	{
		base.MissionInit();
	}

	public override void MissionStart()
	{
		base.MissionStart();
		PlaySchoolAnim();
	}

	public void FinishEvent()
	{
		
		CarParkGameRule.single.CarControl = true;
		UITween.HideTween("UIControl");

		CarParkGameRule.single.ResetTime();

		if (isFinishAnimationStart)
		{
			CarParkGameRule.single.StartBusUIShow();
			DOVirtual.DelayedCall(1.5f, () =>
			{
				MissionComplete();
			});
		}
		else
		{
			MissionComplete();
		}
		
	}

	public override void MissionComplete()
	{
		base.MissionComplete();
	}
}
