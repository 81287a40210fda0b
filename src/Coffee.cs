/*
 * On left-click, unequips (OnEquip(-1)), plays the drink sound and adds 5 to hunger and 25 to
 * thirsty, each capped at 100; for example, thirsty 90 becomes 115, then 100.
 */
using UnityEngine;

public class Coffee : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
            SoundManager.instance.PlaySound(SoundType.Drink, transform.position);

            GameManager.instance.hunger += 5;
            GameManager.instance.thirsty += 25;

            if (GameManager.instance.hunger > 100)
            {
                GameManager.instance.hunger = 100;
            }

            if (GameManager.instance.thirsty > 100)
            {
                GameManager.instance.thirsty = 100;
            }
        }
    }
}
