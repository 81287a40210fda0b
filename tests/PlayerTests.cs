// The player's jobs (P1-P11) in a hosted game, driven as the player drives them: looks, keys, buttons.
using System.Linq;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void HoverShowsThePromptAndInteractBuysTheObject()
    {
        NetworkPlayer player = HostGame();
        Buy_WaterDispenser dispenser = Find<Buy_WaterDispenser>();
        CanvasGroup hover = UIManager.instance.interactInfoText.GetComponentInParent<CanvasGroup>();

        // The prompt reads the looked-at object only on the next frame, hence the Step before the
        // UI checks.
        LookAt(dispenser);
        Host.Step();
        Assert.Equal("E", UIManager.instance.interactInfoKey.text);
        Assert.Equal("Interact", UIManager.instance.interactInfoText.text);
        // Before the object is bought, the prompt shows its price and a green outline marks it.
        Assert.Equal("15.00$", UIManager.instance.interactInfoCostText.text);
        Assert.Equal(1, hover.alpha);
        Assert.Equal(Color.green, dispenser.GetComponent<Outline>().OutlineColor);

        Interact(dispenser);
        Assert.True(dispenser.isBuyed);
        // The 15.00$ price is taken from the player's own cash at once, and the cash text shows
        // the new amount.
        Assert.Equal(85f, Game.myCash);
        Assert.Equal("85.0", UIManager.instance.totalCashTextToMe.text);
        Host.Step();
        // Once bought, the same object offers "Use" and the cost line is empty.
        Assert.Equal("Use", UIManager.instance.interactInfoText.text);
        Assert.Equal("", UIManager.instance.interactInfoCostText.text);

        // Turning the camera away leaves nothing under the crosshair, so the prompt's alpha fades
        // to 0 within 0.2 seconds.
        player.myCamera.transform.rotation = Quaternion.Euler(-90, 0, 0);
        Host.Run(0.2f);
        Assert.Equal(0, hover.alpha);
        AssertNoExceptions();
    }

    [Fact]
    public void InteractionsNeedHalfASecondBetweenThemAndALocalObjectAnswersWithoutTheNetwork()
    {
        HostGame();
        Shower shower = Find<Shower>();
        LookAt(shower);
        Press(KeyCode.E);
        // The shower is checked straight after the key press with no Step, because this local
        // object changes state without a network round trip.
        Assert.True(shower.state);
        // A second press right away is ignored because less than half a second has passed, so the
        // shower stays on.
        Press(KeyCode.E);
        Assert.True(shower.state);
        Host.Run(0.5f);
        // After the 0.5 second wait the press is accepted again and turns the shower off.
        Press(KeyCode.E);
        Assert.False(shower.state);
        AssertNoExceptions();
    }

    [Fact]
    public void SavedKeysLoadAKeyIsReboundAndSensitivityIsSetInGame()
    {
        // The saved binding is written before hosting so it is loaded at start. Index 0 is the
        // Interact key.
        PlayerPrefs.SetString("Input_0", "F");
        NetworkPlayer player = HostGame();
        InputManager input = InputManager.instance;
        Assert.Equal(KeyCode.F, input.GetKey("Interact"));
        Assert.Equal("F", input.gameKeys[0].text.text);
        Shower shower = Find<Shower>();
        LookAt(shower);
        // Once Interact is bound to F, E no longer works.
        Press(KeyCode.E);
        Assert.False(shower.state);
        Press(KeyCode.F);
        Assert.True(shower.state);

        Click(UIManager.instance.escapeMenu.transform, "RebindMap");
        // Clicking a rebind button shows "..." while it waits for the next key.
        Assert.Equal("...", input.gameKeys[1].text.text);
        // The next key becomes the Map key, is shown on the button and is saved under Input_1. The
        // press that rebinds doesn't open the map, but the next one does.
        Press(KeyCode.N);
        Assert.Equal(KeyCode.N, input.GetKey("Map"));
        Assert.Equal("N", input.gameKeys[1].text.text);
        Assert.Equal("N", PlayerPrefs.GetString("Input_1"));
        Assert.False(UIManager.instance.mapUIObject.activeSelf);
        Press(KeyCode.N);
        Assert.True(UIManager.instance.mapUIObject.activeSelf);

        // Setting the slider value fires its change handler, which saves the value and sets the
        // mouse look's X sensitivity.
        UIManager.instance.escapeMenu.transform.Find("Sensitivity").GetComponent<Slider>().value = 5;
        Assert.Equal(5f, PlayerPrefs.GetFloat("Sensitivity"));
        Assert.Equal(5f, player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_MouseLook.XSensitivity);
        AssertNoExceptions();
    }

    [Fact]
    public void CarriedFoodIsCarriedDroppedAndEaten()
    {
        NetworkPlayer player = HostGame();
        RigidbodyPickUp hands = player.GetComponent<RigidbodyPickUp>();
        Carriable soda = Find<Carriable>("Soda");
        ClickOn(soda);
        Assert.Same(soda.gameObject, hands.objectHeld);
        Assert.True(soda.isCarrying);

        player.transform.position += new Vector3(0, 0, -4);
        Host.Step();
        Transform camera = player.myCamera.transform;
        // A held item follows the camera at 1.5 units along its forward direction after each
        // frame.
        Assert.Equal(camera.position + camera.forward * 1.5f, soda.transform.position);

        // The left mouse button drops the held item, and afterwards it stays where it was dropped
        // while the player moves away.
        Press(KeyCode.Mouse0);
        Assert.Null(hands.objectHeld);
        Vector3 dropped = soda.transform.position;
        player.transform.position += new Vector3(0, 0, -2);
        Host.Run(1.5f);
        Assert.Equal(dropped, soda.transform.position);
        Assert.False(soda.isCarrying);

        ClickOn(soda);
        Assert.Same(soda.gameObject, hands.objectHeld);
        Game.thirsty = 50;
        Interact(soda);
        // The soda adds 10 thirst, so 50 becomes about 60 less the small drain over the frames,
        // and eating destroys it and empties the hands.
        Assert.InRange(Game.thirsty, 59.9f, 60f);
        Assert.True(soda == null);
        Assert.False(hands.objectHeld);
        AssertNoExceptions();
    }

    [Fact]
    public void GoodsPutIntoABoxRideWithIt()
    {
        NetworkPlayer player = HostGame();
        RigidbodyPickUp hands = player.GetComponent<RigidbodyPickUp>();
        Carriable snack = Find<Carriable>("Snack"), box = Find<Carriable>("Box");
        ClickOn(snack);
        LookAt(box);
        Host.Step();
        // The trigger message stands in for the snack touching the box's "Inside" collider. The
        // snack leaves the hands and becomes a child of "Inside".
        snack.SendMessage("OnTriggerEnter", box.transform.Find("Inside").GetComponent<Collider>());
        Assert.Null(hands.objectHeld);
        Assert.Same(box.transform.Find("Inside"), snack.transform.parent);

        ClickOn(box);
        Assert.Same(box.gameObject, hands.objectHeld);
        Vector3 offset = snack.transform.position - box.transform.position;
        player.transform.position += new Vector3(-3, 0, 0);
        Host.Step();
        // Being a child of the box keeps the snack at the same offset while the box is carried.
        Assert.Equal(box.transform.position + offset, snack.transform.position);
        Assert.NotEqual(110f, box.transform.position.x);
        AssertNoExceptions();
    }

    [Fact]
    public void AMovingItemIsNotPickedUpAThrownOneFliesAndOnlyFoodIsEaten()
    {
        NetworkPlayer player = HostGame();
        RigidbodyPickUp hands = player.GetComponent<RigidbodyPickUp>();
        Carriable snack = Find<Carriable>("Snack"), box = Find<Carriable>("Box");
        ClickOn(snack);
        Press(KeyCode.Mouse0);
        // Right after a drop the snack is still moving, so clicking it again doesn't pick it up.
        // After a second it can be picked up.
        ClickOn(snack);
        Assert.Null(hands.objectHeld);
        Host.Run(1);
        ClickOn(snack);
        Assert.Same(snack.gameObject, hands.objectHeld);

        Press(KeyCode.Mouse1);
        Assert.Null(hands.objectHeld);
        // The right mouse button throws: the item is released with velocity 10 times the camera's
        // forward direction.
        Assert.Equal(player.myCamera.transform.forward * 10, snack.GetComponent<Rigidbody>().velocity);
        Vector3 thrown = snack.transform.position;
        player.transform.position += new Vector3(0, 0, -2);
        Host.Step();
        Assert.Equal(thrown, snack.transform.position);

        Game.hunger = 99.5f;
        // The box isn't food, so interacting with it leaves hunger at 99.5 and doesn't destroy it.
        Interact(box);
        Assert.True(box);
        Assert.Equal(99.5f, Game.hunger, 1);
        Interact(snack);
        // Eating the snack raises hunger to 100 and destroys it.
        Assert.Equal(100f, Game.hunger, 1);
        Assert.True(snack == null);
        AssertNoExceptions();
    }

    [Fact]
    public void ItemsToggleTheirEquipmentSlots()
    {
        NetworkPlayer player = HostGame();
        Equipment equipment = player.GetComponent<Equipment>();
        (Interactable_NonNetwork item, int slot)[] items =
        {
            (Find<Item_Broom>(), 0), (Find<Item_FireExtinguisher>(), 1),
            (Find<Item_Wheel>(), 4), (Find<Item_Spray>(), 5),
            (Find<Item_WindshieldWiper>(), 6), (Find<Item_AirPump>(), 7),
            (Find<Item_Hose>(), 8),
        };
        // Each item makes its own slot the only active one and switches off the one before it. The
        // networked visual for that slot is shown too.
        foreach (var (item, slot) in items)
        {
            Interact(item);
            Assert.Equal(slot, equipment.activeItemIndex);
            for (int i = 0; i < equipment.equipments.Length; i++)
                Assert.Equal(i == slot, equipment.equipments[i].activeSelf);
            Assert.True(equipment.networkedVisualEquipments[slot].activeSelf);
        }
        // Picking up the hose records the hose item's position as its base position.
        Assert.Equal(Find<Item_Hose>().transform.position, Hose.basePosition);

        // items[6] is the hose, which is already active, so interacting again unequips everything
        // (index -1).
        Interact(items[6].item);
        Assert.Equal(-1, equipment.activeItemIndex);
        Assert.DoesNotContain(equipment.equipments, e => e.activeSelf);
        Assert.DoesNotContain(equipment.networkedVisualEquipments, e => e.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void NeedsFallAndTheWaterDispenserAndHotDogTruckRaiseThem()
    {
        HostGame();
        Game.hunger = Game.thirsty = 50;
        Host.Run(1);
        // In one second hunger drains by 1/25 and thirst by 1/10, so 50 becomes 49.96 and 49.9.
        Assert.Equal(50 - 1 / 25f, Game.hunger, 3);
        Assert.Equal(50 - 1 / 10f, Game.thirsty, 3);

        Buy_WaterDispenser dispenser = Find<Buy_WaterDispenser>();
        Interact(dispenser);
        Assert.True(dispenser.isBuyed);
        // The first interaction only buys the dispenser, so thirst keeps draining. The second one
        // drinks and adds 20.
        Assert.InRange(Game.thirsty, 49.8f, 49.9f);
        Interact(dispenser);
        Assert.InRange(Game.thirsty, 69.7f, 69.9f);

        HotDogTruck truck = Find<HotDogTruck>();
        // The truck adds its hungry and thirsty values: hunger rises by 30, and thirst goes from
        // about 69.8 to about 74.8.
        truck.hungry = 30;
        truck.thirsty = 5;
        float hunger = Game.hunger;
        Interact(truck);
        Assert.InRange(Game.hunger, hunger + 29.9f, hunger + 30);
        Assert.InRange(Game.thirsty, 74.6f, 74.9f);
        AssertNoExceptions();
    }

    [Fact]
    public void NeedsNoticeOnceSendToHospitalAtZeroReloadAndTheTruckRefusesWithoutCash()
    {
        NetworkPlayer player = HostGame();
        WaitForNotices();
        // Hunger starts just above 30. It drains 0.04 a second, so it crosses 30 within the first
        // run, and the hungry notice appears only once over both runs.
        Game.hunger = 30.01f;
        Host.Run(0.5f);
        Host.Run(0.5f);
        Assert.Single(Notices(), "Condition: You are hungry. Get something to eat.");
        Game.hunger = 80;
        Game.thirsty = 30.01f;
        Host.Run(0.5f);
        Assert.Single(Notices(), "Condition: You are thirsty. Get something to drink.");

        player.transform.position = new Vector3(100, 0, 30);
        // Thirst drains 0.02 in 0.2 seconds, which reaches zero. This sends the player to the
        // hospital spawn and resets thirst to about 30, while hunger stays near 80.
        Game.thirsty = 0.01f;
        Host.Run(0.2f);
        Assert.Equal(Game.hospitalSpawnPositionTransform.position, player.transform.position);
        Assert.InRange(Game.thirsty, 29.9f, 30f);
        Assert.InRange(Game.hunger, 79.9f, 80f);

        // 0.2 cash is too little for the truck, so hunger and cash stay as they were.
        Game.myCash = 0.2f;
        Interact(Find<HotDogTruck>());
        Assert.InRange(Game.hunger, 79.9f, 80f);
        Assert.Equal(0.2f, Game.myCash);

        Game.hunger = 42;
        // Hunger and thirst are saved when the game disconnects and are reloaded by the next host.
        Game.OnClickDisconnect();
        Host.Step();
        HostGame();
        Assert.InRange(Game.hunger, 41.8f, 42f);
        Assert.InRange(Game.thirsty, 29.7f, 30f);
        AssertNoExceptions();
    }

    [Fact]
    public void EscapeMenuMapKeyCursorAndResetPosition()
    {
        NetworkPlayer player = HostGame();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Press(KeyCode.M);
        Assert.True(UIManager.instance.mapUIObject.activeSelf);
        Press(KeyCode.M);
        Assert.False(UIManager.instance.mapUIObject.activeSelf);

        ModalWindowManager menu = UIManager.instance.escapeMenu.GetComponent<ModalWindowManager>();
        Press(KeyCode.Escape);
        Assert.True(menu.isOn);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // While the escape menu is open, the map key doesn't open the map.
        Press(KeyCode.M);
        Assert.False(UIManager.instance.mapUIObject.activeSelf);
        Press(KeyCode.Escape);
        Assert.False(menu.isOn);
        Assert.False(Cursor.visible);

        Press(KeyCode.Escape);
        player.transform.position = new Vector3(100, 0, 30);
        // Reset Position moves the player to the hospital spawn point.
        Click(UIManager.instance.escapeMenu.transform, "ResetPosition");
        Assert.Equal(Game.hospitalSpawnPositionTransform.position, player.transform.position);
        // Closing the menu by its button locks the cursor again.
        Click(UIManager.instance.escapeMenu.transform, "Close");
        Assert.False(menu.isOn);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        AssertNoExceptions();
    }

    [Fact]
    public void TaxiListsTheOtherStandsAndPayingTeleports()
    {
        NetworkPlayer player = HostGame();
        Taxi city = Find<Taxi>("TaxiCity"), station = Find<Taxi>("TaxiStation");
        WaitForNotices();
        Game.myCash = 10;
        Interact(city);
        Assert.True(UIManager.instance.taxiPanel.activeSelf);
        Assert.True(Cursor.visible);
        UIContent[] rows = UIManager.instance.taxiContent.GetComponentsInChildren<UIContent>();
        // A stand lists every stand but itself, so TaxiCity shows the single "Fuel station" row at
        // $15.
        UIContent row = Assert.Single(rows);
        Assert.Equal("Fuel station", row.nameText.text);
        Assert.Equal("$15", row.descriptionText.text);
        // With 10 cash the ride is refused: there is no teleport and no charge, and a notice names
        // the 15$ needed.
        Click(row);
        Host.Run(1.5f);
        Assert.Equal(10f, Game.myCash);
        Assert.NotEqual(station.destinationTransform.position, player.transform.position);
        Assert.Contains("Not enough money: You need 15$ to do this.", Notices());
        Click(UIManager.instance.taxiPanel.transform, "Close");
        Assert.False(UIManager.instance.taxiPanel.activeSelf);

        Game.myCash = 20;
        Interact(city);
        row = Assert.Single(UIManager.instance.taxiContent.GetComponentsInChildren<UIContent>());
        Click(row);
        // With 20 cash the $15 is taken at once and the panel closes. The teleport follows about a
        // second later and hides the cursor.
        Assert.Equal(5f, Game.myCash);
        Assert.False(UIManager.instance.taxiPanel.activeSelf);
        Host.Run(1.1f);
        Assert.Equal(station.destinationTransform.position, player.transform.position);
        Assert.False(Cursor.visible);
        Interact(station);
        Assert.Equal("City", Assert.Single(UIManager.instance.taxiContent.GetComponentsInChildren<UIContent>()).nameText.text);
        AssertNoExceptions();
    }

    [Fact]
    public void ShoppingCartIsGrabbedCarriedAndDropped()
    {
        NetworkPlayer player = HostGame();
        ShoppingCart cart = Find<ShoppingCart>();
        Interact(cart);
        Assert.True(cart.hasOwner);
        Assert.False(cart.GetComponent<Collider>().enabled);
        player.transform.position = new Vector3(95, 0, 20);
        Host.Step();
        Assert.Equal(new Vector3(95, -1, 21.3f), cart.transform.position);

        Press(KeyCode.E);
        Assert.False(cart.hasOwner);
        Assert.True(cart.GetComponent<Collider>().enabled);
        Vector3 dropped = cart.transform.position;
        player.transform.position = new Vector3(95, 0, 10);
        Host.Step();
        Assert.Equal(dropped, cart.transform.position);

        Interact(cart);
        Assert.False(cart.hasOwner);
        Host.Run(0.5f);
        Interact(cart);
        Assert.True(cart.hasOwner);
        AssertNoExceptions();
    }

    [Fact]
    public void AQuestCompletesPaysActivatesTheNextIsSavedAndThePhoneListsQuestsAndTheClock()
    {
        NetworkPlayer player = HostGame();
        Smartphone phone = player.smartphone;
        // Only enabled Text components count, so rows for hidden quests don't show up.
        string[] Rows() => phone.content.GetComponentsInChildren<Text>().Where(t => t.enabled).Select(t => t.text).ToArray();
        string[] others = { "Collect garbage 0/1", "Fuel Vehicles 0/1" };
        Assert.Equal(["Eat Food from HotDog Truck 0/1", .. others], Rows());
        Host.Run(3);
        Assert.Equal(ClockText(), phone.dateText.text);

        Interact(Find<HotDogTruck>());
        // The truck charges 0.25 and completing the first quest pays 10: 100 - 0.25 + 10 = 109.75.
        Assert.Equal(100 - 0.25f + 10, Game.myCash);
        Assert.Contains("Game: Quest Completed, Check phone for quests", Notices());
        Assert.Equal(["Earn Money 0/1000", .. others], Rows());
        // Cash added this way counts toward the Earn Money quest, whose progress shows on the next
        // frame.
        player.OnAddCashToMe(3);
        Host.Step();
        Assert.Equal(["Earn Money 3/1000", .. others], Rows());

        Game.OnClickDisconnect();
        Host.Step();
        player = HostGame();
        phone = player.smartphone;
        // Quest progress is saved, so 3/1000 survives the disconnect and the new host.
        Assert.Equal(["Earn Money 3/1000", .. others], Rows());
        Interact(Find<HotDogTruck>());
        // Eating again only costs 0.25 because the current quest is Earn Money: 109.75 + 3 - 0.25
        // = 112.5.
        Assert.Equal(112.5f, Game.myCash);

        // Each quest the one before names: earning, the ATM, a home, the restaurant.
        player.OnAddCashToMe(997);
        Host.Step();
        Assert.Equal(["Transfer money from ATM 0/1", .. others], Rows());
        Game.cashAmount = 1000;
        // The first interaction buys the ATM and the second opens its panel, and a deposit of 10
        // completes the transfer quest.
        Interact(Find<Buy_ATM>());
        Interact(Find<Buy_ATM>());
        ATM_Panel atm = UIManager.instance.atmHudObject.GetComponent<ATM_Panel>();
        atm.inputField.text = "10";
        Click(atm, "Deposit");
        Click(atm, "Close");
        Assert.Equal(["Buy Home 0/1", .. others], Rows());
        Interact(Find<Buy_Home>());
        Assert.Equal(["Open Restaurant 0/1", .. others], Rows());
        AssertNoExceptions();
    }

    [Fact]
    public void TheStartPromptClosesOnAnyKeyWithTheWelcomeNotice()
    {
        HostGame();
        PressAnyToClose prompt = Find<PressAnyToClose>();
        Assert.True(prompt.text.enabled);
        // While the start prompt is still open, notices are refused.
        NotificationController.instance.SendNotification("Early", "refused");
        Assert.Empty(Notices());
        Press(KeyCode.Space);
        // Any key closes the prompt within 2 seconds and shows the welcome notice with a 10 second
        // timer. After that, new notices are shown.
        Assert.True(Host.RunUntil(() => !prompt.gameObject.activeSelf, 2));
        Assert.Equal(new[] { "Welcome: " + LocalizationManager.instance.GetLocalizedTextWithKey("Info_Start") }, Notices());
        Assert.Equal(10, Find<NotificationManager>().timer);
        Host.Run(5);
        NotificationController.instance.SendNotification("Later", "shown");
        Host.Step();
        Assert.Contains("Later: shown", Notices());
        AssertNoExceptions();
    }

    [Fact]
    public void TheWelcomeNoticeClosesWhenItsTimerRunsOut()
    {
        HostGame();
        Press(KeyCode.Space);
        Assert.True(Host.RunUntil(() => Find<NotificationManager>() != null, 2));
        NotificationManager welcome = Find<NotificationManager>();
        // The welcome notice is still active at 9.9 seconds and gone by 10.1, matching its 10
        // second timer.
        Host.Run(9.9f);
        Assert.True(welcome.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(welcome.gameObject.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void ADirtyToiletIsFlushedCleanAndTheShowerRunsWhileOn()
    {
        NetworkPlayer player = HostGame();
        Toilet toilet = Find<Toilet>();
        // Flushing a clean toilet does nothing, so its pump stays off.
        Interact(toilet);
        Assert.False(toilet.pumpObject.activeSelf);

        // This marks the toilet dirty over the network, so a Step is needed before the particles
        // and the flag show it.
        player.SetToiletToDirty(toilet.index, true);
        Host.Step();
        Assert.True(toilet.isDirty);
        Assert.True(toilet.GetComponentInChildren<ParticleSystem>().isPlaying);
        // Flushing a dirty toilet cleans it and runs the pump for under 3 seconds, after which the
        // particles stop and the toilet can't be used.
        Interact(toilet);
        Assert.False(toilet.isDirty);
        Assert.True(toilet.pumpObject.activeSelf);
        Host.Run(3);
        Assert.False(toilet.pumpObject.activeSelf);
        Assert.False(toilet.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.False(toilet.canInteractable);

        Shower shower = Find<Shower>();
        Interact(shower);
        // The shower's particles play only while it is switched on.
        Assert.True(shower.particle.isPlaying);
        Interact(shower);
        Assert.False(shower.particle.isPlaying);
        AssertNoExceptions();
    }
}
