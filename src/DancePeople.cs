using UnityEngine;

/// <summary>
/// A student of the school cutscene: it stands on the ground and walks along its forward direction.
/// </summary>
public class DancePeople : MonoBehaviour
{
    public float groundHeight;

    public float walkSpeed = 1;

    private bool isWalking;

    public Vector3 GetGroundPosition(Vector3 point)
    {
        return new Vector3(point.x, groundHeight, point.z);
    }

    public void WalkToForward()
    {
        isWalking = true;
    }

    void Update()
    {
        if (isWalking)
        {
            transform.position = transform.position + transform.forward * (walkSpeed * Time.deltaTime);
        }
    }
}
