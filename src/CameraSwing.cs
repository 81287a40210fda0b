/*
 * Sways the menu camera slowly around its anchor. It runs in LateUpdate, after MenuManager has
 * pinned the camera for the frame.
 */
using UnityEngine;

public class CameraSwing : MonoBehaviour
{
    public float amount = 0.05f;
    public float speed = 0.5f;
    Vector3 basePosition;

    void Awake()
    {
        basePosition = transform.position;
    }

    public void SetBase(Vector3 position)
    {
        basePosition = position;
    }

    void LateUpdate()
    {
        float t = Time.time * speed;
        transform.position = basePosition + (transform.right * System.MathF.Sin(t) + transform.up * System.MathF.Sin(t * 2f) * 0.5f) * amount;
    }
}
