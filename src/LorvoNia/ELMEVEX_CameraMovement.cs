/*
 * Moves the object back and forth forever between its starting position and a serialized target,
 * each leg taking about duration seconds. Start records the origin, then runs MoveCamera forward
 * and back in turn, waiting for each leg to finish.
 */
using System.Collections;
using UnityEngine;

namespace LorvoNia
{
    public class ELMEVEX_CameraMovement : MonoBehaviour
    {
        [SerializeField] private Vector3 targePosition;

        private Vector3 startPostion;

        [SerializeField] private float duration = 25f;

        private IEnumerator Start()
        {
            startPostion = transform.position;

            while (true)
            {
                yield return StartCoroutine(MoveCamera(startPostion, targePosition));
                yield return StartCoroutine(MoveCamera(targePosition, startPostion));
            }
        }

        private IEnumerator MoveCamera(Vector3 startPoint, Vector3 targetPoint)
        {
            float i = 0.0f;
            // With duration 25, rate is 0.04, so i reaches 1 after about 25 seconds of frames; the
            // last step may pass 1, and Lerp clamps it to the target.
            float rate = 1.0f / duration;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                transform.position = Vector3.Lerp(startPoint, targetPoint, i);
                yield return null;
            }
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, 0.3f);
            // Shows the path in the editor from the current position to the target.
            Gizmos.DrawLine(transform.position, targePosition);
            Gizmos.DrawWireSphere(targePosition, 0.3f);
        }
    }
}
