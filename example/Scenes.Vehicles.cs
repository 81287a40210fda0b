// Own vehicles, the tuning shop, the tow truck, ambient traffic and the police (region x = 500).
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// One row prefab that the tuning shop uses for paints, spoilers, roof scoops, exhausts and
    /// rims.
    /// </summary>
    static GameObject modificationRowPrefab;

    static partial void MakeVehiclesPrefabs()
    {
        UIContent row = MenuRow("ModificationRow");
        row.gameObject.AddComponent<Button>().onClick.AddListener(row.OnClick);
        modificationRowPrefab = row.gameObject;
    }

    static partial void BuildVehicles()
    {
        // The car costs 80 and returns to CarHome, 10 units in front of it.
        BuyVehicle car = OwnVehicle("Car", 500, 80);
        car.homePositionTransform = At(New("CarHome").transform, 500, 0, -10);
        NewCarController carController = car.gameObject.AddComponent<NewCarController>();
        // The controller and the passenger start off.
        carController.enabled = false;
        carController.passengerObject = New("Passenger", car.transform);
        carController.passengerObject.SetActive(false);
        // Two driver looks, both hidden at first.
        car.gameObject.AddComponent<VehiclePlayer>().driverModels = new[] { Driver("DriverMan", car.transform), Driver("DriverWoman", car.transform) };
        car.gameObject.AddComponent<Restartable>();
        Modification modification = car.gameObject.AddComponent<Modification>();
        // One body mesh painted with any of three colours.
        modification.modificationPaint = new ModificationPaint
        {
            meshRenderers = new[] { new ModificationPaintMesh { meshRenderer = New<MeshRenderer>("Body", car.transform) } },
            colors = new[] { Color.white, Color.red, Color.blue }
        };
        // Each part list has two hidden variants, e.g. "Spoiler0" and "Spoiler1".
        modification.spoilers = Parts(car.transform, "Spoiler");
        modification.roofScoops = Parts(car.transform, "RoofScoop");
        modification.exhausts = Parts(car.transform, "Exhaust");
        modification.rims = Parts(car.transform, "Rim");

        OwnVehicle("Forklift", 510, 50).gameObject.AddComponent<ForkController>().enabled = false;
        BuyVehicle bus = OwnVehicle("Bus", 520, 60);
        bus.gameObject.AddComponent<VehicleFree>().enabled = false;
        bus.gameObject.AddComponent<BusControl>().doors = new[] { New("Door", bus.transform).transform };
        BuyVehicle tow = OwnVehicle("TowTruck", 530, 70);
        tow.gameObject.AddComponent<VehicleFree>().enabled = false;
        TowTruckController hook = tow.gameObject.AddComponent<TowTruckController>();
        hook.truckHand = New("Hand", tow.transform).transform;
        hook.truckHand.localPosition = new Vector3(0, 0, -2);
        hook.joint = New<FixedJoint>("Hook", hook.truckHand);
        // The van shares x = 530 with the tow truck, four units toward -z.
        OwnVehicle("Van", 530, 60, -4).gameObject.AddComponent<VehicleFree>().enabled = false;

        // The bike goes straight to Seat, so it has no BuyVehicle and no cost. It is the only seat
        // that stays interactable.
        VehicleEnter bike = Seat(New("Bike"), 540, 0);
        bike.canInteractable = true;
        bike.gameObject.AddComponent<BikeControl>().enabled = false;
        bike.gameObject.AddComponent<bicycle_code>().enabled = false;
        BikeSwitch bikes = New<BikeSwitch>("BikeSwitch");
        // The bike is index 0 of Bikes, which the HUD's "Bike0" button activates.
        bikes.Bikes = new[] { bike.transform };
        bikes.MyCamera = bike.vehicleCamObject.transform;
        bike.vehicleCamObject.AddComponent<BikeCamera>();
        bike.vehicleCanvasObject = New("BikeHud", canvas);
        bike.vehicleCanvasObject.SetActive(false);
        New<Button>("Bike0", bike.vehicleCanvasObject.transform).onClick.AddListener(() => bikes.CurrentBikeActive(0));

        // A trigger three units below ground.
        At(New<DeathArea>("DeathArea").transform, 500, -3, -20).gameObject.AddComponent<BoxCollider>().isTrigger = true;

        ModificationArea area = New<ModificationArea>("ModificationArea");
        At(area.transform, 500, 0, 30).gameObject.AddComponent<BoxCollider>().isTrigger = true;
        area.cameraObject = New<Camera>("ModificationCamera", area.transform).gameObject;
        area.cameraObject.SetActive(false);
        ModificationUI shop = New<ModificationUI>("ModificationUI", canvas);
        // All five lists share the one row prefab.
        shop.paintUIObject = shop.spoilerUIObject = shop.roofScoopUIObject = shop.exhaustUIObject = shop.rimUIObject = modificationRowPrefab;
        shop.paintContent = New("Paints", shop.transform).transform;
        shop.spoilerContent = New("Spoilers", shop.transform).transform;
        shop.roofScoopContent = New("RoofScoops", shop.transform).transform;
        shop.exhaustContent = New("Exhausts", shop.transform).transform;
        shop.rimContent = New("Rims", shop.transform).transform;
        New<Button>("Close", shop.transform).onClick.AddListener(shop.OnClickClose);

        // Ambient traffic and people, and the traffic that the police puts back on its road.
        GameObject ambientCar = New("AmbientCar");
        At(ambientCar.transform, 560, 0, 20).gameObject.AddComponent<NetworkIdentity>();
        // The agent starts disabled.
        ambientCar.AddComponent<NavMeshAgent>().enabled = false;
        NonInteractableVehicle ambient = ambientCar.AddComponent<NonInteractableVehicle>();
        ambient.mesh = New<MeshRenderer>("Body", ambient.transform);
        // GetComponentsInChildren includes the root transform first, so [1..] keeps only the four
        // waypoints; the walker's path below is cut the same way.
        ambient.waypointTransforms = Path("AmbientRoad", 560, 20, 562, 20, 562, 22, 560, 22).GetComponentsInChildren<Transform>()[1..];
        Animator walker = New<Animator>("Walker");
        walker.SetBool("Move", true); // its controller starts walking
        walker.gameObject.AddComponent<NonInteractablePeople>().waypointTransforms = Path("Sidewalk", 570, 20, 571.5f, 20, 571.5f, 21.5f, 570, 21.5f).GetComponentsInChildren<Transform>()[1..];
        // Placed by position directly, not through At.
        Net<Police>("Police").transform.position = new Vector3(580, 0, 0);
        Vehicle traffic = Net<Vehicle>("TrafficCar");
        traffic.canColor = false;
        At(traffic.transform, 590, 0, 0).gameObject.AddComponent<Rigidbody>();
        traffic.gameObject.AddComponent<TrafficCar>().mRayC = traffic.transform;
        Path("TrafficRoad", 590, 20, 600, 20, 600, 30, 590, 30);
    }

    // A vehicle for sale: its BuyVehicle first, then the seat that buying unlocks.
    static BuyVehicle OwnVehicle(string name, float x, float cost, float z = 0)
    {
        BuyVehicle buy = Net<BuyVehicle>(name);
        buy.cost = cost;
        // If the object already has a NetworkIdentity, Seat adds no identity, collider or outline.
        Seat(buy.gameObject, x, z);
        return buy;
    }

    static VehicleEnter Seat(GameObject vehicle, float x, float z)
    {
        vehicle.layer = Interactable;
        At(vehicle.transform, x, 0, z);
        // Only an object without a NetworkIdentity gets the identity, a box collider and an
        // outline here.
        if (!vehicle.GetComponent<NetworkIdentity>())
        {
            vehicle.AddComponent<NetworkIdentity>();
            vehicle.AddComponent<BoxCollider>();
            vehicle.AddComponent<Outline>();
        }
        // Kinematic, so physics doesn't move the vehicle.
        vehicle.AddComponent<Rigidbody>().isKinematic = true;
        VehicleEnter seat = vehicle.AddComponent<VehicleEnter>();
        seat.canInteractable = false;
        // The exit point is 3 units along -x.
        seat.spawnOffset = new Vector3(-3, 0, 0);
        // Each vehicle gets its own camera and audio listener, off until used.
        seat.vehicleCamObject = New<Camera>("VehicleCamera", vehicle.transform).gameObject;
        seat.vehicleCamObject.AddComponent<AudioListener>();
        seat.vehicleCamObject.SetActive(false);
        return seat;
    }

    static CustomizableCharacter Driver(string name, Transform vehicle)
    {
        CustomizableCharacter driver = New<CustomizableCharacter>(name, vehicle);
        // randomizeOnStart is off, so the look set by Dress is kept.
        driver.randomizeOnStart = false;
        Dress(driver, driver.transform);
        driver.gameObject.SetActive(false);
        return driver;
    }

    static ModificationPart Parts(Transform car, string name)
    {
        // setEmpty is true and there are two variants, each holding one hidden object named name
        // plus its index.
        var part = new ModificationPart { setEmpty = true, parts = new ModificationPartItem[2] };
        for (int i = 0; i < 2; i++)
        {
            GameObject o = New(name + i, car);
            o.SetActive(false);
            part.parts[i] = new ModificationPartItem { name = name + i, obj = new[] { o } };
        }
        return part;
    }
}
