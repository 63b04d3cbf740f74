using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stop of the school cutscene: its camera, the camera's tween and the students' stand points.
/// </summary>
public class FinishSchoolAnimationPoint : MonoBehaviour
{
    public Camera targetCamera;

    public CameraTween cameraTween;

    public List<Transform> studentPosition = new List<Transform>();
}
