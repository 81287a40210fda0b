/*
 * Runs the station's staff features end to end in a hosted game: hiring from the newspaper, the
 * helper for sale, the manager board, daily wages, the repairman, delivery jobs and each task an
 * employee can take on. Tests either seed employees by saving "NpcData" rows before Start hosts
 * the game, or hire them through the UI. They then drive the simulation with Host.Step, Host.Run
 * and Host.RunUntil and check game state, notices and saved data. EmployeeAt, TwoEmployeesAt and
 * StaffAtBoughtArea build the common setups. Save data has to be written before Start or Restart
 * for the loaded game to see it, and every test ends with AssertNoExceptions.
 */
using System.Collections.Generic;
using System.Linq;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StaffTests : GameTest
{
    /// <summary>
    /// The `c &amp;&amp;` test uses Unity's destroyed-object check, so a fired and destroyed
    /// character drops out instead of failing. The helper for sale only counts once isBuyed is set.
    /// </summary>
    static List<ControllableCharacter> Employees() => Game.controllableCharacters.Where(c => c && c.isBuyed && !c.isFired).ToList();

    // The newspaper's hire button.
    static void Hire() => Click(UIManager.instance.newsPaperObject.transform, "Hire");

    // Hosts a game and waits out the first seconds in which notifications are not shown.
    static NetworkPlayer Start()
    {
        NetworkPlayer player = HostGame();
        Host.Run(5);
        return player;
    }

    static new void Restart()
    {
        // Hides GameTest.Restart and adds the same five-unit wait as Start, so notices raised
        // right after the reload are shown.
        GameTest.Restart();
        Host.Run(5);
    }

    // Employees as a saved game holds them: prefab=name=seed=fuel=market=wash=repair=wage.
    static void SaveEmployees(params string[] rows) => SaveGame.Save("NpcData", rows.ToList());

    // Walks the player out of sight of the station's staff area.
    static void WalkAway()
    {
        // Body and camera are moved separately, and the camera's rotation is reset so the view
        // faces a fixed direction. The repair and delivery tests call this before they expect the
        // repairman to appear or the finished job to vanish.
        Game.networkPlayer.transform.position = new Vector3(600, 0, 100);
        Game.networkPlayer.myCamera.transform.position = new Vector3(600, 1.6f, 100);
        Game.networkPlayer.myCamera.transform.rotation = Quaternion.identity;
    }

    [Fact]
    public void TheNewspaperHiresAnEmployeeWhoComesBackAfterARestart()
    {
        Start();
        Game.cashAmount = 500;
        Interact(Find<Interactable_Newspaper>());
        Assert.True(UIManager.instance.newsPaperObject.activeSelf);
        // Cost and wage are read from the game instead of written as numbers, so the text and cash
        // checks follow whatever values the game uses.
        int cost = Game.payoutForEmployee, wage = Game.payoutPerDay;
        Assert.Contains(cost + "$ to hire", UIManager.instance.newspaperJobText.text);
        Assert.Contains(wage + "$ per day", UIManager.instance.newspaperJobText.text);
        // Captured before hiring because the hired character must carry the wash skill the
        // newspaper advertised for its current candidate.
        bool canWash = Game.currentNewspaperEmployeeCanWash;

        Hire();
        Host.Step();
        // The price is charged at once, but Employees stays empty because the new hire only turns
        // up later; Host.Run(30) waits for the arrival, after which Game.hired is back to false.
        Assert.Equal(500 - cost, Game.cashAmount);
        Assert.Contains("New employee: Your new employee starts work now.", Notices());
        Assert.Empty(Employees());

        Host.Run(30);
        ControllableCharacter hired = Assert.Single(Employees());
        Assert.False(Game.hired);
        Assert.Equal(wage, hired.payoutPerDay);
        Assert.Equal(canWash, hired.canWash);
        Assert.Equal(hired.myName, hired.label.text);
        string name = hired.myName;
        AssertNoExceptions();

        // After the reload the one employee must come back with the same name, wage and wash
        // skill, which shows all three were saved.
        Restart();
        hired = Assert.Single(Employees());
        Assert.Equal(name, hired.myName);
        Assert.Equal(wage, hired.payoutPerDay);
        Assert.Equal(canWash, hired.canWash);
        AssertNoExceptions();
    }

    [Fact]
    public void HiringRefusesAShortfallASecondHireAtOnceAndPastTheLimit()
    {
        Start();
        Interact(Find<Interactable_Newspaper>());
        // One below the price, so the hire is refused with the shortfall notice and Game.hired
        // stays false.
        Game.cashAmount = Game.payoutForEmployee - 1;
        Hire();
        Host.Step();
        Assert.Contains("Not enough money: You need " + Game.payoutForEmployee + "$ to do this.", Notices());
        Assert.False(Game.hired);

        Game.cashAmount = 1000;
        // Two clicks with no step between them: the first pays, and the second is refused with
        // "hired already". The cash read between the clicks must not change.
        Hire();
        float cash = Game.cashAmount;
        Hire();
        Host.Step();
        Assert.Contains("Newspaper: Employee hired already", Notices());
        Assert.Equal(cash, Game.cashAmount);

        // The helper for sale counts toward the two employees the station may have.
        Host.Run(30);
        Assert.True(Game.IsAllBuyed());
        cash = Game.cashAmount;
        Hire();
        Host.Step();
        Assert.Contains("Newspaper: Employee limit reached", Notices());
        Assert.Equal(cash, Game.cashAmount);
        // The hired character is the only employee, since the helper was never bought, yet the
        // limit is already reached.
        Assert.Single(Employees());
        AssertNoExceptions();
    }

    [Fact]
    public void AHireStillPendingAtARestartArrivesWhenTheGameLoads()
    {
        Start();
        Game.cashAmount = 500;
        Interact(Find<Interactable_Newspaper>());
        Hire();
        // One unit is far short of the arrival time, so the hire is still pending and HireState is
        // saved as true.
        Host.Run(1);
        Assert.True(SaveGame.Load<bool>("HireState"));

        // On load the pending hire becomes an employee at once, the flag is cleared and exactly
        // one NpcData row is written.
        Restart();
        Assert.Single(Employees());
        Assert.False(Game.hired);
        Assert.False(SaveGame.Load<bool>("HireState"));
        Assert.Single(SaveGame.Load<List<string>>("NpcData"));
        AssertNoExceptions();
    }

    [Fact]
    public void TheHelperForSaleJoinsForSeventyFiveOnce()
    {
        Start();
        ControllableCharacter helper = Find<NpcBuyer>().GetComponent<ControllableCharacter>();
        // One below the helper's price of 75, so the purchase is refused.
        Game.cashAmount = 74;
        Interact(helper);
        Assert.Contains("Not enough money: You need 75$ to do this.", Notices());
        Assert.False(helper.isBuyed);

        Game.cashAmount = 200;
        Notices();
        Interact(helper);
        // 200 − 75 = 125.
        Assert.Equal(125, Game.cashAmount);
        Assert.True(helper.isBuyed);
        Assert.Contains("New employee: A new employee has joined your team.", Notices());

        // Interacting again with a helper already bought charges nothing and keeps him among the
        // employees.
        Interact(helper);
        Assert.Equal(125, Game.cashAmount);
        Assert.Contains(helper, Employees());
        AssertNoExceptions();
    }

    [Fact]
    public void TheManagerBoardListsStaffSwitchesRolesPaysABountyAndFires()
    {
        // Row fields: prefab NPC_0, name Max, seed 42, refuels yes, market yes, wash no, repair
        // no, wage 9.
        SaveEmployees("NPC_0=Max=42=True=True=False=False=9");
        Start();
        ControllableCharacter max = Assert.Single(Employees());
        Interact(Find<ManagerBoard_Toggle>());
        ManagerBoard board = ManagerBoard.instance;
        Assert.True(board.gameObject.activeSelf);
        // A local function that re-reads the board each time it is used and asserts there is
        // exactly one row.
        Employee_UI Row() => Assert.Single(board.content.GetComponentsInChildren<Employee_UI>());
        Assert.Equal("Max", Row().nameText.text);
        // The text has one line per skill slot, left empty when the skill is missing. Max's two
        // true skills give two text lines, and his two false ones give the two empty lines at the
        // end.
        Assert.Equal("Can refuel vehicles\nCan work at the market\n\n", Row().skillsText.text);

        // Each Fuel click flips doFuel, so two clicks restore it; the single Wash click leaves
        // doWash off.
        Click(Row(), "Fuel");
        Host.Step();
        Assert.False(max.doFuel);
        Click(Row(), "Fuel");
        Click(Row(), "Wash");
        Host.Step();
        Assert.True(max.doFuel);
        Assert.False(max.doWash);

        Game.myCash = 100;
        Click(Row(), "Bounty");
        // The bounty costs 10 from myCash: 100 − 10 = 90.
        Assert.Equal(90, Game.myCash);
        Click(Row(), "Fire");
        Host.Step();
        // Assert.False on a Unity object checks that it was destroyed. Firing removes the
        // character, its board row and its saved row.
        Assert.False(max);
        Assert.Empty(board.content.GetComponentsInChildren<Employee_UI>());
        Assert.Empty(SaveGame.Load<List<string>>("NpcData"));
        AssertNoExceptions();
    }

    [Fact]
    public void TheDayEndPaysTheStaffAndFiresThoseItCannotPay()
    {
        // Max earns 9 and Emma 12. Emma refuels and washes but does not work the market.
        SaveEmployees("NPC_0=Max=1=True=True=False=False=9", "NPC_1=Emma=2=True=False=True=False=12");
        // Saving this flag makes the restaurant's chef hired when the game loads.
        SaveGame.Save("RestaurantWorker_" + (int)RestaurantWorkerType.Chef, true);
        Start();
        GameObject chef = RestaurantManager.instance.availableWorkers[0].gameObject;
        Assert.True(chef.activeSelf);
        Assert.Equal(2, Employees().Count);

        Game.cashAmount = 100;
        // The clock is set just before the end of the day, and the two steps after it cross into
        // the next day.
        Clock(0.9999f);
        Host.Step(2);
        // Both wages and the chef are paid: 100 − 9 − 12 − 20 = 59.
        Assert.Equal(100 - 9 - 12 - 20, Game.cashAmount);
        Assert.Equal(2, Employees().Count);

        Game.cashAmount = 10;
        Notices();
        Clock(0.9999f);
        Host.Step(2);
        // With 10: Max's 9 is paid, leaving 1. Neither Emma's 12 nor the chef's 20 can be paid
        // from that, so both leave and cash stays at 1.
        Assert.Equal(1, Game.cashAmount);
        Assert.Equal("Max", Assert.Single(Employees()).myName);
        Assert.False(chef.activeSelf);
        Assert.Contains("Employee left: You could not pay a daily wage, so an employee quit.", Notices());
        // NpcData is rewritten with only Max's row, left exactly as it was seeded, and the chef's
        // flag is saved as false.
        Assert.Equal("NPC_0=Max=1=True=True=False=False=9", Assert.Single(SaveGame.Load<List<string>>("NpcData")));
        Assert.False(SaveGame.Load<bool>("RestaurantWorker_" + (int)RestaurantWorkerType.Chef));
        AssertNoExceptions();
    }

    [Fact]
    public void ABoughtRepairBringsTheRepairmanWhoRepairsAndLeaves()
    {
        Start();
        Repairable repair = Find<Repairable>();
        RepairMan man = repair.repairMan;
        // The damage shows on the parent's renderer, which is disabled once the repair is done.
        MeshRenderer damage = repair.GetComponentInParent<MeshRenderer>();
        Game.myCash = 100;
        int reputation = Game.reputation;
        Interact(repair);
        // The repair costs 50 from myCash and raises reputation by 5.
        Assert.Equal(50, Game.myCash);
        Assert.Contains("Repair: Repairman is on the way.", Notices());
        Assert.Equal(reputation + 5, Game.reputation);
        Host.Run(1);
        // While the player is still standing there, the repairman stays hidden even after a full
        // unit of time.
        Assert.False(man.gameObject.activeSelf);

        WalkAway();
        Host.Step();
        // Once the player is out of sight, a single step is enough for the repairman to appear.
        Assert.True(man.gameObject.activeSelf);
        // RunUntil reports whether the condition held within the limit. After the repair is done,
        // the repairman is gone within one step.
        Assert.True(Host.RunUntil(() => !damage.enabled, 30));
        Host.Step();
        Assert.False(man.gameObject.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void ARepairIsRefusedWithoutCashAndABoughtOneStaysBoughtAfterARestart()
    {
        Start();
        Repairable repair = Find<Repairable>();
        // One short of the 50 repair price.
        Game.myCash = 49;
        Interact(repair);
        Assert.Contains("Not enough money: You need 50$ to do this.", Notices());
        Assert.False(repair.isBuyed);

        Game.myCash = 50;
        Interact(repair);
        Assert.True(repair.isBuyed);
        int reputation = Game.reputation;

        Restart();
        repair = Find<Repairable>();
        Assert.True(repair.isBuyed);
        // Reloaded, the repair brings the repairman again but gains no reputation a second time.
        Assert.True(Game.reputation <= reputation);
        WalkAway();
        // The repairman is brought again after the reload, which shows the bought state, and not
        // only the flag, survived.
        Assert.True(Host.RunUntil(() => !repair.GetComponentInParent<MeshRenderer>().enabled, 30));
        AssertNoExceptions();
    }

    static List<string> PhoneJobs()
    {
        Smartphone phone = Game.networkPlayer.smartphone;
        // Counts only enabled texts and skips those whose parent is spawnObjForJobs, so only real
        // job rows are returned.
        return phone.contentForJobs.GetComponentsInChildren<Text>().Where(t => t.enabled && t.transform.parent.gameObject != phone.spawnObjForJobs).Select(t => t.text).ToList();
    }

    [Fact]
    public void ADeliveryJobIsListedOnThePhoneAndHandingOverPays()
    {
        Start();
        // Waits up to 15 for JobsManager to post a job; the next step lets the phone list it.
        Assert.True(Host.RunUntil(() => JobsManager.instance.currentJob != null, 15));
        Host.Step();
        Assert.Equal(new[] { "Can you get me 10gal fuel?" }, PhoneJobs());
        Job_Npc npc = Find<Job_Npc>();
        Transform job = npc.transform.parent;
        // The job's root object carries a minimap marker while the job is open.
        Assert.NotNull(job.Find("MinimapObject"));

        Game.myCash = 100;
        Interact(npc);
        // Handing over pays a reward of 20: 100 + 20 = 120.
        Assert.Equal(120, Game.myCash);
        Assert.Null(JobsManager.instance.currentJob);
        Assert.Empty(PhoneJobs());
        Assert.Null(job.Find("MinimapObject"));
        // The job is cleared everywhere: the phone list is empty, the marker is removed and the
        // NPC can no longer be used. A second interaction pays nothing.
        Assert.False(npc.canInteractable);
        Interact(npc);
        Assert.Equal(120, Game.myCash);

        // The job object outlives the handover and is destroyed only once the player has walked
        // away. A new job follows within 11.
        Assert.True(job);
        WalkAway();
        Host.Step(2);
        Assert.False(job);
        Assert.True(Host.RunUntil(() => JobsManager.instance.currentJob != null, 11));
        AssertNoExceptions();
    }

    // A saved employee, standing in the given area of the station, the station holding his wages.
    static ControllableCharacter EmployeeAt(string skills, float x, float z)
    {
        // The skills argument fills the four fields refuel, market, wash and repair. The seed is 1
        // and the wage is 9.
        SaveEmployees("NPC_0=Max=1=" + skills + "=9");
        Start();
        ControllableCharacter max = Assert.Single(Employees());
        max.transform.position = new Vector3(x, 0, z);
        // Cash of 1000 covers wages and purchases, so no task fails for lack of money.
        Game.cashAmount = 1000;
        return max;
    }

    [Fact]
    public void AnEmployeeFightsFiresFirstThenCleansTheToiletTheFloorAndTheTrash()
    {
        ControllableCharacter max = EmployeeAt("True=True=False=False", 305, 5);
        NetworkPlayer player = Game.networkPlayer;
        FireManager fire = FireManager.instance;
        // Picks the toilet within 20 units of Max, kept as an index because SetToiletToDirty takes
        // one. If none were that close, FindIndex would give −1 and the next line would throw.
        int market = System.Array.FindIndex(Game.toilets, t => Vector3.Distance(t.transform.position, max.transform.position) < 20);
        Toilet toilet = Game.toilets[market];
        GameObject soil = Game.soilObjects[1];
        fire.OnFire();
        player.SetToiletToDirty(market, true);
        player.ChangeSoilStateWithIndex(1, true);
        Host.Step();
        Assert.True(fire.IsFireActive() && toilet.isDirty && soil.activeSelf);

        // "Free" and "Nothing" are the idle states; waiting for Max to leave them catches his
        // first choice.
        Assert.True(Host.RunUntil(() => max.doingWhat != "Free" && max.doingWhat != "Nothing", 3));
        Assert.Equal("Fire Fighting", max.doingWhat);
        Assert.True(Host.RunUntil(() => !fire.IsFireActive(), 20));
        // With the fire out, the toilet and soil are still dirty, which shows the fire was taken
        // first. The toilet is then cleaned before the floor.
        Assert.True(toilet.isDirty && soil.activeSelf);
        Assert.True(Host.RunUntil(() => !toilet.isDirty, 20));
        Assert.True(Host.RunUntil(() => !soil.activeSelf, 20));
        // Trash appears on its own. Max's removing it must raise reputation by at least 2.
        Assert.True(Host.RunUntil(() => Trash.list.Count > 0, 10));
        Trash trash = Trash.list[0];
        int reputation = Game.reputation;
        Assert.True(Host.RunUntil(() => !trash, 40));
        Assert.True(Game.reputation >= reputation + 2);
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeeSentOnWhereHeArrivesWalksOn()
    {
        ControllableCharacter max = EmployeeAt("False=False=False=False", 600, 0);
        max.isDoingTask = true;
        bool walkedOn = false;
        // The second MoveTo is issued from inside the first one's arrival callback. walkedOn is
        // set only if this nested order is carried out and not dropped.
        max.MoveTo(new Vector3(605, 0, 0), () => max.MoveTo(new Vector3(612, 0, 0), () => walkedOn = true));
        Assert.True(Host.RunUntil(() => walkedOn, 10));
        AssertNoExceptions();
    }

    [Fact]
    public void EachTaskOfAnEmployeeGetsItsOwnTime()
    {
        ControllableCharacter[] staff = TwoEmployeesAt(296, 90, "False=False=True=False"); // a 45 s walk to the fire
        Vehicle car = ArriveCar();
        FireManager.instance.OnFire();
        // Both employees join the fire, so whichever is free afterwards takes the wash.
        Assert.True(Host.RunUntil(() => staff.All(c => c.doingWhat == "Fire Fighting"), 3));
        Assert.True(Host.RunUntil(() => !FireManager.instance.IsFireActive(), 80));
        Fuel(car, 0.4f, 0.6f); // to the manual wash, a 50 s walk from the fire
        ControllableCharacter washer = null;
        // The assignment inside the lambda keeps the first employee found doing the manual wash.
        Assert.True(Host.RunUntil(() => (washer = staff.FirstOrDefault(c => c.doingWhat == "Manual Wash")) != null, 15));
        // The wash must finish within its own limit even though it starts only after the long fire
        // phase.
        Assert.True(Host.RunUntil(() => !washer.isDoingTask, 80));
        Assert.True(ManualWashArea.instance.washed);
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeeFuelsAWaitingCarAndUnloadsTheTanker()
    {
        // The station starts with 30 units of fuel.
        SaveGame.Save("Fuel", 30f);
        Start();
        Game.cashAmount = 1000;
        // A tanker carrying 50 is called, and the test waits until the depot holds it.
        Game.networkPlayer.SpawnTankerTruck(50);
        Assert.True(Host.RunUntil(() => FuelDepo.instance.fuelTruck, 31));
        Vehicle car = ArriveCar();
        ControllableCharacter helper = Find<NpcBuyer>().GetComponent<ControllableCharacter>();
        Interact(helper);
        // Cash is read after the helper is bought, so only the car's payout is measured at the
        // end.
        float cash = Game.cashAmount;
        helper.transform.position = new Vector3(405, 0, 0);
        Assert.True(Host.RunUntil(() => helper.doingWhat == "Fuel", 2));
        Assert.True(Host.RunUntil(() => car.gasFilling, 10));
        Host.Step();
        Assert.True(car.pumpObject.activeSelf);
        float fuel = Game.totalFuel;
        // Once the car is filling, the helper moves on to unload the tanker.
        Assert.True(Host.RunUntil(() => helper.doingWhat == "Fuel Truck", 3));
        Assert.True(Host.RunUntil(() => !FuelDepo.instance.fuelTruck.isFull, 25));
        // Unloading must add more than 30 to the station's fuel.
        Assert.True(Game.totalFuel > fuel + 30);
        Assert.True(Host.RunUntil(() => car.goAway, 30));
        Host.Step();
        // The final cash must equal the earlier cash plus this car's payout, to three decimal
        // places.
        Assert.Equal(cash + car.payout, Game.cashAmount, 3);
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeeLeavesWaitingCarsAloneWhileHisFuelRoleIsOff()
    {
        ControllableCharacter max = EmployeeAt("True=False=False=False", 342, 5);
        Interact(Find<ManagerBoard_Toggle>());
        // This click turns Max's refuel role off.
        Click(Assert.Single(ManagerBoard.instance.content.GetComponentsInChildren<Employee_UI>()), "Fuel");
        Vehicle car = ArriveCar();
        // RunUntil returning false means ten units passed with Max never taking the refuel task,
        // and the car never started filling.
        Assert.False(Host.RunUntil(() => max.doingWhat == "Fuel", 10));
        Assert.False(car.gasFilling);

        // Turned back on, Max takes the waiting car and becomes its attached character.
        Click(Assert.Single(ManagerBoard.instance.content.GetComponentsInChildren<Employee_UI>()), "Fuel");
        Assert.True(Host.RunUntil(() => max.doingWhat == "Fuel", 10));
        Assert.Same(max, car.attachedCharacter);
        AssertNoExceptions();
    }

    // Two saved employees, standing at the given place (wages held): while one takes the trash that
    // keeps coming, the other is free for the next task.
    static ControllableCharacter[] TwoEmployeesAt(float x, float z, string skills = "True=True=False=False")
    {
        // Both share the same skills and the wage of 9, with seeds 1 and 2.
        SaveEmployees("NPC_0=Max=1=" + skills + "=9", "NPC_1=Emma=2=" + skills + "=9");
        Start();
        Game.cashAmount = 1000;
        ControllableCharacter[] staff = Employees().ToArray();
        foreach (ControllableCharacter c in staff) c.transform.position = new Vector3(x, 0, z);
        return staff;
    }

    [Fact]
    public void EmployeesUnpackDeliveredCratesOntoTheShelf()
    {
        ControllableCharacter[] staff = TwoEmployeesAt(330, 8);
        Game.networkPlayer.SpawnDeliveryTruck(2, 0, 1, 0, 0, 0);
        // CrashCrate keeps a static list of crates present, which the waits below count.
        var crates = ArionDigital.CrashCrate.crashCrates;
        Assert.True(Host.RunUntil(() => crates.Count == 2, 35));
        Assert.True(Host.RunUntil(() => staff.Any(c => c.doingWhat == "Crashing Crate"), 20));
        Assert.True(Host.RunUntil(() => crates.Count == 0, 40));
        // The shelf counts that unpacking the delivered crates must produce.
        Assert.True(Host.RunUntil(() => Game.inMarketSodaCount == 2 && Game.inMarketSnackCount == 1, 5));
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeeServesACustomerAtTheTill()
    {
        SaveGame.Save("Upgrade_3", true);
        ControllableCharacter[] staff = TwoEmployeesAt(300, 3);
        MarketStall stall = Find<MarketStall>();
        // A soda is spawned on the server above the stall. OnTriggerEnter is then sent directly,
        // so stocking does not wait on physics.
        GameObject soda = Object.Instantiate(Scenes.GoodPrefab("Soda"), stall.transform.position + Vector3.up, Quaternion.identity);
        UnityEngine.Networking.NetworkServer.Spawn(soda);
        Host.Step();
        stall.gameObject.SendMessage("OnTriggerEnter", soda.GetComponent<Collider>());
        Assert.True(Host.RunUntil(() => Game.inMarketSodaCount == 1, 2));

        CashRegister till = CashRegister.instance;
        // Waits for a customer who is at the till, inside the market and holding exactly one item.
        Assert.True(Host.RunUntil(() => till.curCustomer && till.curCustomer.isInMarket && till.curCustomer.buyObjects.Count == 1, 40));
        Customer customer = till.curCustomer;
        DiscountManager.instance.OnDiscountChanged("20");
        // With the discount at "20", the expected total is 80 % of the basket; for example, a
        // basket of 10 pays 8.
        float cash = Game.cashAmount, total = customer.buyObjects.Values.Sum() * 0.8f;
        Assert.True(Host.RunUntil(() => staff.Any(c => c.doingWhat == "Market"), 5));
        Assert.True(Host.RunUntil(() => !till.curCustomer, 5));
        // Cash and total profit both rise by the discounted total, and the sold soda is destroyed.
        Assert.Equal(cash + total, Game.cashAmount, 3);
        Assert.Equal(total, Game.totalProfitAmount, 3);
        Assert.False(soda);
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeeWashesACarByHand()
    {
        ControllableCharacter[] staff = TwoEmployeesAt(402, 12, "False=False=True=False");
        Vehicle car = ArriveCar();
        Fuel(car, 0.4f, 0.6f);
        ManualWashArea area = ManualWashArea.instance;
        Assert.Same(car, area.curVehicle);
        Assert.True(Host.RunUntil(() => staff.Any(c => c.doingWhat == "Manual Wash"), 15));
        float cash = Game.cashAmount;
        Assert.True(Host.RunUntil(() => !area.curVehicle, 30));
        Assert.True(area.washed);
        Host.Step();
        // A hand wash pays 10.
        Assert.Equal(cash + 10, Game.cashAmount, 3);
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeePumpsACarsTyre()
    {
        ControllableCharacter[] staff = TwoEmployeesAt(392, 18, "False=False=False=False");
        Vehicle car = ArriveCar();
        Fuel(car, 0.6f, 1f);
        AirPump bay = Find<AirPump>();
        Assert.Same(car, bay.curVehicle);
        // Waits for the car's clone wheel before reading cash, so only the pump job's earnings are
        // measured.
        Assert.True(Host.RunUntil(() => car.cloneWheel, 10));
        float cash = Game.cashAmount;
        Assert.True(Host.RunUntil(() => staff.Any(c => c.doingWhat == "Pumping Wheel"), 10));
        Assert.True(Host.RunUntil(() => car.partRepaired, 15));
        Assert.True(Host.RunUntil(() => !bay.curVehicle, 10));
        Host.Step();
        Assert.True(Game.cashAmount > cash);
        AssertNoExceptions();
    }

    // Staff with the given skills by the given service; the player buys the area first.
    static ControllableCharacter[] StaffAtBoughtArea<T>(string skills, float x, float z) where T : Buy_Object
    {
        ControllableCharacter[] staff = TwoEmployeesAt(x, z, skills);
        T area = Find<T>();
        // 10000 in myCash means the purchase cannot be refused for lack of money; the assert that
        // follows checks it went through.
        Game.myCash = 10000;
        Interact(area);
        Assert.True(area.isBuyed);
        return staff;
    }

    [Fact]
    public void AnEmployeeRunsTheCarWash()
    {
        ControllableCharacter[] staff = StaffAtBoughtArea<Buy_WashArea>("False=False=True=False", 428, 12);
        Vehicle car = ArriveCar();
        Fuel(car, 0, 0.6f);
        CarWashMachine wash = CarWashMachine.instance;
        Assert.Same(car, wash.curVehicle);
        Assert.True(Host.RunUntil(() => staff.Any(c => c.doingWhat == "Wash"), 15));
        Assert.True(Host.RunUntil(() => wash.state, 10));
        float cash = Game.cashAmount;
        Assert.True(Host.RunUntil(() => !wash.curVehicle, 30));
        Host.Step();
        // The machine wash pays 35.
        Assert.Equal(cash + 35, Game.cashAmount, 3);
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeeChangesACarsWheelOnTheLift()
    {
        ControllableCharacter[] staff = StaffAtBoughtArea<Buy_LiftArea>("False=False=False=True", 377, 14);
        Vehicle car = ArriveCar();
        Fuel(car, 0.6f, 0.9f);
        VehicleLift lift = VehicleLift.instance;
        Assert.Same(car, lift.curVehicle);
        // This fuel setup sends the car to the lift for a wheel change, not a paint job.
        Assert.False(lift.taskIsPaint);
        Assert.True(Host.RunUntil(() => staff.Any(c => c.doingWhat == "Lift"), 15));
        Assert.True(Host.RunUntil(() => car.cloneWheel, 10));
        float cash = Game.cashAmount;
        Assert.True(Host.RunUntil(() => car.partRepaired, 20));
        Assert.True(Host.RunUntil(() => !lift.curVehicle, 100));
        Host.Step();
        Assert.True(Game.cashAmount > cash);
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeePaintsACarOnTheLift()
    {
        ControllableCharacter[] staff = StaffAtBoughtArea<Buy_LiftArea>("False=False=False=True", 377, 14);
        Vehicle car = ArriveCar();
        Fuel(car, 0.34f, 0.4f);
        VehicleLift lift = VehicleLift.instance;
        // This fuel setup makes the lift's task a paint job.
        Assert.True(lift.taskIsPaint);
        Assert.True(Host.RunUntil(() => staff.Any(c => c.doingWhat == "Paint"), 15));
        float cash = Game.cashAmount;
        Assert.True(Host.RunUntil(() => !lift.curVehicle, 90));
        Host.Step();
        Assert.True(Game.cashAmount > cash);
        Color painted = car.bodyMeshes[0].material.color;
        // The new body color must lie within a summed RGB distance of 0.15 of one of the game's
        // vehicle colors.
        Assert.Contains(Game.vehicleColors, c => Mathf.Abs(c.r - painted.r) + Mathf.Abs(c.g - painted.g) + Mathf.Abs(c.b - painted.b) < 0.15f);
        AssertNoExceptions();
    }

    [Fact]
    public void AnEmployeeBringsCoffeeToASeatedGuest()
    {
        ControllableCharacter[] staff = TwoEmployeesAt(710, 3, "False=False=False=False");
        Buy_Chair chair = Find<Buy_Chair>("CoffeeChair");
        Game.myCash = 1000;
        // The coffee machine and the chair are both bought before a guest can sit and order.
        Interact(Find<Buy_CoffeeMachine>());
        Interact(chair);
        Customer_WantCoffee guest = CoffeeGuest(chair);
        float cash = Game.cashAmount;

        Assert.True(Host.RunUntil(() => staff.Any(c => c.doingWhat == "Brings coffee"), 5));
        // Delivering the coffee pays 5 and clears the chair's order.
        Assert.True(Host.RunUntil(() => Game.cashAmount == cash + 5, 10));
        Assert.False(chair.wantCoffee);
        // Sending "Throw" to the guest must free the chair within 3.
        guest.SendMessage("Throw");
        Assert.True(Host.RunUntil(() => !chair.havePlayer, 3));
        AssertNoExceptions();
    }
}
