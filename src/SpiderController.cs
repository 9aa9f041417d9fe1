using UnityEngine;

public class SpiderController : MonoBehaviour
{
    /// <summary>
    /// Moves one unit per second along its own forward axis.
    /// </summary>
    void Update()
    {
        // Get the forward direction in the local space (Z+1)
        Vector3 forwardInWorldSpace = transform.rotation * Vector3.forward;

        // Move the object forward relative to its initial rotation
        transform.position += forwardInWorldSpace * Time.deltaTime;
    }
}
