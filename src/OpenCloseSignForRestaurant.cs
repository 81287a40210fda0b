/*
 * Restaurant open/close toggle. If any recipe is active it disables them all through the network
 * player, otherwise it activates the first recipe.
 */
using UnityEngine;

public class OpenCloseSignForRestaurant : Interactable_NonNetwork
{
    public override void OnInteract(bool newState)
    {
        base.OnInteract(newState);

        if (RestaurantManager.instance.IsAnyRecipeActive())
        {
            GameManager.instance.networkPlayer.DisableAllRecipes();
        }
        else
        {
            GameManager.instance.networkPlayer.ActivateFirstRecipe();
        }
    }
}
