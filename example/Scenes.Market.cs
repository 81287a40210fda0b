// The market area (x = 300): goods, the shelf, the till where customers queue, fire, the floor's dirt and a
// toilet, the depot shop, the delivery truck with its crates, the trash spots and the bin.
using ArionDigital;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;

public static partial class Scenes
{
    public const int FireLayer = 9;
    public static GameObject customerPrefab, truckPrefab, cratePrefab, bagPrefab, trashPrefab;
    public static readonly string[] Goods = { "Soda", "Ice Cream", "Snack", "Sardine", "Beer", "Cigarette" };
    static readonly float[] goodsCost = { 2, 6, 3, 12, 4, 5 };

    static GameObject NetPrefab(string name)
    {
        GameObject go = Host.MakePrefab(New(name));
        go.AddComponent<NetworkIdentity>();
        spawnPrefabs.Add(go);
        return go;
    }

    // A networked carriable: a box on the interactable layer with a body and a mesh.
    static Carriable NetCarriable(GameObject go, string itemName, float cost, bool food)
    {
        go.layer = Interactable;
        go.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
        go.AddComponent<Rigidbody>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<Outline>();
        Carriable c = go.AddComponent<Carriable>();
        c.itemName = itemName;
        c.cost = cost;
        if (!food) c.hungry = c.thirsty = 0;
        return c;
    }

    public static GameObject GoodPrefab(string itemName) => spawnPrefabs.Find(p => p.name == itemName);

    static partial void MakeMarketPrefabs()
    {
        // What the held broom and extinguisher do (the player's equipment slots 0 and 1); the extinguisher aims with the main camera.
        GameObject[] held = playerPrefab.GetComponent<Equipment>().equipments;
        held[0].AddComponent<Animator>();
        held[0].AddComponent<BoxCollider>().isTrigger = true;
        held[0].AddComponent<Cleaning_Object>();
        held[1].AddComponent<FireExtinguisher>().smokeParticle = New<ParticleSystem>("Smoke", held[1].transform);

        for (int i = 0; i < Goods.Length; i++) NetCarriable(NetPrefab(Goods[i]), Goods[i], goodsCost[i], true);

        customerPrefab = NetPrefab("Customer");
        customerPrefab.layer = Interactable;
        customerPrefab.AddComponent<CapsuleCollider>();
        customerPrefab.AddComponent<Outline>();
        customerPrefab.AddComponent<Animator>();
        customerPrefab.AddComponent<NavMeshAgent>().enabled = false;
        customerPrefab.AddComponent<Smooth.SmoothSync>();
        Customer customer = customerPrefab.AddComponent<Customer>();
        New("Body", customerPrefab.transform).AddComponent<Rigidbody>().gameObject.AddComponent<CapsuleCollider>();
        customer.chatText = New<TextMesh>("Chat", New("ChatCanvas", customerPrefab.transform).transform);

        // A crate's first child is its model, the others the slots its goods ride in (as a bag's are): as many as
        // one order of a good may fill (the computer's maximum, 20).
        cratePrefab = NetPrefab("Crate");
        New("Model", cratePrefab.transform);
        NetCarriable(cratePrefab, "Crate", 0, false).GetComponent<Rigidbody>().isKinematic = true;
        cratePrefab.GetComponent<BoxCollider>().size = Vector3.one * 0.6f;
        cratePrefab.AddComponent<CrashCrate>().spawnPositionTransforms = Slots(cratePrefab.transform, 20, 0.03f);

        truckPrefab = NetPrefab("DeliveryTruck");
        NavMeshAgent agent = truckPrefab.AddComponent<NavMeshAgent>();
        agent.enabled = false;
        agent.speed = 10;
        Truck truck = truckPrefab.AddComponent<Truck>();
        truck.crateObject = cratePrefab;
        truck.sodaObject = GoodPrefab("Soda");
        truck.iceCreamObject = GoodPrefab("Ice Cream");
        truck.snackObject = GoodPrefab("Snack");
        truck.sardineObject = GoodPrefab("Sardine");
        truck.beerObject = GoodPrefab("Beer");
        truck.cigaretteObject = GoodPrefab("Cigarette");
        truck.crateSpawnPositionTransforms = Slots(truckPrefab.transform, 6, 1, true);

        bagPrefab = NetPrefab("Bag");
        New("Model", bagPrefab.transform);
        NetCarriable(bagPrefab, "Bag", 0, false).gameObject.AddComponent<Bag>();

        trashPrefab = NetPrefab("Trash");
        NetCarriable(trashPrefab, "Trash", 0, false).gameObject.AddComponent<Trash>();
    }

    static Transform[] Slots(Transform parent, int count, float step, bool across = false)
    {
        var slots = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            slots[i] = New("Slot" + i, parent).transform;
            slots[i].localPosition = across ? new Vector3(step * i, 1, 0) : new Vector3(0, 1, -step * i);
        }
        return slots;
    }

    static partial void BuildMarket()
    {
        // The till (core object), where customers queue and their goods lie; the bodyguard and cleaner come with upgrades.
        CashRegister register = Object.FindObjectOfType<CashRegister>();
        At(register.transform, 300, 1, 0);
        CustomerManager customers = Object.FindObjectOfType<CustomerManager>();
        customers.customerBuyPositionTransform = At(New("CustomerBuyPosition").transform, 300, 0, 2);
        customers.buyObjectsPositionTransform = At(New("BuyObjectsPosition").transform, 300, 1.2f, 0.5f);
        game.marketBodyguardObject = New("MarketBodyguard");
        game.marketBodyguardObject.AddComponent<Animator>();
        game.marketBodyguardObject.SetActive(false);
        game.marketCleanerObject = Hidden("MarketCleaner", null);
        game.customerObjects = new[] { customerPrefab };

        MarketStall stall = New<MarketStall>("MarketStall");
        At(stall.transform, 308, 0, 0);
        stall.gameObject.AddComponent<NetworkIdentity>();
        stall.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        stall.positions = Slots(stall.transform, 4, 0.5f);

        WalkerCustomerSpawner walkers = Object.FindObjectOfType<WalkerCustomerSpawner>();
        At(walkers.transform, 300, 0, 10);
        walkers.spawnDelay = 5;
        walkers.endPositionTransform = At(New("WalkersEnd").transform, 300, 0, 14);

        // Dirt: the floor's soil spots (the broom's "Soil" triggers) and the station's toilet, which customers use.
        GameObject[] soil = new GameObject[3];
        for (int i = 0; i < soil.Length; i++)
        {
            soil[i] = New("Soil" + i);
            At(soil[i].transform, 302 + i, 0, 3);
            soil[i].tag = "Soil";
            soil[i].AddComponent<BoxCollider>().isTrigger = true;
        }
        game.soilObjects = soil;
        Toilet toilet = Net<Toilet>("Toilet");
        At(toilet.transform, 312, 0.5f, 6);
        toilet.gameObject.AddComponent<MeshRenderer>();
        New<ParticleSystem>("Flies", toilet.transform);
        toilet.pumpObject.SetActive(false);
        toilet.dirtyColor = new Color(0.4f, 0.3f, 0.1f, 1);
        toilet.cleanColor = Color.white;
        game.toilets = new[] { toilet };
        At(game.toiletPositionTransform, 312, 0, 4);

        // Fires the extinguisher's ray finds by name on the fire layer.
        FireManager fire = Object.FindObjectOfType<FireManager>();
        fire.fireLayer = 1 << FireLayer;
        fire.fireParticles = new ParticleSystem[2];
        for (int i = 0; i < 2; i++)
        {
            fire.fireParticles[i] = New<ParticleSystem>("Fire" + i);
            At(fire.fireParticles[i].transform, 296, 1, -2 * i);
            fire.fireParticles[i].gameObject.layer = FireLayer;
            fire.fireParticles[i].gameObject.AddComponent<BoxCollider>().enabled = false;
        }

        // The depot shop: four goods to put on its counter, paid as one bag.
        CashRegister_Depo depo = Net<CashRegister_Depo>("DepoRegister");
        At(depo.transform, 320, 1, 0);
        depo.bagObject = bagPrefab;
        depo.sodaObject = GoodPrefab("Soda");
        depo.snackObject = GoodPrefab("Snack");
        depo.iceCreamObject = GoodPrefab("Ice Cream");
        depo.sardineObject = GoodPrefab("Sardine");
        depo.positionsOnRegister = Slots(depo.transform, 4, 0.2f);
        At(depo.bagPositionTransform, 320, 1, 2);
        string[] depoGoods = { "Soda", "Snack", "Ice Cream", "Sardine" };
        for (int i = 0; i < depoGoods.Length; i++)
            At(Local<ItemToRegister_Depo>("DepoShelf_" + depoGoods[i]).transform, 324, 1, 3 * i).GetComponent<ItemToRegister_Depo>().index = i;

        // Deliveries: the truck drives from the spawner to the unloading place.
        DeliveryTruckSpawner delivery = Object.FindObjectOfType<DeliveryTruckSpawner>();
        delivery.truckObject = truckPrefab;
        At(delivery.transform, 330, 0, 20);
        At(delivery.targetPositionTransform, 330, 0, 10);

        // Trash: the spot where it appears and the bin that collects it.
        ThrashSpawner trash = New<ThrashSpawner>("ThrashSpawner");
        trash.gameObject.AddComponent<NetworkIdentity>();
        trash.thrashObjects = new[] { trashPrefab };
        trash.spawnDelayRange = new Vector2(10, 20);
        trash.thrashPoints = new[] { new ThrashPoint { spawnPositionTransfrom = At(New("ThrashPoint", trash.transform).transform, 340, 0.2f, 10) } };
        GameObject bin = New("TrashBin");
        At(bin.transform, 344, 0.5f, 10);
        bin.AddComponent<BoxCollider>().isTrigger = true;
        bin.AddComponent<Outline>();
        bin.AddComponent<TrashBin>().isInstance = true;
    }
}
