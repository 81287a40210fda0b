/*
 * Held hose behaviour: it sprays its child particle system while the left mouse button is down and
 * unequips itself once carried more than 25 units from basePosition. While enabled it shows the
 * hose progress bar, reset to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Hose : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKey(KeyCode.Mouse0))
            GetComponentInChildren<ParticleSystem>().Play();
        else
        {
            GetComponentInChildren<ParticleSystem>().Stop();
        }
     
        // A zero basePosition is treated as unset, so no range check happens.
        if (basePosition != Vector3.zero && Vector3.Distance(transform.position, basePosition) > 25)
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
        }
    }

    private void OnEnable()
    {
        UIManager.instance.hoseProgressBar.currentPercent = 0;
        UIManager.instance.hoseProgressBar.UpdateUI();
        UIManager.instance.hoseProgressBar.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        UIManager.instance.hoseProgressBar.gameObject.SetActive(false);
    }
}
