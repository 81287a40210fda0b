/*
 * Local food stand. With at least cost in cash, the player hears an eat sound and is charged,
 * hunger and thirst rise, and the eat stat and quest advance.
 */
using UnityEngine;

public class HotDogTruck : Interactable_NonNetwork
{
    public float cost = 0.25f;
    public float hungry = 1;
    public float thirsty = 1;

    public override void OnInteract(bool newState)
    {
        base.OnInteract(newState);

        if (GameManager.instance.myCash >= cost)
        {
            SoundManager.instance.PlaySound(SoundType.Eat, transform.position);

            // A negative amount deducts the price.
            GameManager.instance.networkPlayer.OnAddCashToMe(-cost);

            GameManager.instance.hunger += hungry;
            GameManager.instance.thirsty += thirsty;

            // Meters are capped at 100, e.g. hunger 99.5 + 1 = 100.5 is set back to 100.
            if (GameManager.instance.hunger > 100) GameManager.instance.hunger = 100;
            if (GameManager.instance.thirsty > 100) GameManager.instance.thirsty = 100;

            AchievementManager.instance.AddStat("stat_eatCount");

            QuestManager.instance.UpdateQuest("Eat Food from HotDog Truck");
        }
    }
}
