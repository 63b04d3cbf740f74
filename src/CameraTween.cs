using System;
using UnityEngine;

/// <summary>
/// Moves its camera from where it stands to endPosition over duration seconds, then calls onEnd once.
/// Disabled, it stops.
/// </summary>
public class CameraTween : MonoBehaviour
{
    public Vector3 endPosition;

    public float duration = 3;

    private Vector3 startPosition;

    private float playTime;

    private bool isPlaying;

    private Action onEnd;

    public void Play(Action onEnd)
    {
        this.onEnd = onEnd;
        startPosition = transform.position;
        playTime = 0;
        isPlaying = true;
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        playTime += Time.deltaTime;
        transform.position = Vector3.Lerp(startPosition, endPosition, playTime / duration);
        if (playTime >= duration)
        {
            isPlaying = false;
            Action end = onEnd;
            onEnd = null;
            if (end != null)
            {
                end();
            }
        }
    }
}
