/*
 * End-to-end tests that drive a hosted game through fixed simulated time: each test may seed save
 * data before HostGame, brings a customer car in, performs the player actions for one service and
 * then advances time with Host.Run, Host.RunUntil and Host.Step while checking cash, fuel and
 * object state. Every RunUntil result is asserted true, so its condition must hold within the
 * limit given as its second argument. The service-bay tests capture the station cash after
 * fuelling and end in AssertServicePaid, which waits for the bay to release the car, checks the
 * payment and checks that the car drives off. InteractFrom places the player camera beside a part
 * before pressing Interact.
 */
using BayatGames.SaveGameFree;
using UnityEngine;
using Xunit;

public class FuelTests : GameTest
{
    // Looks at the target from the given side (for objects whose forward is not the way to them) and presses Interact.
    static void InteractFrom(Component target, Vector3 side)
    {
        Camera camera = Game.networkPlayer.myCamera;
        // Aims at the middle of the collider's bounds rather than at the transform's origin.
        Vector3 point = target.GetComponent<Collider>().bounds.center;
        // Side is normalized, so only its direction counts: (0,3,0) and (0,1,0) both put the
        // camera 1.2 units above the point.
        camera.transform.position = point + side.normalized * 1.2f;
        camera.transform.LookAt(point);
        Press(InputManager.instance.GetKey("Interact"));
        // Half a second of simulated time lets the interaction take effect before the caller
        // checks anything.
        Host.Run(0.5f);
    }

    // Runs until the car leaves its service and checks the station was paid for it.
    void AssertServicePaid(Vehicle car, float cash, System.Func<bool> done, float pay)
    {
        // done is polled for up to 20, independent of the pay amount.
        Assert.True(Host.RunUntil(done, 20));
        // One more step runs after done turns true, before the cash is read.
        Host.Step();
        // cash is the balance the caller captured after fuelling, so only this service's pay
        // counts; with precision 3, cash 100 and pay 35 must give 135.000.
        Assert.Equal(cash + pay, Game.cashAmount, 3);
        // Driving off means moving more than 2 units in one second of simulated time.
        Vector3 at = car.transform.position;
        Host.Run(1);
        Assert.True(Vector3.Distance(at, car.transform.position) > 2);
        AssertNoExceptions();
    }

    [Fact]
    public void AFuelledCarPaysTheStationFromThePumpAndDrivesOff()
    {
        HostGame();
        // Baseline cash; the pump payout must be added to it exactly once.
        float cash = Game.cashAmount;
        Vehicle car = ArriveCar();
        GasPoint point = VehicleSpawner.instance.gasPoints[0];
        // After ArriveCar the first gas point is in use and shares its pump with the car, whose
        // nozzle stays hidden until the player interacts.
        Assert.True(point.isInUse);
        Assert.Same(point.gasPump, car.gasPump);
        Assert.False(car.pumpObject.activeSelf);

        Interact(car);
        Assert.True(car.pumpObject.activeSelf);
        Assert.True(car.pumpRopeObject.activeSelf);
        // Interacting shows the nozzle and rope and turns the car's outline off.
        Assert.False(car.GetComponent<Outline>().enabled);
        Host.Run(2);
        // After 2 seconds the display reads a nonzero gallon amount and station fuel has dropped
        // below 100, but nothing is paid while fuelling goes on.
        Assert.EndsWith(" gal", car.gasPump.literTextMesh.text);
        Assert.NotEqual("0.0 gal", car.gasPump.literTextMesh.text);
        Assert.True(Game.totalFuel < 100);
        Assert.Equal(cash, Game.cashAmount);

        // Fuelling must finish within 30; the extra step lets the payment land before the checks.
        Assert.True(Host.RunUntil(() => car.goAway, 30));
        Host.Step();
        // On leaving, the payout (over 20) is added, the nozzle is hidden again, the display
        // resets to "0.0 gal" and the gas point is freed.
        Assert.True(car.payout > 20);
        Assert.Equal(cash + car.payout, Game.cashAmount, 3);
        Assert.False(car.pumpObject.activeSelf);
        Assert.Equal("0.0 gal", car.gasPump.literTextMesh.text);
        Assert.False(point.isInUse);
        Vector3 at = car.transform.position;
        Host.Run(1);
        Assert.True(Vector3.Distance(at, car.transform.position) > 2);
        AssertNoExceptions();
    }

    [Fact]
    public void WhenFuelRunsLowATankerIsOrderedAndUnloadedAtTheDepot()
    {
        // Saves are written before HostGame so the game starts from them: cash 1000, station fuel
        // 20, automatic ordering on.
        SaveGame.Save("Cash", 1000f);
        SaveGame.Save("Fuel", 20f);
        SaveGame.Save("AutoFuelOrder", true);
        HostGame();
        FuelDepo depo = FuelDepo.instance;
        // With no tanker at the depot, interacting leaves station fuel at 20.
        Interact(depo);
        Assert.Equal(20, Game.totalFuel);

        // The automatic order must be charged within 105: 80 units at 4.5 each, 1000 - 360 = 640,
        // which is enough to bring 20 up to 100.
        Assert.True(Host.RunUntil(() => Game.cashAmount < 1000, 105));
        Host.Step();
        Assert.Equal(1000 - 80 * 4.5f, Game.cashAmount, 3);
        // The depot holds the 80 ordered until the tanker arrives and is unloaded.
        Assert.Equal(80, depo.fuelAmount);
        // The tanker must appear within 31, then the depot must become interactable and outlined
        // within 10.
        Assert.True(Host.RunUntil(() => Find<FuelTruck>(), 31));
        Assert.True(Host.RunUntil(() => depo.canInteractable && depo.GetComponent<Outline>().enabled, 10));

        // Unloading adds the 80 to station fuel (20 + 80 = 100) and saves the new total under
        // "Fuel".
        Interact(depo);
        Assert.Equal(100, Game.totalFuel);
        Assert.Equal(100, SaveGame.Load<float>("Fuel"));
        // After unloading, the tanker leaves and the depot drops its reference to it.
        Assert.True(Host.RunUntil(() => !Find<FuelTruck>(), 15));
        Assert.Null(depo.fuelTruck);
        AssertNoExceptions();
    }

    [Fact]
    public void TheUnlockedCarWashWashesAFuelledCarOnceSwitchedOn()
    {
        HostGame();
        CarWashMachine wash = CarWashMachine.instance;
        // The wash is unlocked before the car arrives, so that after fuelling the car is sent to
        // it.
        wash.isUnlocked = true;
        Vehicle car = ArriveCar();
        Fuel(car, 0, 0.6f);
        Assert.Same(car, wash.curVehicle);
        Assert.True(Host.RunUntil(() => car.reachedToCarWash, 10));
        Host.Run(2);
        // Two more seconds bring the car to rest exactly at the wash entry.
        Assert.Equal(wash.enterPositionTransform.position, car.transform.position);

        // Cash is captured after the fuel payment so that only the wash's 35 is checked.
        float cash = Game.cashAmount;
        Interact(wash);
        // Switching the wash on starts its first particle system.
        Assert.True(wash.state);
        Assert.True(wash.particleSystems[0].isPlaying);
        AssertServicePaid(car, cash, () => !wash.curVehicle, 35);
        Assert.False(wash.state);
    }

    [Fact]
    public void TheHoseWashesAFuelledCarInTheManualWash()
    {
        NetworkPlayer player = HostGame();
        ManualWashArea area = ManualWashArea.instance;
        Vehicle car = ArriveCar();
        Fuel(car, 0.4f, 0.6f);
        Assert.Same(car, area.curVehicle);
        Assert.True(Host.RunUntil(() => car.reachedToCarWash, 10));

        // Taking the hose puts a Hose, with a HoseParticle child, under the player.
        Interact(Find<Item_Hose>());
        Hose hose = player.GetComponentInChildren<Hose>();
        Assert.NotNull(hose);
        HoseParticle water = hose.GetComponentInChildren<HoseParticle>();
        // 50 simulated water hits, 0.08 s apart (4 s in all), leave the progress bar at 50 and the
        // car still in the area; a second 50 complete the wash.
        for (int i = 0; i < 50; i++)
        {
            water.gameObject.SendMessage("OnParticleCollision", car.gameObject);
            Host.Run(0.08f);
        }
        Assert.Equal(50, UIManager.instance.hoseProgressBar.currentPercent);
        Assert.Same(car, area.curVehicle);
        // Cash is captured between the two halves, after the fuel was paid, so only the wash's 10
        // is checked.
        float cash = Game.cashAmount;
        for (int i = 0; i < 50; i++)
        {
            water.gameObject.SendMessage("OnParticleCollision", car.gameObject);
            Host.Run(0.08f);
        }
        AssertServicePaid(car, cash, () => !area.curVehicle, 10);
    }

    [Fact]
    public void OnTheLiftTheBrokenWheelComesOffAndTheNewOneGoesOn()
    {
        NetworkPlayer player = HostGame();
        VehicleLift lift = VehicleLift.instance;
        // The lift is unlocked before the car arrives; this Fuel range gives a wheel task, not
        // paint.
        lift.isUnlocked = true;
        Vehicle car = ArriveCar();
        Fuel(car, 0.6f, 0.9f);
        Assert.Same(car, lift.curVehicle);
        Assert.False(lift.taskIsPaint);
        float cash = Game.cashAmount;
        Assert.True(Host.RunUntil(() => car.reachedToCarLift, 10));
        Host.Run(2);
        // No wheel has been cloned before the lift is switched on.
        Assert.Null(car.cloneWheel);
        Assert.Equal(cash, Game.cashAmount); // the fuel was paid once, at the pump
        Assert.Same(car, lift.curVehicle);

        Interact(lift);
        Assert.True(lift.state);
        // Switching the lift on must produce the wheel clone within 5 and raise the car above y =
        // 1.
        Assert.True(Host.RunUntil(() => car.cloneWheel, 5));
        Assert.True(car.transform.position.y > 1);
        RepariableWheel broken = car.cloneWheel.GetComponent<RepariableWheel>();
        // The side is the car-to-wheel offset, so the camera sits outboard of the wheel and looks
        // back at it.
        InteractFrom(broken, broken.transform.position - car.transform.position);
        Assert.True(Host.RunUntil(() => car.wheelCompleted, 2));
        // Interacting with the car before a new wheel is carried does not complete the repair.
        Interact(car);
        Assert.False(car.partRepaired);

        // Picking up the new wheel sets hadWheel; two steps pass before the car accepts
        // interaction and takes the wheel.
        Interact(Find<Item_Wheel>());
        Assert.True(player.controllableCharacter.hadWheel);
        Host.Step(2);
        Assert.True(car.canInteractable);
        Interact(car);
        Assert.False(player.controllableCharacter.hadWheel);
        Assert.True(Host.RunUntil(() => car.partRepaired, 2));
        // broken must test false, that is, the old wheel object has been destroyed.
        Assert.False(broken);
        // The lift pays 95 for the wheel change.
        AssertServicePaid(car, cash, () => !lift.curVehicle, 95);
    }

    [Fact]
    public void TheTyrePumpPumpsAFuelledCarsTyre()
    {
        HostGame();
        AirPump bay = Find<AirPump>();
        Vehicle car = ArriveCar();
        Fuel(car, 0.6f, 1f);
        Assert.Same(car, bay.curVehicle);
        Assert.True(Host.RunUntil(() => car.cloneWheel, 10));
        Assert.Equal(bay.vehiclePositionTransform.position, car.transform.position);

        float cash = Game.cashAmount;
        PumpableWheel pump = car.cloneWheel.GetComponent<PumpableWheel>();
        Assert.Same(car, pump.vehicle);
        // Up plus the car-to-wheel offset puts the camera above and outboard of the tyre; a single
        // interaction marks the part repaired.
        InteractFrom(pump, Vector3.up + pump.transform.position - car.transform.position);
        Assert.True(car.partRepaired);
        AssertServicePaid(car, cash, () => !bay.curVehicle, 10);
        // The pumped wheel object is destroyed, and the car itself is gone within 15 of leaving.
        Assert.False(pump);
        Assert.True(Host.RunUntil(() => !car, 15));
    }

    [Fact]
    public void TheSprayGunPaintsAFuelledCarOnTheLift()
    {
        NetworkPlayer player = HostGame();
        VehicleLift lift = VehicleLift.instance;
        lift.isUnlocked = true;
        Vehicle car = ArriveCar();
        // This Fuel range makes the lift task paint, asserted on the next line.
        Fuel(car, 0.34f, 0.4f);
        Assert.True(lift.taskIsPaint);
        Assert.True(Host.RunUntil(() => car.reachedToCarLift, 10));
        Host.Step();
        float cash = Game.cashAmount;
        Interact(lift);
        Assert.True(Host.RunUntil(() => car.paintable, 5));

        Interact(Find<Item_Spray>());
        PaintCollision spray = player.GetComponentInChildren<PaintCollision>();
        Assert.NotNull(spray);
        // Each polled step sends one spray hit, until the car is no longer paintable or 10 runs
        // out.
        Assert.True(Host.RunUntil(() =>
        {
            spray.gameObject.SendMessage("OnParticleCollision", car.gameObject);
            return !car.paintable;
        }, 10));
        // The paint check sums the absolute RGB differences, so under 0.15 allows about 0.05 per
        // channel.
        Color painted = car.bodyMeshes[0].material.color, gun = spray.painter.color;
        Assert.True(Mathf.Abs(painted.r - gun.r) + Mathf.Abs(painted.g - gun.g) + Mathf.Abs(painted.b - gun.b) < 0.15f);
        AssertServicePaid(car, cash, () => !lift.curVehicle, 80);
    }

    [Fact]
    public void TheWiperCleansTheWindowsOfACarAtThePumpForATip()
    {
        NetworkPlayer player = HostGame();
        Vehicle car = ArriveCar();
        // Windows start dirty at alpha 234/255, about 0.918.
        Assert.All(car.windowMeshes, w => Assert.Equal(234f / 255f, w.material.color.a, 3));
        Interact(Find<Item_WindshieldWiper>());
        Assert.NotNull(player.GetComponentInChildren<Cleanin_Object_Mop>());
        // The tip is checked on Game.myCash, not on Game.cashAmount.
        float purse = Game.myCash;

        Transform window = car.windowMeshes[0].transform;
        // The camera sits 1.5 units ahead of the car along its forward, looking at the first
        // window.
        player.myCamera.transform.position = window.position + car.transform.forward * 1.5f;
        player.myCamera.transform.LookAt(window.position);
        // Left mouse is held down until the car is cleaned, then released.
        Input.SetKey(KeyCode.Mouse0, true);
        Assert.True(Host.RunUntil(() => car.cleaned, 10));
        Input.SetKey(KeyCode.Mouse0, false);
        // A cleaned window's alpha has dropped to 0.35 or less, and the tip lies between 1 and 5.
        Assert.True(car.windowMeshes[0].material.color.a <= 0.35f);
        Assert.InRange(Game.myCash - purse, 1, 5);
        AssertNoExceptions();
    }

    [Fact]
    public void CarsTakeOnlyGasPointsOfBoughtAreasAndOnlyAStandingCarTakesThePump()
    {
        // 1500 in cash covers the 1000 the gas area purchase costs below.
        SaveGame.Save("Cash", 1500f);
        HostGame();
        Vehicle first = null;
        // List.Find with an always-true match yields the first customer car or null; the
        // assignment keeps it in first, and the wait ends once it is non-null.
        Assert.True(Host.RunUntil(() => first = CustomerCars().Find(v => true), 10));
        // Interacting with the car while it is still driving in starts no fuelling.
        Interact(first);
        Assert.False(first.pumpObject.activeSelf);
        Assert.False(first.gasFilling);
        // ArriveCar returns the same car, which then stands within 0.15 of the first gas point.
        Assert.Same(first, ArriveCar());
        Assert.True(Vector3.Distance(VehicleSpawner.instance.gasPoints[0].positionTransform.position, first.transform.position) < 0.15f);

        // While only the first gas point's area is owned, no second car comes in over two spawn
        // intervals.
        Host.Run(2 * VehicleSpawner.instance.spawnInterval);
        Assert.Single(CustomerCars());
        // Buying the area takes 1000: 1500 - 1000 = 500.
        Interact(Find<Buy_GasArea>());
        Assert.Equal(500, Game.cashAmount);
        Assert.False(VehicleToStationTrigger.instance.stationPaths[1].exists);
        // After the purchase a second car arrives and takes the second gas point.
        Vehicle second = ArriveCar(2);
        Assert.Same(VehicleSpawner.instance.gasPoints[1], second.gasPoint);
        Assert.True(Vector3.Distance(second.gasPoint.positionTransform.position, second.transform.position) < 0.15f);
        AssertNoExceptions();
    }

    [Fact]
    public void WithoutStationFuelThePumpStopsUntilATankerOrderedOnTheComputerIsUnloaded()
    {
        // Station fuel of 1 runs out almost at once, and cash of 500 pays for an order of 100.
        SaveGame.Save("Cash", 500f);
        SaveGame.Save("Fuel", 1f);
        HostGame();
        Vehicle car = ArriveCar();
        Interact(car);
        // With no fuel the payout stops growing between 3 s and 6 s, the car does not leave and a
        // "No Fuel" notification is logged.
        Host.Run(3);
        float payout = car.payout;
        Host.Run(3);
        Assert.Equal(payout, car.payout);
        Assert.False(car.goAway);
        Assert.True(Game.totalFuel <= 0.1f);
        Assert.Contains("Notification: No Fuel", log.ToString());

        ComputerPanel pc = OpenComputer("Fuel");
        pc.fuelSlider.value = 100;
        // Ordering 100 costs 450 (100 at 4.5), so 500 - 450 = 50.
        Click(pc, "Fuel/Order");
        Assert.Equal(50, Game.cashAmount, 3);
        Host.Run(1);
        // A second click while the first order is pending charges nothing more.
        Click(pc, "Fuel/Order");
        Assert.Equal(50, Game.cashAmount, 3);
        Assert.True(Host.RunUntil(() => Find<FuelTruck>(), 31));
        Assert.True(Host.RunUntil(() => FuelDepo.instance.canInteractable, 10));
        Interact(FuelDepo.instance);
        Assert.True(Game.totalFuel > 99);
        // Once the tanker is unloaded, fuelling resumes and the car leaves within 30.
        Assert.True(Host.RunUntil(() => car.goAway, 30));
        Host.Step();
        // The payout is added to the 50 left after the order, and the car has used some of the new
        // fuel.
        Assert.Equal(50 + car.payout, Game.cashAmount, 3);
        Assert.True(Game.totalFuel < 99);
        AssertNoExceptions();
    }
}
