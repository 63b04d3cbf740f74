using System.Collections.Generic;
using UnityEngine;

public class StudentsStanPoint : MonoBehaviour
{
	public List<Vector3> StandPoints = new List<Vector3>();

	[ContextMenu("获取子点")]
	public void GetPoints()
	{
		// The results include this transform, which is skipped. World positions are appended, so
		// repeat runs add duplicates.
		var trasnfroms = GetComponentsInChildren<Transform>();
		for (int i = 0; i < trasnfroms.Length; i++)
		{
			if (trasnfroms[i] != this.transform)
			{
				StandPoints.Add(trasnfroms[i].position);
			}
		}
	}
}
