/*
 * Chef station that turns a customer's wanted recipe into a spawned food object. OnStartCook
 * removes each ingredient, spawns the recipe prefab by name at the spawn point and links the
 * result to the customer as microwaveFood. If ingredients are short, it either auto-buys them or
 * sends a notification. RepeatCook then checks every 5 seconds until cooking is possible and calls
 * OnStartCook again.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public class Interactable_Chef : Interactable
{
    public static Interactable_Chef instance;

    private void Start()
    {
        // Assigned in Start, so code reading instance before this Start runs doesn't see this
        // chef.
        instance = this;
    }

    public Transform foodSpawnPositionTransform;

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        base.OnInteract(newState, playerID);
    }

    // Start cooking.
    public void OnStartCook(Customer_WantFood customer)
    {
        // An inactive chef neither cooks nor starts a retry.
        if (!gameObject.activeSelf) 
            return;

        Recipe wantedFood = customer.wantedFood;

        if (RestaurantManager.instance.CanCook(wantedFood))
        {
            foreach (var item in wantedFood.ingredients)
            {
                RestaurantManager.instance.RemoveIngredient(item.name, item.amount);
            }

            GameObject spawnedFood = GameManager.instance.networkPlayer.SpawnObjectOnPosition(wantedFood.gameObject.name, foodSpawnPositionTransform.position);

            // If the spawn returns nothing, the customer gets no food link.
            if (spawnedFood)
            {
                customer.microwaveFood = spawnedFood.GetComponent<MicrowaveFood>();
            }
        }
        else
        {
            if (RestaurantManager.instance.autoOrder)
            {
                foreach (var item in wantedFood.ingredients)
                {
                    RestaurantManager.instance.BuyIngredient(item.name, true);
                }
            }
            else
            {
                NotificationController.instance.SendNotification("Restaurant", LocalizationManager.instance.GetLocalizedTextWithKey("Restaurant_NotEnoughIngredients"));
            }

            // The retry starts whether ingredients were auto-ordered or not.
            StartCoroutine(RepeatCook(customer));
        }
    }

    IEnumerator RepeatCook(Customer_WantFood customer)
    {
        // Unity's null check ends the loop once the customer object is destroyed.
        while (customer != null)
        {
            if (RestaurantManager.instance.CanCook(customer.wantedFood))
            {
                // CanCook was just true, so this call takes the cooking branch and does not start
                // another retry.
                OnStartCook(customer);
                yield break;
            }
            yield return new WaitForSeconds(5);
        }
    }
}
