/*
 * Drives the restaurant through the board at the Interactable_Panel, the sign, chairs, the
 * freezer, microwave and coffee machine, and asserts the station cash, the stock, the saved state
 * and how guests behave. Every fact starts with Start, which writes the station cash and the
 * unlock flag before hosting, so the game loads them. The helpers then click board rows by their
 * label and step once, so each command's result is in place before the next assertion. NextGuest
 * waits on the shared Customer_WantFood list, so guests are counted in the order they sit down.
 */
using System.Linq;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RestaurantTests : GameTest
{
    static RestaurantManager Restaurant => RestaurantManager.instance;

    // Hosts a game with the given station cash and waits for the restaurant to load its state.
    static NetworkPlayer Start(float cash, bool unlocked = false)
    {
        // This is a static flag, so it must be set before HostGame; otherwise the game would start
        // with the value left over from an earlier fact.
        RestaurantManager.isUnlocked = unlocked;
        // The save is written before hosting so the game starts with it as Game.cashAmount. For
        // example, Start(100) gives the 100 that the board arithmetic later subtracts from.
        SaveGame.Save("Cash", cash);
        NetworkPlayer player = HostGame();
        Host.Run(1.5f);
        // Walkers come from the market's spawner; here they step out by the restaurant's door.
        Scenes.At(WalkerCustomerSpawner.instance.transform, 700, 0, -8);
        return player;
    }

    // The live row of a board list whose name reads the given text.
    static UIContent Row(Transform content, string name) =>
        content.GetComponentsInChildren<UIContent>().Last(r => r.nameText.text == name);

    // Clicks a board button and waits for the command and its RPC.
    static void Board(Component button, string path = null)
    {
        Click(button, path);
        Host.Step();
    }

    static void Ingredients(string button, params string[] names)
    {
        // Each name picks its ingredient row, and the button argument names the child button
        // clicked in it, such as "Buy", "BuyMax" or "Sell".
        foreach (string name in names) Board(Row(Restaurant.ingredientsContent, name), button);
    }

    static void Recipe(string name) => Board(Row(Restaurant.recipesContent, name), "Switch");

    static Ingredient Ingredient(string name) => Restaurant.ingredients.First(i => i.name == name);

    /// <summary>
    /// Reads the open state off the sign's material: open means it shows the opened texture.
    /// </summary>
    static bool Open => Restaurant.openedClosedMaterial.mainTexture == Restaurant.openedTexture;

    // The board at the restaurant: the player opens it, buys one of each named ingredient and switches the recipe on.
    static void OpenWith(string recipe, params string[] ingredients)
    {
        Interact(Find<Interactable_Panel>());
        Ingredients("Buy", ingredients);
        Recipe(recipe);
    }

    static void BuyChairs()
    {
        // Interacting with a chair buys it, and guests need bought chairs before they sit.
        foreach (Buy_RestaurantChair chair in UnityEngine.Object.FindObjectsOfType<Buy_RestaurantChair>()) Interact(chair);
    }

    static Customer_WantFood NextGuest(float seconds)
    {
        // The count is taken before waiting, so a guest already seated doesn't satisfy the wait.
        int seated = Customer_WantFood.customer_WantFoods.Count;
        // Fails if no new guest sits within the given seconds. Otherwise the newest entry in the
        // list is the guest that just sat down.
        Assert.True(Host.RunUntil(() => Customer_WantFood.customer_WantFoods.Count > seated, seconds));
        return Customer_WantFood.customer_WantFoods.Last();
    }

    [Fact]
    public void IngredientsBoughtAndSoldOnTheBoardLetARecipeOpenTheRestaurant()
    {
        Start(100);
        Interactable_Panel panel = Find<Interactable_Panel>();
        Interact(panel);
        Assert.True(panel.GetComponent<GraphicRaycaster>().enabled);

        Ingredients("Buy", "Bread");
        Ingredients("BuyMax", "Meat");
        Ingredients("Sell", "Meat");
        Assert.Equal(1, Ingredient("Bread").amount);
        Assert.Equal(19, Ingredient("Meat").amount);
        // The cost is one Bread at 1 plus twenty Meat at 3 each, with one Meat sold back for 3:
        // 100 - 1 - 60 + 3 = 42.
        Assert.Equal(100f - 1 - 20 * 3 + 3, Game.cashAmount);
        Assert.Equal("19", Row(Restaurant.ingredientsContent, "Meat").descriptionText.text);

        UIContent burger = Row(Restaurant.recipesContent, "Burger");
        Assert.Equal("$15", burger.descriptionText.text);
        // Red marks an inactive recipe and green an active one, and switching Burger on turns the
        // row green.
        Assert.Equal(Color.red, burger.image.color);
        Recipe("Burger");
        Assert.True(Restaurant.recipes[0].active);
        Assert.Equal(Color.green, Row(Restaurant.recipesContent, "Burger").image.color);
        Assert.True(Open);

        // The sign outside closes every recipe and opens the first again.
        OpenCloseSignForRestaurant sign = Find<OpenCloseSignForRestaurant>();
        Interact(sign);
        Assert.False(Restaurant.IsAnyRecipeActive() || Open);
        Interact(sign);
        Assert.True(Restaurant.recipes[0].active && Open);

        // The auto-order image is itself the clickable button, and its colour shows the setting.
        Board(Restaurant.autoOrderImage);
        Assert.True(Restaurant.autoOrder);
        Assert.Equal(Color.green, Restaurant.autoOrderImage.color);
        // Each ingredient, recipe and the auto-order flag is saved under its own key as soon as it
        // changes.
        Assert.Equal(1, SaveGame.Load<int>("Ingredient_Bread"));
        Assert.True(SaveGame.Load<bool>("Recipe_Burger"));
        Assert.True(SaveGame.Load<bool>("Restaurant_AutoOrder"));
        AssertNoExceptions();
    }

    [Fact]
    public void TheBoardRefusesWhatTheStationCannotPayCookOrStore()
    {
        Start(50);
        WaitForNotices();
        Interact(Find<Interactable_Panel>());
        // There is no Bread in stock yet, so selling changes nothing.
        Ingredients("Sell", "Bread");
        // Twenty Bread at 1 each brings the cash from 50 to 30, and the next single Buy is refused
        // because the stock is already at 20.
        Ingredients("BuyMax", "Bread");
        Ingredients("Buy", "Bread");
        Assert.Equal(20, Ingredient("Bread").amount);
        Assert.Equal(30, Game.cashAmount);

        // Twenty Meat at 3 costs 60, which is more than the 30 left, so nothing is bought and one
        // notice names the 60$.
        Ingredients("BuyMax", "Meat");
        Assert.Equal(0, Ingredient("Meat").amount);
        Assert.Equal(30, Game.cashAmount);
        Assert.Equal(1, Noticed("You need 60$ to do this."));

        // Pizza needs Cheese. Without any, the switch is refused, and buying a single Cheese is
        // enough to activate it.
        Recipe("Pizza");
        Assert.False(Restaurant.recipes[1].active || Open);
        Assert.Equal(1, Noticed("Not enough ingredients. Order more from the computer."));
        Ingredients("Buy", "Cheese");
        Recipe("Pizza");
        Assert.True(Restaurant.recipes[1].active && Open);
        AssertNoExceptions();
    }

    [Fact]
    public void TheRestaurantComesBackAfterARestart()
    {
        Start(100);
        // After this the stock is one Bread, one Meat and twenty Cheese, and Burger is on. The
        // auto-order setting and the chef are saved with them.
        OpenWith("Burger", "Bread", "Meat");
        Ingredients("BuyMax", "Cheese");
        Board(Restaurant.autoOrderImage);
        Board(Restaurant.hireChefButton);

        SteamNetworkManager.Instance.Disconnect();
        Host.Run(1);
        HostGame();
        Host.Run(1.5f);
        // The amounts are in board order Bread, Meat, Cheese, all reloaded from the save after the
        // disconnect and the new host.
        Assert.Equal(new[] { 1, 1, 20 }, Restaurant.ingredients.Select(i => i.amount));
        Assert.Equal("20", Row(Restaurant.ingredientsContent, "Cheese").descriptionText.text);
        Assert.True(Restaurant.recipes[0].active);
        Assert.False(Restaurant.recipes[1].active);
        Assert.Equal(Color.green, Row(Restaurant.recipesContent, "Burger").image.color);
        Assert.True(Open);
        Assert.True(Restaurant.autoOrder);
        Assert.True(Restaurant.IsChefActive());
        Assert.False(Restaurant.hireChefButton.interactable);
        // Only the chef was hired, so the waiter, availableWorkers[1], stays inactive after the
        // reload.
        Assert.False(Restaurant.availableWorkers[1].gameObject.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void AGuestByDayIsCookedForByTheChefAndServedByTheWaiter()
    {
        Start(100, unlocked: true);
        BuyChairs();
        OpenWith("Burger", "Bread", "Meat");
        Board(Restaurant.hireChefButton);
        Board(Restaurant.hireWaiterButton);
        float cash = Game.cashAmount;

        Customer_WantFood guest = NextGuest(30);
        Assert.Same(guest, guest.curChair.customer);
        Assert.Equal("Burger", guest.wantedFood.name);
        MicrowaveFood dish = guest.microwaveFood;
        Assert.Equal("Burger", dish.GetComponent<Carriable>().itemName);
        // With a chef hired, the dish appears at the chef's food spawn point.
        Assert.Equal(Restaurant.availableWorkers[0].gameObject.GetComponent<Interactable_Chef>().foodSpawnPositionTransform.position, dish.transform.position);
        // One Burger uses the single Bread and the single Meat bought by OpenWith, so both reach
        // 0.
        Assert.Equal(0, Ingredient("Bread").amount + Ingredient("Meat").amount);

        Assert.True(Host.RunUntil(() => Game.cashAmount > cash, 10));
        // The waiter's delivery pays the Burger's $15 price into the station cash, and the dish is
        // destroyed.
        Assert.Equal(cash + 15, Game.cashAmount);
        Assert.False(dish);
        Buy_RestaurantChair chair = guest.curChair;
        Assert.True(Host.RunUntil(() => !guest, 15));
        // Once the guest leaves, the chair's customer slot is cleared again.
        Assert.Null(chair.customer);
        AssertNoExceptions();
    }

    [Fact]
    public void WithoutAChefThePlayerHeatsFrozenFoodInTheMicrowaveAndServesItOnTheChair()
    {
        Start(100, unlocked: true);
        BuyChairs();
        Buy_Microwave microwave = Find<Buy_Microwave>();
        Interact(microwave);
        OpenWith("Burger", "Bread", "Meat");
        float cash = Game.cashAmount;

        Customer_WantFood guest = NextGuest(30);
        // With no chef hired, no dish is cooked for the guest, so the player must serve one.
        Assert.Null(guest.microwaveFood);
        LookAt(guest);
        Host.Step();
        Assert.Equal("Serve a burger", UIManager.instance.interactInfoText.text);

        Interact(Find<ItemSpawnerForPlayer>("Freezer"));
        // Frozen food from the freezer costs 4 of station cash.
        Assert.Equal(cash - 4, Game.cashAmount);
        MicrowaveFood food = Find<MicrowaveFood>("FrozenBurger(Clone)");
        Assert.False(food.cooked);
        Interact(microwave);
        // Interacting opens the microwave (state true) and enables its trigger collider so food
        // can be dropped in.
        Assert.True(microwave.state && microwave.GetComponent<BoxCollider>().enabled);
        // The trigger message stands in for the food entering the collider. This closes the
        // microwave and starts cooking.
        microwave.SendMessage("OnTriggerEnter", food.GetComponent<Collider>());
        Assert.False(microwave.state);
        // Cooking takes about 10 seconds: the food is still raw after 9 and cooked by 10.1. Then
        // the microwave opens again.
        Host.Run(9);
        Assert.False(food.cooked);
        Host.Run(1.1f);
        Assert.True(food.cooked);
        Assert.Equal(20, food.GetComponent<Carriable>().hungry);
        Assert.True(microwave.state);

        // Putting cooked food into the guest's chair trigger serves it: 15 is paid, so the cash is
        // 4 below the start plus 15, and the food is destroyed.
        guest.curChair.SendMessage("OnTriggerEnter", food.GetComponent<Collider>());
        Host.Step(2);
        Assert.Equal(cash - 4 + 15, Game.cashAmount);
        Assert.False(food);
        Assert.True(guest.eated);
        AssertNoExceptions();
    }

    [Fact]
    public void GuestsComeOnlyByDayToAnOpenRestaurantAndLeaveWhenItCloses()
    {
        Start(100, unlocked: true);
        // With the clock at 0.8 no notice about missing recipes appears, even while running until
        // time 22. After setting 0.3 it appears within two steps.
        Clock(0.8f);
        Host.RunUntil(() => Time.time > 22, 30);
        Assert.Equal(0, Noticed("You need to active recipes from computer"));
        Clock(0.3f);
        Host.Step(2);
        Assert.Equal(1, Noticed("You need to active recipes from computer"));

        OpenWith("Burger", "Bread", "Meat");
        // A recipe is active but no chairs are bought, so the restaurant gives the chairs notice
        // and no guest sits.
        Assert.True(Host.RunUntil(() => Noticed("Restaurant Need Chairs") > 0, 21));
        Assert.Empty(Customer_WantFood.customer_WantFoods);

        BuyChairs();
        float cash = Game.cashAmount;
        Customer_WantFood guest = NextGuest(25);
        // Closing by the sign marks the seated guest as eaten and no longer interactable. The
        // guest leaves without paying, so the cash is unchanged.
        Interact(Find<OpenCloseSignForRestaurant>());
        Assert.False(Open);
        Assert.True(guest.eated);
        Assert.False(guest.canInteractable);
        Assert.True(Host.RunUntil(() => !guest, 15));
        Assert.Equal(cash, Game.cashAmount);
        AssertNoExceptions();
    }

    [Fact]
    public void TheChefShortOfIngredientsWaitsAndAutoOrderBuysThem()
    {
        // Reputation is saved before hosting so the game loads it at start.
        SaveGame.Save("Reputation", 100);
        Start(100, unlocked: true);
        BuyChairs();
        Board(Restaurant.hireChefButton);
        OpenWith("Burger", "Bread", "Meat");
        // Selling the only Meat leaves none, so the chef can't cook for the first guest and a
        // notice appears.
        Ingredients("Sell", "Meat");

        Customer_WantFood first = NextGuest(30);
        Assert.Null(first.microwaveFood);
        Assert.Equal(1, Noticed("Not enough ingredients. Order more from the computer."));
        Board(Restaurant.autoOrderImage);
        float cash = Game.cashAmount;

        Customer_WantFood second = NextGuest(12);
        Assert.NotNull(second.microwaveFood);
        // Auto order refills the stock to 20: 19 Bread at 1 and 20 Meat at 3, so the cash falls by
        // 79.
        Assert.Equal(cash - 19 * 1 - 20 * 3, Game.cashAmount);
        Assert.True(Host.RunUntil(() => first.microwaveFood, 5));
        // Two Burgers were then cooked from 20 Bread and 20 Meat, leaving 18 each. Cheese was
        // never ordered.
        Assert.Equal(new[] { 18, 18, 0 }, Restaurant.ingredients.Select(i => i.amount));
        AssertNoExceptions();
    }

    [Fact]
    public void TheBoardHiresAndFiresTheChefAndTheWaiter()
    {
        Start(100);
        GameObject chef = Restaurant.availableWorkers[0].gameObject, waiter = Restaurant.availableWorkers[1].gameObject;
        Assert.False(chef.activeSelf || waiter.activeSelf);
        Assert.True(Restaurant.hireChefButton.interactable && !Restaurant.fireChefButton.interactable);

        Board(Restaurant.hireChefButton);
        Board(Restaurant.hireWaiterButton);
        Assert.True(chef.activeSelf && waiter.activeSelf);
        Assert.True(!Restaurant.hireChefButton.interactable && Restaurant.fireChefButton.interactable);
        Assert.True(!Restaurant.hireWaiterButton.interactable && Restaurant.fireWaiterButton.interactable);
        // The hired state is saved under the worker type's integer value.
        Assert.True(SaveGame.Load<bool>("RestaurantWorker_" + (int)RestaurantWorkerType.Waiter));

        Board(Restaurant.fireWaiterButton);
        Assert.False(waiter.activeSelf);
        Assert.True(chef.activeSelf);
        Assert.True(Restaurant.hireWaiterButton.interactable && !Restaurant.fireWaiterButton.interactable);
        Assert.False(SaveGame.Load<bool>("RestaurantWorker_" + (int)RestaurantWorkerType.Waiter));
        Board(Restaurant.fireChefButton);
        Assert.False(chef.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void ACupFromTheMachineServedToASeatedGuestTipsAndDrinkingOneRefreshes()
    {
        Start(100);
        Buy_CoffeeMachine machine = Find<Buy_CoffeeMachine>();
        Buy_Chair chair = Find<Buy_Chair>("CoffeeChair");
        Interact(machine);
        Interact(chair);
        Customer_WantCoffee guest = CoffeeGuest(chair);
        Assert.True(chair.havePlayer);
        Assert.Equal("WantCoffee", guest.interactInfo);

        Equipment hands = Game.networkPlayer.GetComponent<Equipment>();
        Interact(machine);
        // Using the bought machine puts a coffee in equipment slot 7.
        Assert.Equal(7, hands.activeItemIndex);
        Assert.True(hands.GetComponentInChildren<Coffee>());
        float purse = Game.myCash, cash = Game.cashAmount;
        Interact(guest);
        Assert.Equal(-1, hands.activeItemIndex);
        // Serving the cup empties the hands, pays a tip of 1 to 3 into the player's purse and 5
        // into the station cash, and the guest can no longer be served.
        Assert.InRange(Game.myCash - purse, 1f, 3f);
        Assert.Equal(cash + 5, Game.cashAmount);
        Assert.False(guest.canInteractable);

        // The Throw message makes the guest throw a cup object, and then the guest leaves and
        // frees the chair.
        guest.SendMessage("Throw");
        Assert.True(Find<Rigidbody>("ThrowedCup(Clone)"));
        Assert.True(Host.RunUntil(() => !guest, 3));
        Assert.False(chair.havePlayer);

        Game.hunger = Game.thirsty = 50;
        Interact(machine);
        // Using the coffee from the hands drinks it: thirst rises by about 25 and hunger by about
        // 5 from 50.
        Press(KeyCode.Mouse0);
        Assert.Equal(-1, hands.activeItemIndex);
        Assert.InRange(Game.thirsty, 74.5f, 75f);
        Assert.InRange(Game.hunger, 54.5f, 55f);
        AssertNoExceptions();
    }

    [Fact]
    public void AGuestServedNoCoffeeTipsNothingAndLeavesAngry()
    {
        Start(100);
        Buy_Chair chair = Find<Buy_Chair>("CoffeeChair");
        Interact(Find<Buy_CoffeeMachine>());
        Interact(chair);
        Customer_WantCoffee guest = CoffeeGuest(chair);
        Customer customer = guest.GetComponent<Customer>();
        float purse = Game.myCash, cash = Game.cashAmount;

        // Without a coffee in hand, the interaction serves nothing, so the guest stays servable.
        Interact(guest);
        Assert.True(guest && guest.canInteractable);
        // The guest waits, then leaves angry within 45 seconds, and neither the purse nor the
        // station cash changes.
        Assert.True(Host.RunUntil(() => !guest, 45));
        Assert.True(customer.angry);
        Assert.False(chair.havePlayer);
        Assert.Equal(purse, Game.myCash);
        Assert.Equal(cash, Game.cashAmount);
        AssertNoExceptions();
    }
}
