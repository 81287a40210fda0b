/*
 * Records the object's position at start and snaps it back whenever it drifts at least
 * distanceToReset away.
 */
using UnityEngine;

public partial class ResetPosition : MonoBehaviour
{
    public float distanceToReset = 5f;

    private void Start()
    {
        startPosition = transform.position;
    }

    private void Update()
    {
        if (Vector3.Distance(startPosition, transform.position) >= distanceToReset)
        {
            transform.position = startPosition;
        }
    }
}
