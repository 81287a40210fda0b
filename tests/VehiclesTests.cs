/*
 * Drives the vehicles through xUnit scenarios in a hosted game. Each test hosts a game, finds
 * scene objects by type and name, and feeds input through Interact, Press, Click and the Vertical
 * axis. It advances the clock with Host.Run or Host.Step, then asserts on components, cash, saved
 * keys and notices. Drive and Leave hold the input steps the seated tests share, and AssertTuned
 * holds the tuning checks run both before and after a Restart. Every test ends with
 * AssertNoExceptions after its own checks.
 */
using System.Linq;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehiclesTests : GameTest
{
    // Holds the throttle (the "Vertical" axis) for the given time.
    static void Drive(float throttle, float seconds)
    {
        Input.SetAxis("Vertical", throttle);
        Host.Run(seconds);
        // Putting the axis back to 0 matters for later steps. Without it every later Host.Run
        // would keep driving, and the position checks that follow Leave or the tuning shop would
        // no longer hold.
        Input.SetAxis("Vertical", 0);
    }

    // The Interact key pressed while seated leaves the vehicle.
    static void Leave()
    {
        Press(InputManager.instance.GetKey("Interact"));
        // Gives the game half a second of frames after the key press before the caller asserts on
        // the seat and the player.
        Host.Run(0.5f);
    }

    [Fact]
    public void ABoughtCarIsEnteredDrivenAndLeftWithTheDriverDressedLikeThePlayer()
    {
        // Saved before HostGame so the player starts with this look. The seat checks below expect
        // driverModels[1] to show, with its hairObjects[2] shown and hairObjects[0] hidden,
        // matching Gender 1 and hairIndex 2.
        SaveGame.Save("Gender", 1);
        SaveGame.Save("hairIndex", 2);
        NetworkPlayer player = HostGame();
        BuyVehicle car = Find<BuyVehicle>("Car");
        VehicleEnter seat = car.GetComponent<VehicleEnter>();
        NewCarController controller = car.GetComponent<NewCarController>();
        CustomizableCharacter[] drivers = car.GetComponent<VehiclePlayer>().driverModels;
        // Read before buying so the price can be checked as a difference: the first Interact is
        // expected to take 80.
        float cash = Game.myCash;

        // The first Interact on an unbought car buys it rather than entering. It stores a true
        // flag under "Vehicle_" plus the car's position string and enables the controller.
        Interact(car);
        Assert.Equal(cash - 80, Game.myCash);
        Assert.True(SaveGame.Load<bool>("Vehicle_" + GameManager.Vector3ToString(car.transform.position)));
        Assert.True(controller.enabled);
        // Another player drove it before and left it where it stands.
        SecondPlayer().GetComponent<RigidbodyPickUp>().SetRigidbodyPosition(seat.netId, car.transform.position, car.transform.rotation, false);

        // The second Interact seats the player. It shows the vehicle HUD, the vehicle camera and
        // the passenger object, and switches the driver model to the saved gender.
        Interact(car);
        Assert.True(seat.haveDriver);
        Assert.True(UIManager.instance.vehicleHudObject.activeSelf);
        Assert.True(seat.vehicleCamObject.activeSelf);
        Assert.True(controller.passengerObject.activeSelf);
        Assert.False(drivers[0].gameObject.activeSelf);
        Assert.True(drivers[1].gameObject.activeSelf);
        Assert.True(drivers[1].hairObjects[2].activeSelf);
        Assert.False(drivers[1].hairObjects[0].activeSelf);

        // One second at full throttle is expected to carry the car to z 12, to one decimal place.
        // The player's z must match it to the whole unit, so the player rides along.
        Drive(1, 1);
        Assert.Equal(12, car.transform.position.z, 1);
        Assert.Equal(car.transform.position.z, player.transform.position.z, 0);

        Leave();
        Assert.False(seat.haveDriver);
        Assert.False(controller.isUsing);
        Assert.False(controller.passengerObject.activeSelf);
        Assert.False(drivers[1].gameObject.activeSelf);
        Assert.False(seat.vehicleCamObject.activeSelf);
        // On leaving, the player is expected at the car's position moved by (-3, 1, 0), with the
        // CharacterController back on.
        Assert.Equal(car.transform.position + new Vector3(-3, 1, 0), player.transform.position);
        Assert.True(player.GetComponent<CharacterController>().enabled);
        // Throttle with nobody seated must not move the car: z stays at the 12 reached earlier.
        Drive(1, 0.5f);
        Assert.Equal(12, car.transform.position.z, 1);
        AssertNoExceptions();
    }

    [Fact]
    public void AVehicleIsRefusedWithoutTheCashIsReenteredOnlyAfterAPauseAndComesBackBoughtAfterARestart()
    {
        // A purse of 70 is 10 short of the car's 80, so both Interacts below are refused. Each
        // refusal adds one notice, hence the count of 2.
        SavePurse(70);
        HostGame();
        WaitForNotices();
        BuyVehicle car = Find<BuyVehicle>("Car");
        VehicleEnter seat = car.GetComponent<VehicleEnter>();

        Interact(car);
        Interact(car);
        Assert.Equal(70, Game.myCash);
        Assert.True(car.canInteractable);
        Assert.False(seat.haveDriver);
        Assert.Equal(2, Noticed("You need 80$ to do this."));

        // Brings the purse to 100, so buying now leaves 20.
        Game.networkPlayer.OnAddCashToMe(30); // earned elsewhere
        Interact(car);
        Assert.Equal(20, Game.myCash);
        Interact(car);
        Drive(1, 0.5f);
        Leave();
        // Entering again right after Leave is refused with a single wait notice.
        Interact(car);
        Assert.False(seat.haveDriver);
        Assert.Equal(1, Noticed("Wait a moment before using the vehicle again."));

        // After a restart the purchase and the cash survive. canInteractable is false for a bought
        // car, and the car is expected back at (500, 0, -10). The first Interact seats the player
        // at once, so the re-entry wait does not carry over the restart, and nothing more is
        // charged.
        Restart();
        car = Find<BuyVehicle>("Car");
        Assert.Equal(20, Game.myCash);
        Assert.False(car.canInteractable);
        Assert.Equal(new Vector3(500, 0, -10), car.transform.position);
        Interact(car);
        Assert.True(car.GetComponent<VehicleEnter>().haveDriver);
        Assert.Equal(20, Game.myCash);
        AssertNoExceptions();
    }

    [Fact]
    public void TheDeathAreaPutsAVehicleBackOnceItsDriverHasBeenInForFourSeconds()
    {
        NetworkPlayer player = HostGame();
        BuyVehicle car = Find<BuyVehicle>("Car");
        DeathArea water = Find<DeathArea>();
        Vector3 start = car.transform.position;
        Interact(car);
        Interact(car);

        // Reversing at full throttle for 1.7 s is expected to put the car at z -20.4.
        Drive(-1, 1.7f);
        // The trigger messages are sent by hand instead of relying on physics overlaps. Entering
        // the area alone leaves the car where it is.
        water.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Assert.Equal(-20.4f, car.transform.position.z, 1);

        // Only the stay message sent after two more seconds with the driver aboard returns the car
        // to its start.
        Host.Run(2);
        water.SendMessage("OnTriggerStay", car.GetComponent<Collider>());
        Assert.Equal(start, car.transform.position);
        // The player is expected at the car's start one frame after the car itself is moved there.
        Host.Step();
        Assert.Equal(start, player.transform.position);
        AssertNoExceptions();
    }

    [Fact]
    public void TheForkliftDrivesTheBusDriverSwitchesTheDoorsAndTheBikeTakesTheBikeCamera()
    {
        // 200 covers buying the forklift and the bus in the same game.
        SavePurse(200);
        HostGame();
        BuyVehicle fork = Find<BuyVehicle>("Forklift");
        Interact(fork);
        Interact(fork);
        Drive(1, 1);
        // The same second at full throttle carries the forklift only to z 5, against the car's 12.
        Assert.Equal(5, fork.transform.position.z, 1);
        Leave();

        BuyVehicle bus = Find<BuyVehicle>("Bus");
        Transform door = bus.GetComponent<BusControl>().doors[0];
        Interact(bus);
        Interact(bus);
        Assert.True(bus.GetComponent<VehicleFree>().isUsing);
        // The left mouse button toggles the bus's first door: open at a local yaw of 90, closed
        // again at 0.
        Press(KeyCode.Mouse0);
        Assert.Equal(90, door.localEulerAngles.y, 1);
        Press(KeyCode.Mouse0);
        Assert.Equal(0, door.localEulerAngles.y, 1);
        Leave();
        Assert.False(bus.GetComponent<VehicleFree>().isUsing);

        VehicleEnter bike = Find<VehicleEnter>("Bike");
        BikeCamera camera = bike.vehicleCamObject.GetComponent<BikeCamera>();
        // The bike needs no purchase. A single Interact on its VehicleEnter seats the player and
        // enables both bike components.
        Interact(bike);
        Assert.True(bike.GetComponent<BikeControl>().enabled);
        Assert.True(bike.GetComponent<bicycle_code>().enabled);
        // Clicking the button on the bike's canvas hands control to the bike. It sets the bike
        // camera's target to the bike and turns on activeControl.
        Click(bike.vehicleCanvasObject.GetComponentInChildren<Button>());
        Assert.Same(bike.transform, camera.target);
        Assert.True(bike.GetComponent<BikeControl>().activeControl);
        Leave();
        Assert.False(bike.GetComponent<BikeControl>().enabled);
        Assert.False(bike.vehicleCanvasObject.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void TheTuningShopPaintsAndFitsPartsThatAreSavedAndComeBackAfterARestart()
    {
        HostGame();
        BuyVehicle car = Find<BuyVehicle>("Car");
        Interact(car);
        Interact(car);
        // Two and a half seconds at full throttle bring the car to the tuning area, whose trigger
        // enter opens the shop.
        Drive(1, 2.5f);
        Find<ModificationArea>().SendMessage("OnTriggerEnter", car.GetComponent<Collider>());

        ModificationUI shop = ModificationUI.instance;
        Assert.True(shop.gameObject.activeSelf);
        // Each content list is expected to hold three entries, and the spoiler list names its
        // third entry "Spoiler1". So a part list's child n stands for part n-1, and child 0 for
        // none, as AssertTuned checks.
        Assert.Equal(3, shop.paintContent.childCount);
        Assert.Equal(Color.red, shop.paintContent.GetChild(1).GetComponent<UIContent>().image.color);
        Assert.Equal(3, shop.spoilerContent.childCount);
        Assert.Equal("Spoiler1", shop.spoilerContent.GetChild(2).GetComponent<UIContent>().nameText.text);
        Click(shop.paintContent.GetChild(1));
        Click(shop.spoilerContent.GetChild(2));
        Click(shop.roofScoopContent.GetChild(1));
        Click(shop.exhaustContent.GetChild(2));
        Click(shop.rimContent.GetChild(1));
        AssertTuned(car.GetComponent<Modification>());
        // Closing the shop also clears the static isInsideModification flag, which must be false
        // before Leave.
        Click(shop, "Close");
        Assert.False(shop.gameObject.activeSelf);
        Assert.False(Modification.isInsideModification);
        Leave();
        Assert.False(car.GetComponent<VehicleEnter>().haveDriver);

        // The paint and parts must come back from saved data after the restart, checked on the
        // freshly found car.
        Restart();
        AssertTuned(Find<Modification>("Car"));
        AssertNoExceptions();
    }

    /// <summary>
    /// Checks the car's tuning as the clicks above leave it. The paint is red on the first material
    /// of the first renderer. Each part list has two parts, and only the part picked is shown:
    /// spoiler child 2 shows parts[1], roof scoop child 1 shows parts[0], exhaust child 2 shows
    /// parts[1] and rim child 1 shows parts[0].
    /// </summary>
    static void AssertTuned(Modification car)
    {
        Assert.Equal(Color.red, car.modificationPaint.meshRenderers[0].meshRenderer.materials[0].color);
        Assert.Equal(new[] { false, true }, car.spoilers.parts.Select(p => p.obj[0].activeSelf));
        Assert.Equal(new[] { true, false }, car.roofScoops.parts.Select(p => p.obj[0].activeSelf));
        Assert.Equal(new[] { false, true }, car.exhausts.parts.Select(p => p.obj[0].activeSelf));
        Assert.Equal(new[] { true, false }, car.rims.parts.Select(p => p.obj[0].activeSelf));
    }

    [Fact]
    public void TheTuningShopTakesOnlyADrivenCarKeepsItsDriverAndOpensAgainOnlyAfterTheCarLeft()
    {
        HostGame();
        BuyVehicle car = Find<BuyVehicle>("Car");
        ModificationArea area = Find<ModificationArea>();
        ModificationUI shop = ModificationUI.instance;
        // This first Interact only buys the car, so the trigger enter below finds no driver and
        // the shop stays shut.
        Interact(car);
        area.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Assert.False(shop.gameObject.activeSelf);

        Interact(car);
        area.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Assert.True(shop.gameObject.activeSelf);
        Assert.True(area.cameraObject.activeSelf);
        // Leaving while the shop is open is expected to keep the driver seated.
        Leave();
        Assert.True(car.GetComponent<VehicleEnter>().haveDriver);
        Click(shop.spoilerContent.GetChild(1));
        // Child 0 of a part list removes the part: after picking a spoiler, every spoiler is
        // hidden again.
        Click(shop.spoilerContent.GetChild(0));
        Assert.All(car.GetComponent<Modification>().spoilers.parts, p => Assert.False(p.obj[0].activeSelf));

        Click(shop, "Close");
        // Entering again without having left the area does not reopen the shop.
        area.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Assert.False(shop.gameObject.activeSelf);
        // Driving out for a second and back for a second counts as having left, so the next
        // trigger enter reopens the shop.
        Drive(1, 1);
        Drive(-1, 1);
        area.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Assert.True(shop.gameObject.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void TheTowTrucksHookAttachesOnlyACarWithinReachReleasesItAndNotAgainWithinTwoAndAHalfSeconds()
    {
        // 200 covers buying the tow truck.
        SavePurse(200);
        HostGame();
        BuyVehicle truck = Find<BuyVehicle>("TowTruck");
        TowTruckController tow = truck.GetComponent<TowTruckController>();
        Rigidbody van = Find<VehicleFree>("Van").rb;
        Interact(truck);
        Interact(truck);

        // The van starts within the hook's reach. One press hooks it to the joint and turns the
        // hand to a pitch of 110 degrees, checked within 0.1 degree.
        Press(KeyCode.Mouse0);
        Assert.True(tow.state);
        Assert.Same(van, tow.joint.connectedBody);
        Assert.True(Quaternion.Angle(Quaternion.Euler(110, 0, 0), tow.truckHand.localRotation) < 0.1f);
        // A second press releases the van and returns the hand to identity.
        Press(KeyCode.Mouse0);
        Assert.False(tow.state);
        Assert.Null(tow.joint.connectedBody);
        Assert.Equal(Quaternion.identity, tow.truckHand.localRotation);

        // Waits out the 2.5 s after a release during which the hook will not attach again. Driving
        // half a second forward then puts the van out of reach.
        Host.Run(2.5f);
        Drive(1, 0.5f);

        // Lowered out of reach, the hook stays down with nothing connected. It catches the van
        // only once the truck backs within reach.
        Press(KeyCode.Mouse0);
        Host.Run(1);
        Assert.True(tow.state);
        Assert.Null(tow.joint.connectedBody);
        Drive(-1, 0.5f); // backs up to the van
        Assert.Same(van, tow.joint.connectedBody);

        // Release and lower at once: within 2.5 s of the release the lowered hook does not catch
        // the van, even in reach. After the wait it does.
        Press(KeyCode.Mouse0);
        Press(KeyCode.Mouse0);
        Assert.Null(tow.joint.connectedBody);
        Host.Run(2.5f);
        Assert.Same(van, tow.joint.connectedBody);
        AssertNoExceptions();
    }

    // The walk animation's root motion (the engine's part): the walker goes forward while "Move" is on.
    static void Walk(NonInteractablePeople walker)
    {
        // Moves the walker 1.5 units per second of frame time along its facing while the
        // animator's "Move" flag is set, then steps one frame.
        if (walker.GetComponent<Animator>().GetBool("Move"))
            walker.transform.position += walker.transform.forward * 1.5f * Host.frameTime;
        Host.Step();
    }

    [Fact]
    public void AmbientTrafficAndPeopleLoopTheirWaypoints()
    {
        HostGame();
        NonInteractableVehicle car = Find<NonInteractableVehicle>();
        NonInteractablePeople walker = Find<NonInteractablePeople>();
        // Each list starts with the current waypoint index and gets an entry only when the index
        // changes, so a list records the order of waypoints visited.
        var carVisits = new System.Collections.Generic.List<int> { car.index };
        var walkerVisits = new System.Collections.Generic.List<int> { walker.index };
        bool paused = false;
        Assert.True(Host.RunUntil(() =>
        {
            Walk(walker);
            if (car.index != carVisits[^1]) carVisits.Add(car.index);
            if (walker.index != walkerVisits[^1]) walkerVisits.Add(walker.index);
            paused |= !walker.GetComponent<Animator>().GetBool("Move");
            return carVisits.Count > 5 && walkerVisits.Count > 5;
        }, 40));
        // Every change must move to the next of four waypoints, wrapping from 3 back to 0. A skip
        // or a step back fails.
        foreach (var visits in new[] { carVisits, walkerVisits })
            for (int i = 1; i < visits.Count; i++)
                Assert.Equal((visits[i - 1] + 1) % 4, visits[i]);
        // The walker must have stopped at least once along its loop, seen as a frame with "Move"
        // off.
        Assert.True(paused);
        AssertNoExceptions();
    }

    [Fact]
    public void ThePolicePutsStuckTrafficBackOnItsRoadAtMostOnceInTenSeconds()
    {
        HostGame();
        TrafficCar traffic = Find<TrafficCar>("TrafficCar");
        Police police = Find<Police>();
        Transform road = Find<FCGWaypointsContainer>("TrafficRoad").transform;
        // The first request comes after ten seconds of game time, the span the test name gives for
        // the police.
        Host.RunUntil(() => Time.time > 10);
        traffic.Init(road.gameObject); // the spawner's part: the car is sent along its road
        Host.Run(0.5f);
        traffic.transform.position = new Vector3(620, 0, 60); // a crash (physics' part) throws it off the road

        // Looks at the officer and presses Interact, so the car is expected back at the first
        // waypoint of its road at once.
        LookAt(police);
        Press(InputManager.instance.GetKey("Interact"));
        Assert.Equal(road.GetChild(0).position, traffic.transform.position);
        Host.Step();
        // A frame later the screen fader's image is expected to be over 0.3 opaque.
        Assert.True(ScreenFader.instance.fadeImage.color.a > 0.3f);

        Host.Run(2);
        traffic.transform.position = new Vector3(620, 0, 60);
        // Two seconds later, well within ten, a second request leaves the thrown car off the road.
        Interact(police);
        Assert.True(traffic.transform.position.z > 50);
        AssertNoExceptions();
    }
}
