/*
 * Runs the restaurant. It holds the recipe and ingredient stock, restores saved worker, recipe,
 * ingredient and auto-order state through BayatGames SaveGame, and builds the recipe and
 * ingredient menus. On the server, Update spawns a restaurant customer during the day at an
 * interval set by reputation, as long as a recipe is active and a chair is free. The hire, fire,
 * buy and sell buttons only pass the request to GameManager.instance.networkPlayer. The public
 * OnWorkerHired, OnWorkerFired, BuyIngredient, SellIngredient and RemoveIngredient methods are
 * what change the state, save it and redraw the menus. Worker saving depends on isServer, which
 * stays false until Load has run on the host.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RestaurantManager : MonoBehaviour
{
    /// <summary>
    /// Seconds between customer spawn attempts. It starts at 20, so the first interval is 20 s, and
    /// it is rewritten from reputation only after a customer is actually spawned.
    /// </summary>
    private float spawnDelay = 20;
    public static List<Recipe> orders = new List<Recipe>();
    /// <summary>
    /// Static gate for all customer spawning in Update; this class only reads it.
    /// </summary>
    public static bool isUnlocked = false;
    /// <summary>
    /// Set in Awake, so the most recently awakened manager is the one other code reaches.
    /// </summary>
    public static RestaurantManager instance;
    public bool autoOrder = false;
    /// <summary>
    /// IsChefActive treats index 0 as the chef, while the hire and fire callbacks look workers up
    /// by restaurantWorkerType.
    /// </summary>
    public RestaurantWorker[] availableWorkers;
    public Transform workerSpawnPositionTransform;
    public Recipe[] recipes;
    public Ingredient[] ingredients;
    /// <summary>
    /// Time.time of the last spawn attempt. Because it starts at 0, the first attempt comes once
    /// Time.time passes spawnDelay.
    /// </summary>
    float lastSpawnTime = 0;
    /// <summary>
    /// Set only in Load on the host; the worker hire and fire callbacks save only while it is true.
    /// </summary>
    bool isServer;
    public Material openedClosedMaterial;
    public Texture2D openedTexture;
    public Texture2D closedTexture;
    /// <summary>
    /// One-shot flags that are never reset here, so each of these notifications is sent at most
    /// once for the lifetime of this manager.
    /// </summary>
    bool restaurantClosedNotificationSent;
    bool restaurantHasNoChairNotificationSent;
    /// <summary>
    /// Besides being clickable, hireChefButton.interactable serves RefreshRestaurantMenu as the
    /// record of whether the chef is missing.
    /// </summary>
    public Button hireChefButton, hireWaiterButton;
    public Button fireChefButton, fireWaiterButton;
    public Image autoOrderImage;
    public GameObject recipesUIObject;
    public Transform recipesContent;
    public GameObject ingredientsUIObject;
    public Transform ingredientsContent;
    public GameObject ingredientsOnRecipeUIObject;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Reads availableWorkers[0] directly, so an empty array throws here.
    /// </summary>
    public bool IsChefActive()
    {
        return availableWorkers[0].gameObject.activeSelf;
    }

    /// <summary>
    /// True when at least one recipe is both active and unlocked. This drives customer spawning and
    /// the open/closed sign.
    /// </summary>
    public bool IsAnyRecipeActive()
    {
        foreach (var r in recipes)
        {
            if (r.active == true && r.locked == false)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Every ingredient entry of the recipe must be in stock at its listed amount. A recipe with no
    /// ingredients therefore always returns true.
    /// </summary>
    public bool CanCook(Recipe r)
    {
        foreach (var i in r.ingredients)
        {
            if (!HasIngredient(i.name, i.amount))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Needs an entry with the same name and at least the given amount. A name that is not in
    /// ingredients gives false, so a recipe listing it can never be cooked.
    /// </summary>
    bool HasIngredient(string n, int amount)
    {
        foreach (var i in ingredients)
        {
            if (i.name == n && i.amount >= amount)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the icon of the first ingredient with this name, or null when there is none.
    /// </summary>
    Sprite GetSprite(string n)
    {
        foreach (var i in ingredients)
        {
            if (i.name == n)
            {
                return i.icon;
            }
        }
        return null;
    }

    void Start()
    {
        LoadWorkers();
    }

    public void LoadWorkers()
    {
        StartCoroutine(Load());
    }

    /// <summary>
    /// Waits until GameManager, its networkPlayer and that player's loaded flag all exist, then
    /// waits one more second. The host replays the saved state and the other peers request it. Both
    /// then rebuild the ingredient menu.
    /// </summary>
    System.Collections.IEnumerator Load()
    {
        yield return new WaitUntil(() => GameManager.instance && GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.loaded);
        yield return new WaitForSeconds(1);
        if (GameManager.instance.networkPlayer.isServer)
        {
            isServer = true;
            foreach (var w in availableWorkers)
            {
                // One key per worker type, built from the enum's int value. A missing key loads
                // false, so that worker goes through the fired path.
                if (BayatGames.SaveGameFree.SaveGame.Load("RestaurantWorker_" + (int)w.restaurantWorkerType, false))
                {
                    GameManager.instance.networkPlayer.OnRestaurantWorkerHired((int)w.restaurantWorkerType);
                }
                else
                {
                    GameManager.instance.networkPlayer.OnRestaurantWorkerFired((int)w.restaurantWorkerType);
                }
            }
            foreach (var r in recipes)
            {
                if (BayatGames.SaveGameFree.SaveGame.Exists("Recipe_" + r.name))
                {
                    // Only keys that exist are loaded, so recipes without a save keep their
                    // inspector value of active.
                    r.active = BayatGames.SaveGameFree.SaveGame.Load("Recipe_" + r.name, r.active);
                }
            }
            foreach (var i in ingredients)
            {
                if (BayatGames.SaveGameFree.SaveGame.Exists("Ingredient_" + i.name))
                {
                    i.amount = BayatGames.SaveGameFree.SaveGame.Load("Ingredient_" + i.name, i.amount);
                    // Each restored amount is also pushed through networkPlayer; ingredients
                    // without a save key are not pushed.
                    GameManager.instance.networkPlayer.RestaurantIngredientAmountSet(i.name, i.amount);
                }
            }
            if (BayatGames.SaveGameFree.SaveGame.Exists("Restaurant_AutoOrder"))
            {
                autoOrder = BayatGames.SaveGameFree.SaveGame.Load("Restaurant_AutoOrder", false);
                // The image is recolored only when a saved value exists; otherwise it keeps its
                // editor color.
                autoOrderImage.color = autoOrder ? Color.green : Color.red;
            }
            bool isAnyRecipeActive = IsAnyRecipeActive();
            // The sign is set after recipes are restored, so it reflects the saved active flags.
            GameManager.instance.networkPlayer.SetRestaurantOpenClosedSign(isAnyRecipeActive);
        }
        else
        {
            GameManager.instance.networkPlayer.RequestRestaurantInfo();
        }
        RefreshIngredientMenu();
    }

    void Update()
    {
        if (isUnlocked)
        {
            // Spawning happens only on the server and only while DayAndNightControl reports day.
            if (DayAndNightControl.instance && DayAndNightControl.instance.IsDay() && GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.isServer)
            {
                if (Time.time > lastSpawnTime + spawnDelay)
                {
                    // The timer resets before the recipe and chair checks. A failed attempt
                    // therefore still waits a full spawnDelay before the next try.
                    lastSpawnTime = Time.time;
                    if (IsAnyRecipeActive())
                    {
                        if (Buy_RestaurantChair.HasEmpty())
                        {
                            // Spawn(false) is expected to return an object with a Customer
                            // component; GetComponent returning null would throw here.
                            WalkerCustomerSpawner.instance.Spawn(false).GetComponent<Customer>().GoToRestaurant();
                            // Maps reputation to the next interval with strict thresholds. For
                            // example, 90 passes >85 and gives 20 s, 96 gives 10 s, and exactly 50
                            // falls through to 90 s.
                            if (GameManager.instance.reputation > 95)
                            {
                                spawnDelay = 10;
                            }
                            else if (GameManager.instance.reputation > 85)
                            {
                                spawnDelay = 20;
                            }
                            else if (GameManager.instance.reputation > 75)
                            {
                                spawnDelay = 35;
                            }
                            else if (GameManager.instance.reputation > 65)
                            {
                                spawnDelay = 45;
                            }
                            else if (GameManager.instance.reputation > 50)
                            {
                                spawnDelay = 60;
                            }
                            else
                            {
                                spawnDelay = 90;
                            }
                        }
                        else
                        {
                            if (!restaurantHasNoChairNotificationSent)
                            {
                                restaurantHasNoChairNotificationSent = true;
                                NotificationController.instance.SendNotification("Restaurant", "Restaurant Need Chairs");
                            }
                        }
                    }
                    else
                    {
                        if (!restaurantClosedNotificationSent)
                        {
                            restaurantClosedNotificationSent = true;
                            NotificationController.instance.SendNotification("Restaurant", "You need to active recipes from computer");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the worker with this type. The loop does not break, so with duplicate types the last
    /// match wins. Chef toggles the chef buttons, and any other type toggles the waiter buttons.
    /// The recipe menu is redrawn because locked recipes depend on hireChefButton.interactable.
    /// </summary>
    public void OnWorkerHired(RestaurantWorkerType restaurantWorkerType)
    {
        RestaurantWorker w = null;
        foreach (var a in availableWorkers)
        {
            if (a.restaurantWorkerType == restaurantWorkerType)
            {
                w = a;
            }
        }
        if (w != null && w.gameObject)
        {
            w.gameObject.SetActive(true);
            if (restaurantWorkerType == RestaurantWorkerType.Chef)
            {
                fireChefButton.interactable = true;
                hireChefButton.interactable = false;
            }
            else
            {
                fireWaiterButton.interactable = true;
                hireWaiterButton.interactable = false;
            }
        }
        if (isServer)
        {
            // Only the host writes the hired state, keyed the same way Load reads it.
            BayatGames.SaveGameFree.SaveGame.Save("RestaurantWorker_" + (int)restaurantWorkerType, true);
        }
        RefreshRestaurantMenu();
    }
    /// <summary>
    /// Mirror of OnWorkerHired: it hides the worker, re-enables hiring, saves false on the host and
    /// redraws the recipe menu.
    /// </summary>
    public void OnWorkerFired(RestaurantWorkerType restaurantWorkerType)
    {
        RestaurantWorker w = null;
        foreach (var a in availableWorkers)
        {
            if (a.restaurantWorkerType == restaurantWorkerType)
            {
                w = a;
            }
        }
        if (w != null && w.gameObject)
        {
            w.gameObject.SetActive(false);
            if (restaurantWorkerType == RestaurantWorkerType.Chef)
            {
                fireChefButton.interactable = false;
                hireChefButton.interactable = true;
            }
            else
            {
                fireWaiterButton.interactable = false;
                hireWaiterButton.interactable = true;
            }
        }
        if (isServer)
        {
            BayatGames.SaveGameFree.SaveGame.Save("RestaurantWorker_" + (int)restaurantWorkerType, false);
        }
        RefreshRestaurantMenu();
    }

    public void OnCustomerSpawned(Customer_WantFood customer)
    {

    }

    /// <summary>
    /// Hands the seated customer to the chef only when an Interactable_Chef instance exists;
    /// otherwise nothing happens.
    /// </summary>
    public void OnCustomerSit(Customer_WantFood customer)
    {
        if (Interactable_Chef.instance)
        {
            Interactable_Chef.instance.OnStartCook(customer);
        }
    }

    /// <summary>
    /// These four button handlers change nothing locally. They only send the request through
    /// networkPlayer.
    /// </summary>
    public void HireChef()
    {
        GameManager.instance.networkPlayer.OnRestaurantWorkerHired((int)RestaurantWorkerType.Chef);
    }
    public void HireWaiter()
    {
        GameManager.instance.networkPlayer.OnRestaurantWorkerHired((int)RestaurantWorkerType.Waiter);
    }
    public void FireChef()
    {
        GameManager.instance.networkPlayer.OnRestaurantWorkerFired((int)RestaurantWorkerType.Chef);
    }
    public void FireWaiter()
    {
        GameManager.instance.networkPlayer.OnRestaurantWorkerFired((int)RestaurantWorkerType.Waiter);
    }

    /// <summary>
    /// Collects the children first and then destroys them. Destroy is deferred to the end of the
    /// frame, so the children are still counted under target until then.
    /// </summary>
    void Clear(Transform target)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < target.childCount; i++)
        {
            list.Add(target.GetChild(i).gameObject);
        }
        foreach (GameObject child in list)
        {
            Destroy(child);
        }
    }

    /// <summary>
    /// Rebuilds every recipe row. Active recipes that can no longer be cooked are switched off in
    /// memory first, so their row is drawn red.
    /// </summary>
    public void RefreshRestaurantMenu()
    {
        Clear(recipesContent);
        foreach (var r in recipes)
        {
            if (r.active && !CanCook(r))
            {
                r.active = false;
            }
            GameObject a = Instantiate(recipesUIObject, recipesContent);
            a.GetComponent<UIContent>().nameText.text = r.name;
            a.GetComponent<UIContent>().image.sprite = r.icon;
            // While the chef is not hired, locked recipes show the localized "Chef Required", are
            // grayed, and get no click listener.
            if (r.locked && hireChefButton.interactable == true)
            {
                a.GetComponent<UIContent>().descriptionText.text = LocalizationManager.instance.GetLocalizedTextWithKey("Chef Required");
                a.GetComponent<UIContent>().image.color = Color.gray;
            }
            else
            {
                a.GetComponent<UIContent>().descriptionText.text = "$" + r.cost;
                if (r.active)
                {
                    a.GetComponent<UIContent>().image.color = Color.green;
                }
                else
                {
                    a.GetComponent<UIContent>().image.color = Color.red;
                }
                // In C# 5 and later each foreach iteration has its own r, so every row toggles its
                // own recipe.
                a.GetComponent<UIContent>().onClickEvent.AddListener(() => { OnRecipeActiveStateChanged(r); });
            }
            // The "Ingredients" child is optional; without it the row shows no ingredient icons.
            Transform t = a.transform.Find("Ingredients");
            if (t)
            {
                foreach (var i in r.ingredients)
                {
                    GameObject b = Instantiate(ingredientsOnRecipeUIObject, t);
                    b.GetComponent<UIContent>().nameText.text = i.amount.ToString();
                    b.GetComponent<UIContent>().image.sprite = GetSprite(i.name);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds one row per ingredient. The first click buys one, the second click sells one, and
    /// the third click buys up to the cap, each by name through networkPlayer.
    /// </summary>
    public void RefreshIngredientMenu()
    {
        Clear(ingredientsContent);
        foreach (var i in ingredients)
        {
            GameObject a = Instantiate(ingredientsUIObject, ingredientsContent);
            a.GetComponent<UIContent>().nameText.text = i.name;
            a.GetComponent<UIContent>().descriptionText.text = i.amount.ToString();
            a.GetComponent<UIContent>().image.sprite = i.icon;
            a.GetComponent<UIContent>().onClickEvent.AddListener(() => { GameManager.instance.networkPlayer.RestaurantBuyIngredient(i.name, false); });
            a.GetComponent<UIContent>().onSecondClickEvent.AddListener(() => { GameManager.instance.networkPlayer.RestaurantSellIngredient(i.name, false); });
            a.GetComponent<UIContent>().onThirdClickEvent.AddListener(() => { GameManager.instance.networkPlayer.RestaurantBuyIngredient(i.name, true); });
        }
    }

    /// <summary>
    /// Turning a recipe on is refused with a notification when ingredients are short; turning one
    /// off is always allowed. The new state is saved and the menu redrawn.
    /// </summary>
    void OnRecipeActiveStateChanged(Recipe recipe)
    {
        if (!recipe.active && !CanCook(recipe))
        {
            NotificationController.instance.SendNotification("Restaurant", LocalizationManager.instance.GetLocalizedTextWithKey("Restaurant_NotEnoughIngredients"));
            return;
        }
        recipe.active = !recipe.active;
        BayatGames.SaveGameFree.SaveGame.Save("Recipe_" + recipe.name, recipe.active);
        RefreshRestaurantMenu();
        bool isAnyRecipeActive = IsAnyRecipeActive();
        Texture2D texture = (bool)openedClosedMaterial.mainTexture != isAnyRecipeActive ? openedTexture : closedTexture;
        if (texture)
        {
            GameManager.instance.networkPlayer.SetRestaurantOpenClosedSign(isAnyRecipeActive);
        }
    }

    /// <summary>
    /// Toggles auto-order, recolors its image green or red, and saves the flag under the key Load
    /// reads.
    /// </summary>
    public void OnAutoOrderClicked()
    {
        autoOrder = !autoOrder;
        autoOrderImage.color = autoOrder ? Color.green : Color.red;
        BayatGames.SaveGameFree.SaveGame.Save("Restaurant_AutoOrder", autoOrder);
    }

    /// <summary>
    /// Subtracts a from every entry named n, pushes the new amount through networkPlayer and saves
    /// it. No lower bound is applied here.
    /// </summary>
    public void RemoveIngredient(string n, int a)
    {
        foreach (var i in ingredients)
        {
            if (i.name == n)
            {
                i.amount -= a;
                GameManager.instance.networkPlayer.RestaurantIngredientAmountSet(i.name, i.amount);
                BayatGames.SaveGameFree.SaveGame.Save("Ingredient_" + i.name, i.amount);
            }
        }
    }

    /// <summary>
    /// Stock is capped at 20, and an entry already at 20 is skipped with no notification. With max,
    /// the purchase fills up to the cap: amount 14 at price 5 buys 6 units for 30 and needs cash of
    /// at least 30. Otherwise it buys one unit at price. Any matching entry under the cap redraws
    /// the menu, even when the purchase fails.
    /// </summary>
    public void BuyIngredient(string n, bool max = false)
    {
        foreach (var i in ingredients)
        {
            if (i.name == n && i.amount < 20)
            {
                if (max)
                {
                    int maxCount = 20 - i.amount;
                    if (GameManager.instance.cashAmount >= i.price * maxCount)
                    {
                        GameManager.instance.networkPlayer.OnAddCash(-i.price * maxCount);
                        i.amount += maxCount;
                        GameManager.instance.networkPlayer.RestaurantIngredientAmountSet(i.name, i.amount);
                        BayatGames.SaveGameFree.SaveGame.Save("Ingredient_" + i.name, i.amount);
                    }
                    else
                    {
                        NotificationController.instance.SendNotification("Restaurant", string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), (i.price * maxCount) + "$"));
                    }
                }
                else
                {
                    if (GameManager.instance.cashAmount >= i.price)
                    {
                        GameManager.instance.networkPlayer.OnAddCash(-i.price);
                        i.amount++;
                        GameManager.instance.networkPlayer.RestaurantIngredientAmountSet(i.name, i.amount);
                        BayatGames.SaveGameFree.SaveGame.Save("Ingredient_" + i.name, i.amount);
                    }
                    else
                    {
                        NotificationController.instance.SendNotification("Restaurant", string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), i.price + "$"));
                    }
                }
                RefreshIngredientMenu();
            }
        }
    }

    /// <summary>
    /// Selling pays the same price as buying. With max, the whole stock is sold: 7 units at price 5
    /// adds 35 and leaves 0. Otherwise one unit is sold. Entries already at 0 are skipped.
    /// </summary>
    public void SellIngredient(string n, bool max = false)
    {
        foreach (var i in ingredients)
        {
            if (i.name == n && i.amount > 0)
            {
                if (max)
                {
                    GameManager.instance.networkPlayer.OnAddCash(i.price * i.amount);
                    i.amount = 0;
                    GameManager.instance.networkPlayer.RestaurantIngredientAmountSet(i.name, i.amount);
                    BayatGames.SaveGameFree.SaveGame.Save("Ingredient_" + i.name, i.amount);
                }
                else
                {
                    GameManager.instance.networkPlayer.OnAddCash(i.price);
                    i.amount--;
                    GameManager.instance.networkPlayer.RestaurantIngredientAmountSet(i.name, i.amount);
                    BayatGames.SaveGameFree.SaveGame.Save("Ingredient_" + i.name, i.amount);
                }
                RefreshIngredientMenu();
            }
        }
    }
}
