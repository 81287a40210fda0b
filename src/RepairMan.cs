/*
 * A repair worker that, while animated, fades the repairable's parent mesh alpha toward zero each
 * frame. Once the alpha drops below 0.05, it calls Repairable.OnRepaired a single time and then
 * disappears when no player is within 15 units. A hit switches it to a ragdoll, which stops the
 * fade.
 */
using UnityEngine;

public class RepairMan : MonoBehaviour, IHittable
{
    /// <summary>
    /// Set by Repairable.OnBuy before this object is activated; Update dereferences it every frame.
    /// </summary>
    [HideInInspector]
    public Repairable repairable;
    /// <summary>
    /// Ensures OnRepaired fires once, even though the alpha check passes on every later frame.
    /// </summary>
    bool completed;

    bool IsAnyPlayerNearby(float distance = 5)
    {
        for (int i = 0; i < GameManager.instance.networkPlayers.Count; i++)
        {
            if (Vector3.Distance(transform.position, GameManager.instance.networkPlayers[i].transform.position) <= distance)
            {
                return true;
            }
        }
        return false;
    }

    void Update()
    {
        if (!GetComponent<Animator>().enabled) {
            if (!IsAnyPlayerNearby(15))
            {
                gameObject.SetActive(false);
            }
            return;
        }


        Color c = repairable.GetComponentInParent<MeshRenderer>().material.color;
        c.a = 0;

        // The lerp factor deltaTime*0.2 is about 0.0033 at 60 fps, so alpha loses that fraction of
        // what remains each frame and decays exponentially, not linearly.
        repairable.GetComponentInParent<MeshRenderer>().material.color = Color.Lerp(repairable.GetComponentInParent<MeshRenderer>().material.color, c, Time.deltaTime * 0.2f);

        if (repairable.GetComponentInParent<MeshRenderer>().material.color.a < 0.05f)
        {
            if (!completed)
            {
                completed = true;
                repairable.OnRepaired();
            }

            if (!IsAnyPlayerNearby(15))
            {
                gameObject.SetActive(false);
            }
        }

    }


    public void TakeDamage()
    {
        if (!GetComponent<Animator>().enabled) return;

        GetComponent<Animator>().enabled = false;
        foreach (var item in GetComponentsInChildren<Rigidbody>())
        {
            item.isKinematic = false;
        }
    }
}
