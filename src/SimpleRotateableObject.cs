/*
 * Spins an object continuously around one local axis, with speed and direction optionally
 * randomized once at Start.
 */
using UnityEngine;

public class SimpleRotateableObject : MonoBehaviour
{
    private enum ROTATION_AXIS { X, Y, Z}

    [SerializeField]
    private ROTATION_AXIS rotationAxis;

    [SerializeField]
    private bool randomSpeed;
    [SerializeField]
    private float rotationSpeed = 60f;

    [SerializeField]
    private bool randomDirection = true;

    void Start()
    {
        if (randomSpeed)
        {
            // Picks a speed within a third either side of the configured value: 60 becomes
            // something between 40 and 80.
            rotationSpeed = Random.Range(rotationSpeed - rotationSpeed / 3f, rotationSpeed + rotationSpeed / 3f);
        }

        if (randomDirection)
        {
            // The integer Range excludes its upper bound, so direction is 0 or 1 with equal
            // chance, and 1 reverses the spin.
            int direction = Random.Range(0, 2);

            if(direction == 1)
            {
                rotationSpeed *= -1f;
            }
        }
    }

    void Update()
    {
        switch (rotationAxis)
        {
            case ROTATION_AXIS.X:
                {
                    // Multiplying by deltaTime makes rotationSpeed degrees per second regardless
                    // of frame rate.
                    transform.Rotate(rotationSpeed * Time.deltaTime, 0, 0);
                }
                break;
            case ROTATION_AXIS.Y:
                {
                    transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
                }
                break;
            case ROTATION_AXIS.Z:
                {
                    transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
                }
                break;
            default:
                break;                
        }
    }
}
