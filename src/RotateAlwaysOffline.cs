/*
 * Same ramped Y spin without networking, capped near 4 degrees per physics step, which is reached
 * after about 8 seconds.
 */
using UnityEngine;

public class RotateAlwaysOffline : MonoBehaviour
{
    float speed;
    private void OnEnable()
    {
        speed = 0;
    }

    private void FixedUpdate()
    {
        if (speed < 4)
            speed += (Time.fixedDeltaTime * 0.5f);

        transform.Rotate(new Vector3(0, speed, 0));
    }
}
