// The fuel area (x = 400): the road the customer cars come by, the station entrance, two gas areas
// (the second locked until bought), the fuel depot where the tanker unloads, and the car services
// a fuelled car may drive on to: the car wash, the manual wash, the lift and the tyre pump.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;

public static partial class Scenes
{
    public const int WindowLayer = 10;
    public static GameObject carPrefab, tankerPrefab, tyrePumpPrefab;

    static partial void MakeFuelPrefabs()
    {
        carPrefab = Host.MakePrefab(Car());

        tankerPrefab = Host.MakePrefab(New("Tanker"));
        tankerPrefab.AddComponent<NetworkIdentity>();
        tankerPrefab.AddComponent<NavMeshAgent>().speed = 10;
        tankerPrefab.AddComponent<FuelTruck>();
        spawnPrefabs.Add(tankerPrefab);

        // The pump put at a car's tyre (GameManager.airPumpObject), its hose drawn through its children.
        tyrePumpPrefab = Host.MakePrefab(New("TyrePump"));
        tyrePumpPrefab.layer = Interactable;
        tyrePumpPrefab.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        tyrePumpPrefab.AddComponent<Outline>();
        tyrePumpPrefab.AddComponent<LineRenderer>();
        tyrePumpPrefab.AddComponent<LineRendererForPump>();
        tyrePumpPrefab.AddComponent<PumpableWheel>();
        New("Hose0", tyrePumpPrefab.transform);
        New("Hose1", tyrePumpPrefab.transform);

        // What the held wheel, spray gun, wiper and hose do (the player's equipment slots).
        GameObject[] held = playerPrefab.GetComponent<Equipment>().equipments;
        held[4].AddComponent<Equipment_Wheel>();
        held[5].AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(), new Material() };
        New<ParticleSystem>("Paint", held[5].transform).gameObject.AddComponent<PaintCollision>().painter = held[5].AddComponent<Painter>();
        held[6].AddComponent<Animator>();
        held[6].AddComponent<Cleanin_Object_Mop>();
        held[8].AddComponent<Hose>();
        New<ParticleSystem>("Water", held[8].transform).gameObject.AddComponent<HoseParticle>();
    }

    // A customer car: its body on the interactable layer, wheels (front first), two windows on the
    // window layer, the pump nozzle and its hose, where the driver sits and gets in.
    static GameObject Car()
    {
        GameObject car = New("CustomerCar");
        car.layer = Interactable;
        car.AddComponent<NetworkIdentity>();
        car.AddComponent<Rigidbody>();
        BoxCollider body = car.AddComponent<BoxCollider>();
        body.center = new Vector3(0, 0.9f, 0);
        body.size = new Vector3(1.6f, 1f, 2.8f);
        car.AddComponent<Outline>();
        car.AddComponent<LineRenderer>();
        car.AddComponent<LineRendererForPump>();
        Vehicle vehicle = car.AddComponent<Vehicle>();
        vehicle.canColor = false;
        vehicle.pumpObject = Hidden("PumpNozzle", car.transform);
        vehicle.pumpRopeObject = Hidden("PumpHose", car.transform);
        New("HoseStart", vehicle.pumpRopeObject.transform);
        vehicle.lastRopeTransform = New("HoseEnd", vehicle.pumpRopeObject.transform).transform;
        vehicle.bodyMeshes = new[] { New<MeshRenderer>("Body", car.transform) };
        vehicle.windowMeshes = new MeshRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            MeshRenderer window = vehicle.windowMeshes[i] = New<MeshRenderer>("Window" + i, car.transform);
            window.gameObject.layer = WindowLayer;
            window.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.4f, 0.5f, 0.1f);
            window.transform.localPosition = new Vector3(0, 1.3f, i == 0 ? 0.9f : -0.9f);
        }
        Fill(vehicle);
        vehicle.customerSpawnPositionTransform.localPosition = new Vector3(-0.4f, 0.5f, 0.2f);
        vehicle.customerGetInPositionTransform.localPosition = new Vector3(-1.5f, 0, 0.2f);
        TrafficCar traffic = car.AddComponent<TrafficCar>();
        traffic.wheel = new Transform[4];
        for (int i = 0; i < 4; i++)
            traffic.wheel[i] = At(New("Wheel" + i, car.transform).transform, i % 2 == 0 ? -0.95f : 0.95f, 0.35f, i < 2 ? 1f : -1f);
        Fill(traffic);
        traffic.mRayC.localPosition = new Vector3(0, 0.5f, 1.5f);
        return car;
    }

    static FCGWaypointsContainer Path(string name, params float[] xz)
    {
        FCGWaypointsContainer path = New<FCGWaypointsContainer>(name);
        for (int i = 0; i < xz.Length; i += 2) At(New("Point" + i / 2, path.transform).transform, xz[i], 0, xz[i + 1]);
        return path;
    }

    static Transform Point(string name, float x, float z, float turn = 0)
    {
        Transform t = At(New(name).transform, x, 0, z);
        t.rotation = Quaternion.Euler(0, turn, 0);
        return t;
    }

    static partial void BuildFuel()
    {
        game.windowLayer = 1 << WindowLayer;
        game.airPumpObject = tyrePumpPrefab;

        // Cars come along the road to the station entrance; leaving ones vanish at the road's end.
        VehicleSpawner spawner = New<VehicleSpawner>("CarSpawner");
        spawner.vehiclePrefabs = new[] { carPrefab };
        spawner.path = Path("Road", 440, -40, 430, -30);
        spawner.endPositionTransform = Point("RoadEnd", 440, 40);
        spawner.spawnInterval = 4;
        spawner.gasPoints = new[] { GasPoint(0, 410), GasPoint(1, 390) };

        // Each gas area's way in and on to the services; the second area stays shut until bought.
        FCGWaypointsContainer wash = Path("ToCarWash", 420, 5, 425, 15), manual = Path("ToManualWash", 405, 5, 400, 15),
            lift = Path("ToLift", 385, 5, 380, 15), tyres = Path("ToTyrePump", 395, 5, 390, 20);
        VehicleToStationTrigger entrance = New<VehicleToStationTrigger>("StationEntrance");
        At(entrance.transform, 430, 0, -30);
        BoxCollider trigger = entrance.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(4, 2, 4);
        entrance.stationPaths = new[]
        {
            new StationPath { enterPath = Path("ToGasArea0", 420, -20, 410, -8, 410, 0), washPath = wash, manualWashPath = manual, liftPath = lift, airPumpPath = tyres },
            new StationPath { exists = true, enterPath = Path("ToGasArea1", 400, -20, 390, -8, 390, 0), washPath = wash, manualWashPath = manual, liftPath = lift, airPumpPath = tyres },
        };

        // The depot the tanker unloads at; the tanker comes from the spawner beside it.
        FuelDepo depo = Net<FuelDepo>("FuelDepo");
        At(depo.transform, 415, 1, 30);
        depo.fuelPosTransform = Point("TankerStop", 415, 25);
        At(Object.FindObjectOfType<TankerSpawner>().transform, 430, 0, 25);

        CarWashMachine carWash = Net<CarWashMachine>("CarWash");
        At(carWash.transform, 430, 1, 15).rotation = Quaternion.Euler(0, 90, 0);
        carWash.enterPositionTransform = Point("CarWashIn", 425, 15);
        carWash.exitPositionTransform = Point("CarWashOut", 425, 18);
        carWash.exitPath = Path("FromCarWash", 425, 30, 440, 35);
        carWash.washMachineObjects = new[] { new WashMachineObject { target = New("Brush", carWash.transform).transform, targetPosition = Vector3.up } };
        carWash.particleSystems = new[] { New<ParticleSystem>("Foam", carWash.transform) };

        ManualWashArea manualWash = New<ManualWashArea>("ManualWash");
        manualWash.enterPositionTransform = Point("ManualWashIn", 400, 15);
        manualWash.aiInteractPosition = Point("ManualWashWorker", 402, 15);
        manualWash.exitPath = Path("FromManualWash", 400, 30, 440, 38);

        // The lift's control box; the car stands on its platform, which rises and falls.
        VehicleLift carLift = Net<VehicleLift>("Lift");
        At(carLift.transform, 375, 0, 15);
        carLift.GetComponent<BoxCollider>().center = Vector3.up;
        carLift.vehicleParkPositionTransform.localPosition = new Vector3(5, 0, 0);
        carLift.exitPath = Path("FromLift", 380, 30, 440, 36);

        AirPump tyrePump = New<AirPump>("TyrePumpBay");
        tyrePump.vehiclePositionTransform = Point("TyrePumpStop", 390, 20);
        tyrePump.exitPath = Path("FromTyrePump", 390, 30, 440, 37);

        // The held items of the services lie beside them.
        At(Local(typeof(Item_Hose)).transform, 403, 1, 12);
        At(Local(typeof(Item_Wheel)).transform, 372, 1, 12);
        At(Local(typeof(Item_Spray)).transform, 372, 1, 18);
        At(Local(typeof(Item_WindshieldWiper)).transform, 413, 1, -4);
    }

    static GasPoint GasPoint(int area, float x)
    {
        GameObject pump = New("GasPump" + area);
        At(pump.transform, x - 2, 0, 0);
        pump.AddComponent<NetworkIdentity>();
        GasPump gasPump = pump.AddComponent<GasPump>();
        Fill(gasPump);
        return new GasPoint { gasPump = gasPump, positionTransform = Point("GasPoint" + area, x, 0), gasAreaIndex = area };
    }
}
