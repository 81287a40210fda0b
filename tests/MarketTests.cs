/*
 * Each test hosts a game through the GameTest helpers, then runs the market the way a session
 * would: goods are spawned on the server in front of the shelf, carried there, and bought by
 * walkers or drivers. Engine callbacks that need real physics or animation events (collisions,
 * triggers, animation ends) are sent as messages by hand, and frames are stepped until the game
 * reaches the state under test. Saved keys are written before HostGame so that the game reads them
 * when it loads. The static shortcuts below read GameManager.instance and the scene afresh on each
 * access, so they stay valid after Restart. Every test ends by checking that the log holds no
 * exception.
 */
using System.Collections.Generic;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class MarketTests : GameTest
{
    // A priced good as a delivery or a bag hands it on: spawned on the server, in front of the shelf.
    static Carriable Good(string name)
    {
        // The good is placed one unit up and three units back from the shelf, close enough for
        // ClickOn to reach it from where LookAt stands the player.
        GameObject go = Object.Instantiate(Scenes.GoodPrefab(name), Stall.transform.position + new Vector3(0, 1, -3), Quaternion.identity);
        // The good must be spawned on the server: pick-up and shelving go through network
        // commands, and those commands act only on spawned objects.
        NetworkServer.Spawn(go);
        Host.Step();
        return go.GetComponent<Carriable>();
    }

    /// <summary>
    /// Re-read on each use, because Restart replaces the local player object.
    /// </summary>
    static RigidbodyPickUp Hands => Game.networkPlayer.GetComponent<RigidbodyPickUp>();

    static void PickUp(Component item)
    {
        ClickOn(item);
        // Fails the test at once if the click did not pick the item up, so later steps never run
        // against a wrong state.
        Assert.Same(item.gameObject, Hands.objectHeld);
    }

    // The player carries the good to the shelf; the engine reports the touch.
    static void DropOnShelf(MarketStall stall, Carriable item)
    {
        PickUp(item);
        // The item is moved onto the shelf before the collision is reported, so it sits where a
        // real touch would put it.
        item.transform.position = stall.transform.position + Vector3.up;
        // The engine would send this message when the item lands; sending it by hand skips the
        // physics. The three steps after it let the shelving travel through the network and be
        // applied.
        stall.gameObject.SendMessage("OnCollisionEnter", new Collision(item.GetComponent<Collider>()));
        Host.Step(3);
    }

    static MarketStall Stall => Find<MarketStall>();
    static float Cash => Game.cashAmount;
    static int Reputation => Game.reputation;

    // Seeds the engine's random numbers so that the next fourteen draws all fall in the top 30% of their range.
    static void HighRolls() => Random.InitState(8824515);

    // Runs until a walker stands at the till with goods from the shelf.
    static Customer WalkerAtTill()
    {
        CashRegister register = CashRegister.instance;
        // curCustomer is set as soon as a customer is assigned to the till; isInMarket also
        // requires the customer to be standing there.
        Assert.True(Host.RunUntil(() => register.curCustomer && register.curCustomer.isInMarket, 30));
        return register.curCustomer;
    }

    // Runs until the driver has got out (the car's call) and sends the end of his exit animation.
    static void GetOut(Customer driver)
    {
        Assert.True(Host.RunUntil(() => driver.animator.GetBool("OnExit"), 3));
        // A null parent means the driver is no longer attached to the car.
        Assert.Null(driver.transform.parent);
        // The end of the exit animation is sent by hand, and the driver goes on from there.
        driver.gameObject.SendMessage("OnExitAnimationComplete");
    }

    [Fact]
    public void GoodsDroppedOnAShelfTakeASlotAndComeBackAfterARestart()
    {
        HostGame();
        MarketStall stall = Stall;
        Carriable soda = Good("Soda");
        DropOnShelf(stall, soda);

        Assert.Null(Hands.objectHeld);
        // Shelving fills the first free slot: its transform is renamed "Full", and the good is
        // moved onto it.
        Assert.Equal(1, Game.inMarketSodaCount);
        Assert.Equal("Full", stall.positions[0].name);
        Assert.Equal(stall.positions[0].position, soda.transform.position);
        // Once shelved, the good's own cost reads 0, and the shelf keeps the value 2 for it in
        // marketObjects.
        Assert.Equal(0, soda.cost);
        Assert.Equal(2, stall.marketObjects[soda.gameObject]);
        // The shelf saves its contents by object name, so the clone suffix stays in the saved
        // entry.
        Assert.Equal(new List<string> { "Soda(Clone)" }, SaveGame.Load<List<string>>("MarketStall_308-0-0"));

        Restart();
        stall = Stall;
        // After the restart the shelf rebuilds its goods from that saved list, and this can take a
        // few frames.
        Assert.True(Host.RunUntil(() => stall.marketObjects.Count == 1, 2));
        Assert.Equal(1, Game.inMarketSodaCount);
        Assert.Equal("Full", stall.positions[0].name);
        AssertNoExceptions();
    }

    [Fact]
    public void AWalkerTakesShelvedGoodsAndPaysTheDiscountedTotalAtTheRegister()
    {
        SaveGame.Save("Upgrade_3", true);
        SaveGame.Save("sodaPriceMultiplier", 1.5f);
        HostGame();
        // The discount comes in as the text of a field. Together with the saved price multiplier
        // it gives the 2.4$ shown at the till.
        DiscountManager.instance.OnDiscountChanged("20");
        MarketStall stall = Stall;
        Carriable soda = Good("Soda");
        DropOnShelf(stall, soda);
        float cash = Game.cashAmount;

        CashRegister register = CashRegister.instance;
        // The walker takes the good from the shelf. The shelf's count and slot are freed, and its
        // saved list empties, before any payment is made.
        Assert.True(Host.RunUntil(() => register.curCustomer && register.curCustomer.buyObjects.Count == 1, 30));
        Customer customer = register.curCustomer;
        Assert.True(customer.vehiclessCustomer);
        Assert.Equal("2.4$", register.text.text);
        Assert.Equal(CustomerManager.instance.buyObjectsPositionTransform.position, soda.transform.position);
        Assert.Equal(0, Game.inMarketSodaCount);
        Assert.NotEqual("Full", stall.positions[0].name);
        Assert.Empty(SaveGame.Load<List<string>>("MarketStall_308-0-0"));

        Interact(register);
        // Compared to three decimal places, since the float sums only come close to 2.4.
        Assert.Equal(cash + 2.4f, Game.cashAmount, 3);
        Assert.Equal(2.4f, Game.totalEarnAmount, 3);
        Assert.Equal(2.4f, Game.totalProfitAmount, 3);
        Assert.Equal(1, Game.totalSellAmount);
        // A destroyed Unity object compares as false, so this checks that the sold good was
        // destroyed on payment.
        Assert.False(soda);
        Assert.Null(register.curCustomer);
        Assert.Equal("", register.text.text);
        Assert.True(Host.RunUntil(() => !customer, 10));
        AssertNoExceptions();
    }

    [Fact]
    public void AThiefRunsOffWithTillCashAndTheBatKnocksHimDownForItBack()
    {
        SaveGame.Save("Upgrade_3", true);
        SaveGame.Save("Cash", 100f);
        NetworkPlayer player = HostGame();
        Carriable beer = Good("Beer");
        DropOnShelf(Stall, beer);
        Customer thief = WalkerAtTill();
        // The player marks this customer as a thief by its network id, before the customer decides
        // whether to run.
        player.CustomerThiefState(thief.netId, true);
        float reached = Time.time;
        // Waits until just before the ten-second mark after the till was reached, so that the seed
        // set next is in force when the draws are made.
        Host.RunUntil(() => Time.time > reached + 9.9f, 11);
        HighRolls();
        Assert.True(Host.RunUntil(() => !thief.isInMarket, 1));
        Host.Step();
        // The thief takes 10 of the 100 saved cash and the beer, and leaves the till empty.
        Assert.Equal(90, Cash);
        Assert.False(beer);
        Assert.Null(CashRegister.instance.curCustomer);
        Assert.Equal("", CashRegister.instance.text.text);
        Assert.Equal(1, Noticed("A customer ran off without paying! Catch the thief."));
        Vector3 at = thief.transform.position;
        Host.Run(0.5f);
        // The thief must still be moving half a second later, that is, running off.
        Assert.NotEqual(at, thief.transform.position);

        Click(Scenes.canvas, "BatButton");
        GameObject bat = player.GetComponentInChildren<BaseballBat>(true).gameObject;
        Assert.True(bat.activeSelf);
        // Clicking swings the bat. The hit itself is sent as the trigger message, since the swing
        // alone does not deliver it.
        ClickOn(thief);
        int reputation = Reputation;
        bat.SendMessage("OnTriggerEnter", thief.GetComponent<Collider>());
        Host.Step(2);
        Assert.False(thief.animator.enabled);
        Assert.False(thief.agent.enabled);
        // The hit knocks the thief down (animator and agent off), returns the 10 stolen cash and
        // adds 5 reputation.
        Assert.Equal(100, Cash);
        Assert.Equal(reputation + 5, Reputation);
        Assert.Equal(1, Noticed("You caught the thief and got the stolen money back!"));
        AssertNoExceptions();
    }

    [Fact]
    public void AFireACustomerStartsCostsReputationUntilTheExtinguisherPutsItOut()
    {
        // Each stepped frame covers a quarter second, so the long wait below needs far fewer
        // frames.
        Host.frameTime = 0.25f;
        SaveGame.Save("Upgrade_3", true);
        SaveGame.Save("Upgrade_5", true);
        HostGame();
        // The cleaner keeps the floor clean, so reputation moves with the fire alone.
        Assert.True(Game.marketCleanerObject.activeSelf);
        // Customers start fires only after the station has run for 400 s.
        Host.RunUntil(() => Time.timeSinceLevelLoad > 392, 400);
        DropOnShelf(Stall, Good("Snack"));
        Customer customer = WalkerAtTill();
        float reached = Time.time;
        // As with the thief, the seed is set just before the fire decision that follows the till
        // by about ten seconds.
        Host.RunUntil(() => Time.time > reached + 9.5f, 11);
        HighRolls();
        FireManager fire = FireManager.instance;
        Assert.True(Host.RunUntil(() => fire.IsFireActive(), 1));
        Assert.True(fire.fireParticles[0].isPlaying && fire.fireParticles[1].isPlaying);
        // Two particle systems burn and each one raises its own notice, so the count is 2.
        Assert.Equal(2, Noticed("A fire has broken out! Grab a fire extinguisher.")); // one per fire
        int reputation = Reputation;
        Host.Run(8.5f);
        // Over 8.5 s an active fire costs 2 reputation. With the cleaner on, nothing else changes
        // reputation in that time.
        Assert.Equal(reputation - 2, Reputation);

        Interact(Find<Item_FireExtinguisher>());
        // Interacting with the extinguisher equips it; the equipment index moves to 1.
        Assert.Equal(1, Game.networkPlayer.GetComponent<Equipment>().activeItemIndex);
        foreach (ParticleSystem flames in fire.fireParticles)
        {
            LookAt(flames);
            // The left button stays held while the player looks at each flame in turn, until that
            // flame stops playing.
            Input.SetMouseButton(0, true);
            Assert.True(Host.RunUntil(() => !flames.isPlaying, 3));
        }
        Input.SetMouseButton(0, false);
        Assert.False(fire.IsFireActive());
        reputation = Reputation;
        Host.Run(8.5f);
        // With both flames out, 8.5 s pass with no loss of reputation.
        Assert.Equal(reputation, Reputation);
        AssertNoExceptions();
    }

    [Fact]
    public void GoodsPutOnTheDepotCounterArePaidAndComeInABagForTheShelf()
    {
        HostGame();
        CashRegister_Depo counter = CashRegister_Depo.instance;
        Interact(Depot("Soda"));
        Interact(Depot("Soda"));
        Interact(Depot("Sardine"));
        // The asserted totals fit a soda at 1$ and a sardine at 8$: 1 + 1 + 8 = 10, and ten
        // sardines come to 80 in the next test.
        Assert.Equal("10$", counter.costText.text);
        Assert.True(counter.canInteractable);

        Interact(counter);
        // Paying takes the 10$ from a purse of 100. The goods come out of a bag at the counter,
        // hidden until they are shelved.
        Assert.Equal(90, Game.myCash);
        Assert.Equal("Thank You", counter.costText.text);
        Bag bag = Find<Bag>();
        Assert.Equal(counter.bagPositionTransform.position, bag.transform.position);
        // GetComponentsInChildren also returns the bag's own Carriable, so that one is filtered
        // out.
        Carriable[] goods = System.Array.FindAll(bag.GetComponentsInChildren<Carriable>(), c => c.gameObject != bag.gameObject);
        Assert.Equal(new[] { "Soda", "Soda", "Sardine" }, System.Array.ConvertAll(goods, c => c.itemName));
        Assert.All(goods, c => Assert.False(c.GetComponent<MeshRenderer>().enabled));

        // The bag carried into the shelf: its goods enter the shelf's trigger, are shelved and shown; the empty bag goes.
        MarketStall stall = Stall;
        PickUp(bag);
        // Each good entering the shelf's trigger is reported by hand, one after another, while the
        // player holds the bag.
        foreach (Carriable good in goods) stall.gameObject.SendMessage("OnTriggerEnter", good.GetComponent<Collider>());
        Host.Step(5);
        Assert.Equal(2, Game.inMarketSodaCount);
        Assert.Equal(1, Game.inMarketSardineCount);
        Assert.All(goods, c => Assert.True(c.GetComponent<MeshRenderer>().enabled));
        // Once its goods are shelved, the empty bag is destroyed.
        Assert.False(bag);
        AssertNoExceptions();
    }

    /// <summary>
    /// Depot shelves are found by the object name, which is "DepoShelf_" followed by the good.
    /// </summary>
    static ItemToRegister_Depo Depot(string good) => Find<ItemToRegister_Depo>("DepoShelf_" + good);

    [Fact]
    public void TheDepotCounterHoldsTenGoodsAndRefusesAShortPurse()
    {
        SavePurse(50);
        HostGame();
        CashRegister_Depo counter = CashRegister_Depo.instance;
        ItemToRegister_Depo sardine = Depot("Sardine");
        // Eleven sardines are added, but the counter stops at ten and raises a single limit
        // notice: ten at 8$ each make 80$.
        for (int i = 0; i < 11; i++) Interact(sardine);
        Assert.Equal(1, Noticed("Reached Maximum Limit"));
        Assert.Equal("80$", counter.costText.text);

        Interact(counter);
        // The purse of 50 is short of the 80 asked, so nothing is charged and no bag appears. The
        // counter still shows its thanks and resets.
        Assert.Equal(1, Noticed("You need 80$ to do this."));
        Assert.Equal(50, Game.myCash);
        Assert.Equal("Thank You", counter.costText.text);
        Assert.Null(Find<Bag>());
        AssertNoExceptions();
    }

    [Fact]
    public void TheOrderedTruckBringsCratesThatBreakIntoGoodsAndLeaves()
    {
        NetworkPlayer player = HostGame();
        // The order is 12 sodas and 1 snack, so the order total reads 13 and the goods arrive in
        // two crates.
        player.SpawnDeliveryTruck(12, 0, 1, 0, 0, 0);
        Truck truck = null;
        Assert.True(Host.RunUntil(() => (truck = Find<Truck>()) && ArionDigital.CrashCrate.crashCrates.Count == 2, 35));
        // The truck must reach the spawner's target before it is unloaded.
        Assert.True(Host.RunUntil(() => Vector3.Distance(truck.transform.position, DeliveryTruckSpawner.instance.targetPositionTransform.position) < 0.5f, 5));
        Assert.Equal(13, Game.totelOrderAmount);
        Assert.Equal(1, Noticed("The delivery truck has arrived. Unload the boxes."));

        var goods = new List<Carriable>();
        // Iterates over a copy, so the loop does not depend on the static list staying unchanged
        // while crates break.
        foreach (ArionDigital.CrashCrate crate in ArionDigital.CrashCrate.crashCrates.ToArray())
        {
            goods.AddRange(System.Array.FindAll(crate.GetComponentsInChildren<Carriable>(), c => c.gameObject != crate.gameObject));
            PickUp(crate);
            // The player steps four units back, and the held crate, with no parent, stays 1.5
            // units in front of the camera.
            player.transform.position += new Vector3(0, 0, -4);
            Host.Step();
            Transform camera = player.myCamera.transform;
            Assert.True(!crate.transform.parent && crate.transform.position == camera.position + camera.forward * 1.5f);
            // The right button throws the crate. Its hit on the shelf is then reported by hand,
            // and the crate breaks and is destroyed.
            Press(KeyCode.Mouse1);
            crate.gameObject.SendMessage("OnCollisionEnter", new Collision(Stall.GetComponent<Collider>()));
            Host.Step(2);
            Assert.False(crate);
        }
        Assert.Equal([.. System.Linq.Enumerable.Repeat("Soda", 12), "Snack"], goods.ConvertAll(c => c.itemName));
        // The freed goods are loose physics objects (no parent, non-kinematic), each with a price.
        Assert.All(goods, c => Assert.True(!c.transform.parent && !c.GetComponent<Rigidbody>().isKinematic && c.cost > 0));

        // With its crates unloaded, the truck drives off and is destroyed.
        Assert.True(Host.RunUntil(() => !truck, 20));
        AssertNoExceptions();
    }

    [Fact]
    public void ACustomerDirtiesTheFloorAndTheBroomSweepsItClean()
    {
        SaveGame.Save("Upgrade_3", true);
        HostGame();
        DropOnShelf(Stall, Good("Soda"));
        Vector3 till = CustomerManager.instance.customerBuyPositionTransform.position;
        // Waits until a walker is near the till, then seeds the generator before the walker's
        // draws, so the floor is dirtied.
        Assert.True(Host.RunUntil(() => System.Array.Exists(Object.FindObjectsOfType<Customer>(), c => Vector3.Distance(c.transform.position, till) < 1.5f), 30));
        HighRolls();
        WalkerAtTill();
        GameObject soil = Game.soilObjects[0];
        Assert.True(soil.activeSelf);

        Interact(Find<Item_Broom>());
        GameObject broom = Game.networkPlayer.GetComponent<Equipment>().equipments[0];
        Assert.True(broom.activeSelf);
        // The broom only cleans while the soil stays inside its trigger, so the stay message is
        // sent each frame until the soil hides.
        Assert.True(Host.RunUntil(() => { broom.SendMessage("OnTriggerStay", soil.GetComponent<Collider>()); return !soil.activeSelf; }, 2));
        Host.Step();
        Assert.False(soil.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void TrashCostsReputationUntilItIsCarriedToTheBin()
    {
        HostGame();
        int reputation = Reputation;
        Assert.True(Host.RunUntil(() => Trash.list.Count > 0, 25));
        Trash trash = Trash.list[0];
        Host.Step();
        // Trash appearing costs 1 reputation.
        Assert.Equal(reputation - 1, Reputation);

        TrashBin bin = TrashBin.instance;
        PickUp(trash);
        // While trash is carried, the bin is outlined; the outline goes off once the trash is
        // binned.
        Assert.True(bin.GetComponent<Outline>().enabled);
        LookAt(bin);
        reputation = Reputation;
        bin.gameObject.SendMessage("OnTriggerEnter", trash.GetComponent<Collider>());
        Host.Step(2);
        Assert.False(trash);
        // Binning the trash destroys it and gives 2 reputation back.
        Assert.Equal(reputation + 2, Reputation);
        Assert.False(bin.GetComponent<Outline>().enabled);
        AssertNoExceptions();
    }

    [Fact]
    public void ADriverLeavesHisCarForTheTillBuysAndGetsBackIn()
    {
        SaveGame.Save("Reputation", 70);
        HostGame();
        // Buying the market unlocks the register, which the driver needs in order to head for the
        // till.
        Interact(Find<Buy_Market>());
        Assert.True(CashRegister.instance.isUnlocked);
        DropOnShelf(Stall, Good("Ice Cream"));
        float cash = Cash;
        Vehicle car = ArriveCar();
        Customer driver = car.customer;
        // The arriving driver is given the free till at once, before he gets out of the car.
        Assert.Same(driver, CashRegister.instance.curCustomer);
        Assert.True(driver.goToMarket);
        GetOut(driver);
        Assert.True(Host.RunUntil(() => driver.isInMarket, 45));
        Assert.False(driver.vehiclessCustomer);
        // The ice cream sells at 6.0$, and paying for it adds exactly 6.
        Assert.Equal("6.0$", CashRegister.instance.text.text);

        Interact(CashRegister.instance);
        Assert.Equal(cash + 6, Cash);
        Assert.True(Host.RunUntil(() => driver.animator.GetBool("OnEnter"), 45));
        // The end of the enter animation is sent by hand; the driver is then seated back in the
        // car, and the car stops waiting.
        driver.gameObject.SendMessage("OnEnterAnimationComplete");
        Assert.Same(car.customerSpawnPositionTransform, driver.transform.parent);
        Assert.False(car.waitForCustomer);
        AssertNoExceptions();
    }

    [Fact]
    public void ADriverFindingTheTillBusyDirtiesTheToiletAndInteractCleansIt()
    {
        SaveGame.Save("Reputation", 70);
        SaveGame.Save("Upgrade_3", true);
        HostGame();
        Interact(Find<Buy_Market>());
        DropOnShelf(Stall, Good("Soda"));
        // A walker holds the till, so the driver is not sent there (goToMarket is false) and walks
        // to the toilet instead.
        Customer walker = WalkerAtTill();
        Customer driver = ArriveCar().customer;
        Assert.False(driver.goToMarket);
        GetOut(driver);
        Vector3 toilet = Game.toiletPositionTransform.position;
        Assert.True(Host.RunUntil(() => Vector3.Distance(driver.transform.position, toilet) < 1.5f, 45));
        // Seeds the draws made at the toilet, so the toilet is dirtied and soil appears on the
        // floor.
        HighRolls();
        Toilet dirty = null;
        Assert.True(Host.RunUntil(() => dirty = Game.IsAnyToiletDirty(), 2));
        Assert.True(System.Array.Exists(Game.soilObjects, s => s.activeSelf));
        Host.Step();
        Assert.True(dirty.canInteractable);
        Assert.True(dirty.GetComponentInChildren<ParticleSystem>().isPlaying);

        Interact(dirty);
        // Interacting cleans the toilet and shows its pump object again. Its particles stop a
        // frame later.
        Assert.False(dirty.isDirty);
        Assert.True(dirty.pumpObject.activeSelf);
        Host.Step();
        Assert.False(dirty.GetComponentInChildren<ParticleSystem>().isPlaying);
        // The walker still holds the till, and the driver goes back to his car.
        Assert.Same(walker, CashRegister.instance.curCustomer);
        Assert.True(Host.RunUntil(() => driver.animator.GetBool("OnEnter"), 45));
        AssertNoExceptions();
    }

    [Fact]
    public void TheBodyguardChecksCustomersOutByHimself()
    {
        SaveGame.Save("Upgrade_3", true);
        SaveGame.Save("Upgrade_4", true);
        HostGame();
        GameObject bodyguard = Game.marketBodyguardObject;
        Assert.True(bodyguard.activeSelf);
        DropOnShelf(Stall, Good("Cigarette"));
        float cash = Cash;
        // The bodyguard checks the customer out with no interaction from the player; the first
        // earnings show when that happens.
        Assert.True(Host.RunUntil(() => Game.totalEarnAmount > 0, 30));
        Host.Step();
        // The cigarette brings in 5.
        Assert.Equal(cash + 5, Cash);
        Assert.Null(CashRegister.instance.curCustomer);
        Assert.True(bodyguard.GetComponent<Animator>().GetBool("Active"));
        AssertNoExceptions();
    }

    [Fact]
    public void AFullShelfOrAnUnpricedItemIsNotShelved()
    {
        HostGame();
        MarketStall stall = Stall;
        // The trash prefab is carriable but has no price, so the shelf must refuse it.
        Carriable trash = Object.Instantiate(Scenes.trashPrefab, stall.transform.position + new Vector3(0, 1, -5), Quaternion.identity).GetComponent<Carriable>();
        NetworkServer.Spawn(trash.gameObject);
        DropOnShelf(stall, trash);
        // A refused item stays in the player's hands, and its slot keeps the name "Slot0".
        Assert.Same(trash.gameObject, Hands.objectHeld);
        Assert.Empty(stall.marketObjects);
        Assert.Equal("Slot0", stall.positions[0].name);
        // Clicking again drops the trash, so the hands are free for the snacks.
        Press(KeyCode.Mouse0);

        // The shelf holds four goods. A fifth snack stays in the hands and keeps its cost of 3,
        // which a good loses only when it is shelved.
        for (int i = 0; i < 4; i++) DropOnShelf(stall, Good("Snack"));
        Carriable extra = Good("Snack");
        DropOnShelf(stall, extra);
        Assert.Same(extra.gameObject, Hands.objectHeld);
        Assert.Equal(3, extra.cost);
        Assert.Equal(4, stall.marketObjects.Count);
        Assert.Equal(4, Game.inMarketSnackCount);
        AssertNoExceptions();
    }
}
