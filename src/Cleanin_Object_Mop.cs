/*
 * While the left mouse button is held and a local network player exists, plays the Clean animation
 * and casts a ray from the screen centre, up to 3 units, against the window layer. Hitting one of
 * the window meshes of an uncleaned Vehicle fades that window's alpha toward 0.2. Once the hit
 * window reaches 0.35 or lower and enough windows are at 0.68 or lower, the vehicle is marked
 * cleaned, a thank-you sound plays and the player gets 1–5 cash. Releasing the button stops the
 * animation.
 */
using UnityEngine;

public class Cleanin_Object_Mop : MonoBehaviour
{
    Animator animator;
    bool animating;
    Vehicle vehicle;
    float payout;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Mouse0) && GameManager.instance.networkPlayer)
        {
            if (!animating)
            {
                animating = true;
                animator.SetBool("Clean", true);
            }

            RaycastHit hit;
            if (Physics.Raycast(GameManager.instance.networkPlayer.myCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2)), out hit, 3.0f, GameManager.instance.windowLayer))
            {
                vehicle = hit.collider.GetComponentInParent<Vehicle>();
                if (vehicle && !vehicle.cleaned)
                {
                    Transform h = hit.collider.transform;
                    if (TargetIsWindow(vehicle.windowMeshes, h))
                    {
                        // Reading .material gives each renderer its own material instance, so
                        // fading one window leaves the others unchanged.
                        Color c = h.GetComponent<MeshRenderer>().material.color;
                        // Lerp toward 0.2 never quite reaches it, so fading stops at 0.205.
                        // Example: with alpha 1 and deltaTime 0.02 the factor is 0.01, so alpha
                        // becomes 0.992.
                        if (c.a > 0.205f)
                        {
                            c.a = Mathf.Lerp(c.a, 0.2f, Time.deltaTime * 0.5f);
                            h.GetComponent<MeshRenderer>().material.SetColor("_Color", c);

                            payout += Time.deltaTime;

                            if (c.a <= 0.35f)
                            {
                                if (AllWindowsCleaned(vehicle.windowMeshes))
                                {
                                    vehicle.cleaned = true;
                                    SoundManager.instance.PlaySound(SoundType.ThankYou, transform.position);
                                    GameManager.instance.networkPlayer.OnAddCashToMe(UnityEngine.Random.Range(1, 6));
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (animating)
            {
                animating = false;
                animator.SetBool("Clean", false);
            }
        }
    }

    /// <summary>
    /// Matches by transform, so only colliders on the window mesh objects themselves count.
    /// </summary>
    bool TargetIsWindow(MeshRenderer[] meshRenderers, Transform target)
    {
        foreach (var item in meshRenderers)
        {
            if (item.transform == target)
            {
                return true;
            }
        }
        return false;
    }

    bool AllWindowsCleaned(MeshRenderer[] meshRenderers)
    {
        // At least half the windows, rounded down, must be faded, with a minimum of one. For
        // example, 5 windows need 2, and 1 window needs 1. An empty array needs 1 but counts 0, so
        // it returns false.
        int allowanceCount = Mathf.Max(meshRenderers.Length / 2, 1);
        int cleaned = 0;
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            if (meshRenderers[i].material.color.a <= 0.68f)
            {
                cleaned++;
            }
        }

        if (cleaned >= allowanceCount)
        {
            return true;
        }

        return false;

    }
}
