/*
 * Cleans soil by contact. Staying in a trigger tagged Soil for more than a second hides that
 * object. If the object is listed in GameManager's soilObjects, its index is also sent to the
 * local network player as no longer soiled. Touching a different soil collider restarts the timer;
 * leaving any soil collider resets it and stops the Clean animation.
 */
using UnityEngine;

public class Cleaning_Object : MonoBehaviour
{
    float t;
    Collider lastSoil;

    /// <summary>
    /// Linear search by reference; returns -1 when the object is not listed, and the caller then
    /// skips the network update.
    /// </summary>
    int FindIndex(GameObject obj)
    {
        for (int i = 0; i < GameManager.instance.soilObjects.Length; i++)
        {
            if(GameManager.instance.soilObjects[i] == obj)
            {
                return i;
            }
        }

        return -1;
    }

    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Soil"))
        {
            // The first frame on a new soil only starts the timer and the animation; seconds
            // accumulate from the next frame on.
            if (!lastSoil || lastSoil != other)
            {
                t = 0;
                lastSoil = other;
                animator.SetBool("Clean", true);
            }
            else
            {
                t += Time.deltaTime;
                if (t > 1.0f)
                {
                    t = 0;
                    animator.SetBool("Clean", false);
                    int index = FindIndex(other.gameObject);
                    if(index != -1)
                    {
                        GameManager.instance.networkPlayer.ChangeSoilStateWithIndex(index, false);
                    }

                    other.gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Soil"))
        {
            t = 0;
            lastSoil = null;
            animator.SetBool("Clean", false);
        }
    }
}
