// The restaurant and the coffee corner (region x = 700): recipes, ingredients and their menu board,
// the open/closed sign, the chef and the waiter, the guests' chairs, the microwave with a freezer of
// frozen food, the coffee machine with a chair for coffee guests.
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public static partial class Scenes
{
    public static GameObject recipeRowPrefab, ingredientRowPrefab, recipeIngredientPrefab, frozenBurgerPrefab, cupPrefab;
    static GameObject[] dishPrefabs;

    static partial void MakeRestaurantPrefabs()
    {
        dishPrefabs = new[] { Dish("Burger", "Burger", true), Dish("Pizza", "Pizza", true) };
        frozenBurgerPrefab = Dish("FrozenBurger", "Burger", false);
        UIContent recipe = MenuRow("RecipeRow");
        recipe.resetAfter = true;
        MenuButton(recipe, "Switch", recipe.OnClick);
        New("Ingredients", recipe.transform);
        UIContent ingredient = MenuRow("IngredientRow");
        MenuButton(ingredient, "Buy", ingredient.OnClick);
        MenuButton(ingredient, "Sell", ingredient.OnSecondClick);
        MenuButton(ingredient, "BuyMax", ingredient.OnThirdClick);
        recipeRowPrefab = recipe.gameObject;
        ingredientRowPrefab = ingredient.gameObject;
        recipeIngredientPrefab = MenuRow("RecipeIngredient").gameObject;
        // The cup the coffee machine puts in hand (equipment slot 7, shared with the air pump), drunk with a click.
        New<Coffee>("Cup", playerPrefab.GetComponent<Equipment>().equipments[7].transform);
        cupPrefab = Host.MakePrefab(New("ThrowedCup"));
        cupPrefab.AddComponent<BoxCollider>();
        cupPrefab.AddComponent<Rigidbody>();
    }

    // A dish the chef serves or the microwave heats: carried, eaten, served on a guest's chair.
    static GameObject Dish(string name, string item, bool cooked)
    {
        Carriable food = NetCarriable(NetPrefab(name), item, 5, true);
        food.hungry = 10;
        food.thirsty = 0;
        food.gameObject.AddComponent<MicrowaveFood>().cooked = cooked;
        return food.gameObject;
    }

    // A row of a list (the restaurant's board, the taxi stands, the tuning shop): name, description and icon.
    static UIContent MenuRow(string name)
    {
        UIContent row = Host.MakePrefab(New(name)).AddComponent<UIContent>();
        row.nameText = New<TextMeshProUGUI>("Name", row.transform);
        row.descriptionText = New<TextMeshProUGUI>("Description", row.transform);
        row.image = New<Image>("Icon", row.transform);
        return row;
    }

    static void MenuButton(UIContent row, string name, UnityAction click) => New<Button>(name, row.transform).onClick.AddListener(click);

    static partial void BuildRestaurant()
    {
        game.throwedCupObject = cupPrefab;
        RestaurantManager restaurant = Object.FindObjectOfType<RestaurantManager>();
        Ingredient bread = new Ingredient { name = "Bread", price = 1 }, meat = new Ingredient { name = "Meat", price = 3 }, cheese = new Ingredient { name = "Cheese", price = 2 };
        restaurant.ingredients = new[] { bread, meat, cheese };
        restaurant.recipes = new[]
        {
            new Recipe { name = "Burger", cost = 15, gameObject = dishPrefabs[0], ingredients = new[] { OneOf(bread), OneOf(meat) } },
            new Recipe { name = "Pizza", cost = 20, gameObject = dishPrefabs[1], ingredients = new[] { OneOf(bread), OneOf(cheese) } },
        };
        restaurant.openedTexture = new Texture2D(4, 4);
        restaurant.closedTexture = new Texture2D(4, 4);

        // The menu board: recipes to switch on, ingredients to buy and sell, auto-order, staff.
        OpenCloseSignForRestaurant sign = Local<OpenCloseSignForRestaurant>("OpenClosedSign");
        At(sign.transform, 704, 1, 10).gameObject.AddComponent<MeshRenderer>().material = restaurant.openedClosedMaterial;
        Interactable_Panel panel = Local<Interactable_Panel>("RestaurantPanel");
        At(panel.transform, 700, 1, 10).gameObject.AddComponent<GraphicRaycaster>().enabled = false;
        restaurant.recipesContent = New("Recipes", panel.transform).transform;
        restaurant.ingredientsContent = New("Ingredients", panel.transform).transform;
        restaurant.recipesUIObject = recipeRowPrefab;
        restaurant.ingredientsUIObject = ingredientRowPrefab;
        restaurant.ingredientsOnRecipeUIObject = recipeIngredientPrefab;
        restaurant.autoOrderImage.color = Color.red;
        restaurant.autoOrderImage.gameObject.AddComponent<Button>().onClick.AddListener(restaurant.OnAutoOrderClicked);
        restaurant.hireChefButton.onClick.AddListener(restaurant.HireChef);
        restaurant.hireWaiterButton.onClick.AddListener(restaurant.HireWaiter);
        restaurant.fireChefButton.onClick.AddListener(restaurant.FireChef);
        restaurant.fireWaiterButton.onClick.AddListener(restaurant.FireWaiter);
        foreach (Component c in new Component[] { restaurant.autoOrderImage, restaurant.hireChefButton, restaurant.hireWaiterButton, restaurant.fireChefButton, restaurant.fireWaiterButton })
            c.transform.SetParent(panel.transform, false);

        // The chef in the kitchen (the dish appears on the counter) and the waiter who carries it.
        GameObject chef = restaurant.availableWorkers[0].gameObject;
        chef.AddComponent<NetworkIdentity>();
        At(chef.transform, 700, 0, 6);
        chef.AddComponent<Interactable_Chef>().foodSpawnPositionTransform = At(New("Counter", chef.transform).transform, 700, 1, 5);
        GameObject waiter = restaurant.availableWorkers[1].gameObject;
        waiter.AddComponent<NetworkIdentity>();
        waiter.AddComponent<NavMeshAgent>();
        waiter.AddComponent<Animator>();
        At(waiter.transform, 703, 0, 6);
        waiter.AddComponent<Interactable_Waiter>();

        RestaurantSeat<Buy_RestaurantChair>("RestaurantChair0", 698).cost = 20;
        RestaurantSeat<Buy_RestaurantChair>("RestaurantChair1", 702).cost = 20;
        // The microwave: its body takes the look, its trigger (the BoxCollider it opens and closes) takes the food.
        GameObject microwave = New("Microwave");
        microwave.layer = Interactable;
        microwave.AddComponent<NetworkIdentity>();
        microwave.AddComponent<MeshCollider>();
        microwave.AddComponent<BoxCollider>().isTrigger = true;
        microwave.AddComponent<Outline>();
        microwave.AddComponent<Animator>();
        At(microwave.transform, 706, 1, 6);
        microwave.AddComponent<Buy_Microwave>().cost = 50;
        ItemSpawnerForPlayer freezer = Net<ItemSpawnerForPlayer>("Freezer");
        At(freezer.transform, 709, 1, 6);
        freezer.buyCost = 4;
        freezer.spawnObject = frozenBurgerPrefab;
        At(freezer.spawnPosTransform, 709, 1, 5);

        At(Net<Buy_CoffeeMachine>("CoffeeMachine").transform, 712, 1, 6).GetComponent<Buy_CoffeeMachine>().cost = 30;
        RestaurantSeat<Buy_Chair>("CoffeeChair", 712).cost = 10;
    }

    // A chair whose small seat box leaves a look at the guest on it free to reach the guest.
    static T RestaurantSeat<T>(string name, float x) where T : Buy_Object
    {
        T chair = Net<T>(name);
        At(chair.transform, x, 0, 0);
        chair.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.3f, 0.6f);
        return chair;
    }

    static Ingredient OneOf(Ingredient i) => new Ingredient { name = i.name, amount = 1 };
}
