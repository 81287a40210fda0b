/*
 * Runs one customer vehicle's visit to the station, with the server doing most of the driving.
 * While enabled, the vehicle sits in a static list. After it settles at its gas point, Update on
 * the server slides it into place and fills the tank, building up a payout. When the tank is full,
 * WaitForCustomer waits for any real customer and then rolls random numbers to send the car to the
 * automatic wash, the manual wash, the lift (wheel change or paint), an air pump or straight out.
 * Each service coroutine waits for a flag that a TrafficCar listener or another object sets, then
 * parks the car kinematically and waits on singleton state. It then sends the car along the exit
 * path, clears that station's curVehicle slot and pays through the network player. DoSetted must
 * run first so that gasPump and targetPos exist before setted turns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.Networking;

public class Vehicle : Interactable
{
    /// <summary>
    /// OnEnable adds each vehicle here and OnDisable removes it, so the list holds only enabled
    /// vehicles.
    /// </summary>
    public static List<Vehicle> list = new List<Vehicle>();
    public bool canColor = true;
    public bool gasFilling;
    /// <summary>
    /// Tank level. OnReachToDestination seeds it in [5, 50] and Update adds 4 per second while
    /// filling; filling stops at 100. For example, starting at 20, the tank is full after (100 -
    /// 20) / 4 = 20 seconds.
    /// </summary>
    private float gasAmount;
    private int pathIndex;
    /// <summary>
    /// True once the car has settled at its gas point, or once GoExit runs. OnInteract ignores
    /// input until then, and Update moves and fills the car only while it is true.
    /// </summary>
    public bool setted;
    private NavMeshAgent agent;
    /// <summary>
    /// Time.time at which OnReachToDestination settled the car.
    /// </summary>
    private float waitTime;
    /// <summary>
    /// Once true, Update stops parking and filling, and DoKinematic no longer freezes the car.
    /// </summary>
    public bool goAway;
    /// <summary>
    /// Set only when a real customer spawns and the cash register is unlocked; WaitForCustomer
    /// blocks while both this flag and the customer remain.
    /// </summary>
    public bool waitForCustomer;
    public ControllableCharacter attachedCharacter;
    public Transform customerSpawnPositionTransform;
    public Transform customerGetInPositionTransform;
    [HideInInspector]
    public GasPoint gasPoint;
    [HideInInspector] public Color targetColor;
    [HideInInspector] public Vector3 wheelDir, wheelStartPosition;
    [HideInInspector] public Quaternion wheelStartRotation;
    /// <summary>
    /// Update sets this when the tank reaches 100, so GasFilled fires once from there; ToLift and
    /// ToPaint check it before finishing an open fill.
    /// </summary>
    private bool disabled;
    [HideInInspector]
    public float payout;
    /// <summary>
    /// Time of the last fuel report, which keeps OnFuelAdd to at most once per 0.5 seconds plus one
    /// final report when the tank is full.
    /// </summary>
    private float networkUpdateTime;
    [HideInInspector]
    public float washAmount;
    public Transform gasPumpPositionTransform;
    private Rigidbody rb;
    [HideInInspector]
    public GasPump gasPump;
    /// <summary>
    /// Litres shown on the pump label: 0.4 of the gasAmount increase, so 1.6 per second.
    /// </summary>
    private float liter;
    public GameObject pumpObject;
    public GameObject pumpRopeObject;
    public GameObject pumpRopeObjectForRight;
    public Transform lastRopeTransform;
    public Transform lastRopeTransformForRight;
    public MeshRenderer[] windowMeshes;
    public bool cleaned;
    [HideInInspector]
    public bool wheelCompleted;
    [HideInInspector]
    public Transform wheelTransform;
    [HideInInspector]
    public bool isInRight;
    public bool canGoToPaint = true;
    /// <summary>
    /// A non-null value stops both AIRepair and OnInteract from starting a second Repair while one
    /// exists.
    /// </summary>
    private Coroutine repairCoroutine;
    public bool playerRepaired;
    [HideInInspector]
    public Customer customer;
    /// <summary>
    /// Created instead of a Customer when the spawn roll fails; it is only spawned and later
    /// destroyed, never linked to the cash register.
    /// </summary>
    private GameObject fakeCustomer;
    public bool isPoliceCar;
    /// <summary>
    /// Makes sure DoKinematic is scheduled only once after the car reaches its spot.
    /// </summary>
    private bool invoked;
    /// <summary>
    /// Free pump found in WaitForCustomer; ToAirPump parks at its position and leaves by its exit
    /// path.
    /// </summary>
    private AirPump airPump;
    [HideInInspector]
    public bool reachedToCarWash;
    [HideInInspector]
    public bool reachedToCarLift;
    [HideInInspector]
    public bool reachedToAirPump;
    /// <summary>
    /// Wheel chosen for a wheel change or for pumping; it stays hidden while a clone stands in for
    /// it.
    /// </summary>
    private Transform targetWheel;
    [HideInInspector]
    public GameObject cloneWheel;
    public MeshRenderer[] bodyMeshes;
    [HideInInspector]
    public bool paintable;
    /// <summary>
    /// Limits paint sync in DoPaint to once per second.
    /// </summary>
    private float lastModifyTime;
    [HideInInspector]
    public bool partRepaired;
    [HideInInspector]
    public bool partAdded;
    [HideInInspector]
    public float ratio;

    public override void OnEnable()
    {
        base.OnEnable();
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    public void OnStart()
    {
        // Only the server simulates physics; on clients the rigidbody is made kinematic so physics
        // does not move the local copy.
        rb = GetComponentInChildren<Rigidbody>();
        if (!isServer && rb)
        {
            rb.isKinematic = true;
        }
        interactInfo = "Interact_PlaceThePump";

        if (canColor)
        {
            // The integer Random.Range excludes its upper bound, so the index falls in [0,
            // Length).
            Color randomColor = GameManager.instance.vehicleColors[UnityEngine.Random.Range(0, GameManager.instance.vehicleColors.Length)];
            foreach (var item in bodyMeshes)
            {
                // Only the first material slot of each body mesh is tinted; every mesh gets the
                // same color.
                item.materials[0].color = randomColor;
            }
        }
    }

    /// <summary>
    /// Wheel-swap animation: puts the removed wheel back at its start pose, slides it for about one
    /// second, destroys it, shows the real wheel again and reports the repair by network id.
    /// </summary>
    private IEnumerator Repair()
    {
        // Unequips whatever is in slot index 4 before the animation.
        if (GameManager.instance.networkPlayer.GetComponent<Equipment>().activeItemIndex == 4)
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
        }
        GameManager.instance.networkPlayer.ChangeVehicleOutlineState(netId, false);
        if (wheelTransform)
        {
            wheelTransform.GetComponent<Rigidbody>().isKinematic = true;
            wheelTransform.position = wheelStartPosition;
            wheelTransform.rotation = wheelStartRotation;
        }
        var t = 0f;
        // Zeroing x and y leaves only the z part of wheelDir. For example, wheelDir (0.3, 0.1,
        // -0.9) moves the wheel -0.9 units per second along world z for about one second.
        wheelDir.x = 0;
        wheelDir.y = 0;
        // The loop also ends early if the wheel object is destroyed mid-slide.
        while (t < 1 && wheelTransform)
        {
            t += Time.deltaTime;
            if (wheelTransform)
            {
                wheelTransform.position += wheelDir * Time.deltaTime * 1f;
            }
            yield return null;
        }
        if (wheelTransform)
        {
            Destroy(wheelTransform.gameObject);
        }
        // targetWheel was hidden by AddRepariablePart and is shown again here.
        targetWheel.gameObject.SetActive(true);
        // If a character runs the lift and has a pending event, that event runs instead of the
        // quest and achievement counters.
        if (VehicleLift.instance.attachedCharacter && VehicleLift.instance.attachedCharacter.currentUnityEvent != null)
        {
            VehicleLift.instance.attachedCharacter.currentUnityEvent.Invoke();
        }
        else
        {
            QuestManager.instance.UpdateQuest("Repair Vehicles");
            QuestManager.instance.UpdateQuest("Repair Vehicles - 2");
            QuestManager.instance.UpdateQuest("Repair Vehicles - 3");
            AchievementManager.instance.AddStat("stat_repairCount");
        }
        GameManager.instance.networkPlayer.OnVehicleRepaired(netId);
    }

    /// <summary>
    /// Path for repairs not started by the local player; the null check stops a second Repair from
    /// running at the same time.
    /// </summary>
    public void AIRepair()
    {
        if (repairCoroutine == null)
        {
            repairCoroutine = StartCoroutine(Repair());
        }
    }

    /// <summary>
    /// The enabled Outline works as the "waiting for the hose" marker. Once it is turned off,
    /// repeat calls return at once, so the hose attaches only once per SetInteractable. The rope on
    /// the side chosen by isInRight gets its end moved to pos.
    /// </summary>
    public void OnFuelInteractionComplete(Vector3 pos)
    {
        if (!GetComponent<Outline>().enabled)
        {
            return;
        }
        GetComponent<Outline>().enabled = false;
        canInteractable = false;
        pumpObject.SetActive(true);
        if (!isInRight)
        {
            if (pumpRopeObject)
            {
                lastRopeTransform.position = pos;
                pumpRopeObject.SetActive(true);
            }
        }
        else
        {
            if (pumpRopeObjectForRight)
            {
                lastRopeTransformForRight.position = pos;
                pumpRopeObjectForRight.SetActive(true);
            }
        }
        GetComponent<LineRendererForPump>().OnStart();
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (!GameManager.instance || !GameManager.instance.networkPlayer)
        {
            return;
        }
        // The call counts as the local player's own only when the ids match; counters and network
        // calls below depend on this.
        bool isMine = GameManager.instance.networkPlayer.netId == playerID;

        if (!setted)
        {
            return;
        }

        // A repair starts only when a wheel is out, the wheel task is complete, the part is not
        // yet repaired, the player holds a wheel and no Repair is running.
        if (wheelTransform)
        {
            if (isMine && wheelCompleted && !partRepaired && GameManager.instance.networkPlayer.controllableCharacter.hadWheel && repairCoroutine == null)
            {
                repairCoroutine = StartCoroutine(Repair());
            }
        }

        if (isMine)
        {
            // Every interaction by the local player reports the hose attach point taken from
            // gasPump, which AwakeVoid assigned.
            GameManager.instance.networkPlayer.OnVehicleFuelInteractionComplete(netId, gasPump.ropeAttachPositionTransform.position);
        }
        // Quest and achievement counters rise only on the interaction that first starts filling.
        if (isMine && !gasFilling)
        {
            gasFilling = true;
            QuestManager.instance.UpdateQuest("Fuel Vehicles");
            QuestManager.instance.UpdateQuest("Fuel Vehicles - 2");
            QuestManager.instance.UpdateQuest("Fuel Vehicles - 3");
            AchievementManager.instance.AddStat("stat_pumpingCount");
        }
        // The server turns filling on whoever interacted, because Update fills the tank only on
        // the server.
        if (isServer)
        {
            gasFilling = true;
        }
        base.OnInteract(newState, playerID);
    }

    /// <summary>
    /// Undoes OnFuelInteractionComplete: detaches the character, hides the pump and both ropes, and
    /// turns off the outline and line renderer.
    /// </summary>
    public void DisableFill()
    {
        attachedCharacter = null;
        pumpObject.SetActive(false);
        if (pumpRopeObject)
        {
            pumpRopeObject.SetActive(false);
        }
        if (pumpRopeObjectForRight)
        {
            pumpRopeObjectForRight.SetActive(false);
        }
        GetComponent<Outline>().enabled = false;
        GetComponent<LineRendererForPump>().Disable();
    }

    void AwakeVoid()
    {
        agent = GetComponent<NavMeshAgent>();
        // Only when a spawner exists and a gas point is assigned does the car take that point's
        // pump, aim targetPos at it and ask the network player to attach the pump by name.
        if (VehicleSpawner.instance && gasPoint != null)
        {
            gasPump = gasPoint.gasPump;
            targetPos = gasPoint.positionTransform.position;
            GameManager.instance.networkPlayer.AttachGasPumpToVehicle(netId, gasPump.name);
        }
    }

    public void GoExit()
    {
        // Setting setted together with goAway keeps OnInteract working, but stops Update from
        // parking or filling while the car heads to the spawner's end point.
        setted = true;
        goAway = true;
        targetPos = VehicleSpawner.instance.endPositionTransform.position;
    }

    public void StartOnServer()
    {
        AwakeVoid();
    }

    IEnumerator ActionAfterTime(float sec, Action action)
    {
        yield return new WaitForSeconds(sec);
        action();
    }

    /// <summary>
    /// Order matters: AwakeVoid assigns gasPump before OnReachToDestination makes the car settled
    /// and interactable.
    /// </summary>
    public void DoSetted()
    {
        StartOnServer();
        OnReachToDestination();
    }

    private void OnReachToDestination()
    {
        // The float Random.Range includes both ends, so the starting level is 5 to 50.
        gasAmount = UnityEngine.Random.Range(5f, 50f);
        goAway = false;
        disabled = false;
        waitTime = Time.time;
        setted = true;
        // Setted state and the outline are pushed over the network before the customer spawns.
        GameManager.instance.networkPlayer.OnVehicleSettedStateChanged(netId, true);
        GameManager.instance.networkPlayer.ChangeVehicleOutlineState(netId, true);
        SpawnCustomer();
    }
    
    private void SpawnCustomer()
    {
        // Rolls 0–9 against a threshold. At reputation 10 or below, the roll always gives a fake
        // customer. From 11 to 60 the threshold is 5, or 10 when the discount is above 10; above
        // 60 it is 10. A threshold of 10 always passes, and 5 passes for 0–5. For example,
        // reputation 40 and discount 5 give a 60% chance of a real customer.
        if (UnityEngine.Random.Range(0, 10) <= (GameManager.instance.reputation <= 60 ? (DiscountManager.curDiscount > 10 ? 10 : 5) : 10) && GameManager.instance.reputation > 10)
        {
            customer =
                Instantiate(
                        isPoliceCar
                            ? GameManager.instance.policeCustomerObject
                            : GameManager.instance.customerObjects[
                                UnityEngine.Random.Range(0, GameManager.instance.customerObjects.Length)],
                        customerSpawnPositionTransform.position,
                        customerSpawnPositionTransform.rotation)
                    .GetComponent<Customer>();
            // Parenting with worldPositionStays keeps the customer where it spawned while tying it
            // to the spawn transform.
            customer.transform.SetParent(customerSpawnPositionTransform, true);
            // NetworkServer.Spawn replicates the object to clients, so this must run on the
            // server.
            NetworkServer.Spawn(customer.gameObject);
        }
        else
        {
            fakeCustomer =
                Instantiate(
                    isPoliceCar
                        ? GameManager.instance.policeCustomerObject
                        : GameManager.instance.customerObjects[
                            UnityEngine.Random.Range(0, GameManager.instance.customerObjects.Length)],
                    customerSpawnPositionTransform.position, customerSpawnPositionTransform.rotation);
            fakeCustomer.transform.SetParent(customerSpawnPositionTransform, true);
            NetworkServer.Spawn(fakeCustomer);
        }
        // customer stays null in the fake branch, so only a real customer with an unlocked
        // register makes the car wait.
        if (customer && CashRegister.instance.isUnlocked)
        {
            waitForCustomer = true;
            customer.myVehicle = this;
            // The customer is told the car has arrived two seconds later.
            StartCoroutine(ActionAfterTime(2f, () => { customer.OnCarReachedToDestination(); }));
            // Only one customer is sent to the market at a time; later ones still make their cars
            // wait.
            if (CashRegister.instance.curCustomer == null)
            {
                CashRegister.instance.curCustomer = customer;
                customer.goToMarket = true;
            }
        }
    }

    /// <summary>
    /// Invoked one second after parking, it freezes the rigidbody and disables TrafficCar only if
    /// the car is still settled and has not started leaving.
    /// </summary>
    void DoKinematic()
    {
        if (!goAway)
        {
            if (setted)
            {
                GetComponent<Rigidbody>().isKinematic = true;
                GetComponent<TrafficCar>().enabled = false;
            }
        }
    }
    
    void Update()
    {
        if (isServer && setted && !goAway && !disabled)
        {
            // Distance uses only x and z, because y is replaced by the car's own height. Lerping
            // with a factor of deltaTime × 4 closes about 6.7% of the gap per frame at 60 fps,
            // until the gap is within 0.1.
            if (isServer && setted && Vector3.Distance(transform.position, new Vector3(gasPoint.positionTransform.position.x, transform.position.y, gasPoint.positionTransform.position.z)) > 0.1f)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, gasPoint.positionTransform.rotation, Time.deltaTime * 4f);
                transform.position = Vector3.Lerp(transform.position, new Vector3(gasPoint.positionTransform.position.x, transform.position.y, gasPoint.positionTransform.position.z), Time.deltaTime * 4f);
            }
            else
            {
                // invoked stops DoKinematic from being queued again on every frame the car sits in
                // place.
                if (!invoked)
                {
                    invoked = true;
                    Invoke("DoKinematic", 1f);
                }
            }

            // Filling also needs more than 0.1 in the station's fuel stock.
            if (gasFilling && gasAmount < 100 && GameManager.instance.totalFuel > 0.1f)
            {
                // Rates per second: payout 2 × multiplier, tank 4, litres 1.6. For example, a fill
                // from 20 to 100 takes 20 seconds and earns 40 × multiplier for 32 litres.
                payout += Time.deltaTime * 2f * GameManager.instance.fuelPriceMultiplier;
                var s = Time.deltaTime * 4f;
                gasAmount += s;
                liter += s * 0.4f;
                if (gasPump)
                {
                    gasPump.UpdateLabelWithNetwork(liter, payout);
                }

                // Each report takes 0.2 from station fuel, at most every 0.5 seconds (about 0.4
                // per second), plus a final report when the tank is full.
                if (Time.time > networkUpdateTime + 0.5f || gasAmount >= 100)
                {
                    networkUpdateTime = Time.time;
                    GameManager.instance.networkPlayer.OnFuelAdd(-0.2f);
                }
            }

            // disabled is set before GasFilled, so the next frame skips this whole block and
            // GasFilled runs only once from here.
            if (gasAmount >= 100)
            {
                disabled = true;
                GasFilled();
            }
        }
    }

    public void GasFilled()
    {
        GameManager.instance.networkPlayer.DisableGasFill(netId);
        GameManager.instance.networkPlayer.ChangeVehicleOutlineState(netId, false);
        // The coroutine runs on GameManager, so it is tied to that object rather than to this
        // vehicle.
        GameManager.instance.StartCoroutine(WaitForCustomer());
    }

    /// <summary>
    /// Returns the first AirPump with no curVehicle, in FindObjectsOfType order, or null if all are
    /// taken; it searches the scene on every call.
    /// </summary>
    private AirPump GetEmptyAirPump()
    {
        var pumps = FindObjectsOfType<AirPump>();
        foreach (var pump in pumps)
        {
            if (pump.curVehicle == null)
            {
                return pump;
            }
        }
        return null;
    }

    /// <summary>
    /// A window counts as dirty while its alpha is above 0.5; an empty array returns true.
    /// </summary>
    private bool AllWindowsCleaned(MeshRenderer[] meshRenderers)
    {
        foreach (var meshRenderer in meshRenderers)
        {
            if (meshRenderer.material.color.a > 0.5f)
            {
                return false;
            }
        }
        return true;
    }
    

    IEnumerator WaitForCustomer()
    {
        // Leaves the loop when the customer is gone (a destroyed object compares as null) or
        // waitForCustomer is cleared.
        while (customer && waitForCustomer)
        {
            yield return null;
        }

        if (gasPump)
        {
            gasPump.UpdateLabelWithNetwork(0, 0);
        }

        var dirtyVehicle = true;

        if (attachedCharacter)
        {
            attachedCharacter.currentUnityEvent.Invoke();
        }

        goAway = true;
        int ran;

        // Fuel earnings are credited only when the tank reached 100.
        if (gasAmount >= 100)
        {
            GameManager.instance.networkPlayer.OnAddCash(payout);
        }

        if (dirtyVehicle)
        {
            // Routing roll from 0 to 9. With the wash machine locked, 0–3 is re-rolled to 4–9, so
            // only 4–5 reach the manual wash. Branches are tried in order: below 6 goes to the
            // free automatic wash, then the free manual area; below 9 goes to the free unlocked
            // lift; after that, any free air pump; otherwise the car leaves. With everything free:
            // 60% wash, 30% lift, 10% air pump.
            ran = UnityEngine.Random.Range(0, 10);
            if (!CarWashMachine.instance.isUnlocked && ran >= 0 && ran < 4)
            {
                ran = UnityEngine.Random.Range(4, 10);
            }
            // The pump is looked up before branching but claimed only in the air-pump branch.
            airPump = GetEmptyAirPump();
            if (ran < 6 && CarWashMachine.instance.isUnlocked && CarWashMachine.instance.curVehicle == null)
            {
                CarWashMachine.instance.curVehicle = this;
                targetPos = new Vector3(0, -10000, 0);
                var trafficCar1 = GetComponent<TrafficCar>();
                // Clearing the listeners first means each station sets only its own reached flag
                // when TrafficCar arrives.
                trafficCar1.onStationReachEvent.RemoveAllListeners();
                trafficCar1.onStationReachEvent.AddListener(() => { reachedToCarWash = true; });
                trafficCar1.enabled = true;
                // Physics is turned back on so TrafficCar can drive the car along the new path.
                GetComponent<Rigidbody>().isKinematic = false;
                trafficCar1.Init(GetComponent<TrafficCar>().curStationPath.washPath.gameObject);
                
                StartCoroutine(CarWash());
            }
            else if (ran < 6 && ManualWashArea.instance.curVehicle == null)
            {
                ManualWashArea.instance.curVehicle = this;
                targetPos = new Vector3(0, -10000, 0);
                var trafficCar1 = GetComponent<TrafficCar>();
                trafficCar1.onStationReachEvent.RemoveAllListeners();
                trafficCar1.onStationReachEvent.AddListener(() => { reachedToCarWash = true; });
                trafficCar1.enabled = true;
                GetComponent<Rigidbody>().isKinematic = false;
                trafficCar1.Init(GetComponent<TrafficCar>().curStationPath.manualWashPath.gameObject);
                
                StartCoroutine(ManualCarWash());
            }
            else if (ran < 9 && VehicleLift.instance.isUnlocked && VehicleLift.instance.curVehicle == null)
            {
                VehicleLift.instance.curVehicle = this;
                targetPos = new Vector3(0, -10000, 0);
                var ran2 = UnityEngine.Random.Range(0, 10);
                // ran2 below 4 gives a 40% paint job when canGoToPaint allows it; taskIsPaint
                // tells the lift which job is running.
                var paintChance = 4;
                if (ran2 < paintChance && canGoToPaint)
                {
                    var trafficCar1 = GetComponent<TrafficCar>();
                    trafficCar1.onStationReachEvent.RemoveAllListeners();
                    trafficCar1.onStationReachEvent.AddListener(() => { reachedToCarLift = true; });
                    trafficCar1.enabled = true;
                    GetComponent<Rigidbody>().isKinematic = false;
                    trafficCar1.Init(GetComponent<TrafficCar>().curStationPath.liftPath.gameObject);
                    StartCoroutine(ToPaint());
                    VehicleLift.instance.taskIsPaint = true;
                }
                else
                {
                    var trafficCar2 = GetComponent<TrafficCar>();
                    trafficCar2.onStationReachEvent.RemoveAllListeners();
                    trafficCar2.onStationReachEvent.AddListener(() => { reachedToCarLift = true; });
                    trafficCar2.enabled = true;
                    GetComponent<Rigidbody>().isKinematic = false;
                    trafficCar2.Init(GetComponent<TrafficCar>().curStationPath.liftPath.gameObject);
                    StartCoroutine(ToLift());
                    VehicleLift.instance.taskIsPaint = false;
                }
            }
            else if (airPump != null)
            {
                airPump.curVehicle = this;
                var trafficCar1 = GetComponent<TrafficCar>();
                trafficCar1.onStationReachEvent.RemoveAllListeners();
                trafficCar1.onStationReachEvent.AddListener(() => { reachedToAirPump = true; });
                trafficCar1.enabled = true;
                GetComponent<Rigidbody>().isKinematic = false;
                trafficCar1.Init(GetComponent<TrafficCar>().curStationPath.airPumpPath.gameObject);
                StartCoroutine(ToAirPump());
            }
            else
            {
                // No station is free, so the car leaves straight away.
                GetComponent<TrafficCar>().OnFuelComplete(true);
            }
        }
        else
        {
            GameManager.instance.networkPlayer.OnReputationAdd(4);
            GetComponent<TrafficCar>().OnFuelComplete(true);
        }

        // The customer object stays for 155 seconds after routing, and only if one exists.
        if (customer || fakeCustomer)
        {
            yield return new WaitForSeconds(155f);
        }

        if (customer)
        {
            NetworkServer.Destroy(customer.gameObject);
        }
        else if (fakeCustomer)
        {
            NetworkServer.Destroy(fakeCustomer.gameObject);
        }
    }

    /// <summary>
    /// Automatic wash. It frees the gas point, waits for arrival and snaps to the entry pose. It
    /// then waits for the machine to be on and slides toward the exit, pausing whenever the machine
    /// is off. Finally it leaves, frees the slot, switches the machine off and pays 35 ×
    /// carWashPriceMultiplier.
    /// </summary>
    IEnumerator CarWash()
    {
        GetComponent<TrafficCar>().ResetWheelColliders();
        gasPoint.isInUse = false;
        var enterPosition = CarWashMachine.instance.enterPositionTransform.position;
        while (!reachedToCarWash)
        {
            yield return null;
        }

        GetComponent<TrafficCar>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position = enterPosition;
        transform.rotation = CarWashMachine.instance.enterPositionTransform.rotation;
        while (!CarWashMachine.instance.state)
        {
            yield return null;
        }

        // Runs the operator's pending event, if there is one, once the machine starts.
        if (CarWashMachine.instance.attachedCharacter && CarWashMachine.instance.attachedCharacter.currentUnityEvent != null)
        {
            CarWashMachine.instance.attachedCharacter.currentUnityEvent.Invoke();
        }

        // This local is separate from the field of the same name and only guides the slide.
        var targetPos = CarWashMachine.instance.exitPositionTransform.position;
        // Moves 1 unit per second only while the machine state is on, and stops within 2 units of
        // the exit.
        while (Vector3.Distance(transform.position, targetPos) > 2)
        {
            if (CarWashMachine.instance.state)
            {
                transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * 1);
            }
            yield return null;
        }

        GetComponent<TrafficCar>().Init(CarWashMachine.instance.exitPath.gameObject);
        GetComponent<TrafficCar>().OnFuelComplete(false);
        CarWashMachine.instance.curVehicle = null;
        GameManager.instance.networkPlayer.CarWashMachineStateChange(false);
        GameManager.instance.networkPlayer.OnAddCash(35f * GameManager.instance.carWashPriceMultiplier);
    }

    /// <summary>
    /// Manual wash: parks at the entry, clears washed and waits for it for up to 600 seconds of
    /// game time. The car leaves either way and pays 10 × carWashPriceMultiplier only if washed.
    /// </summary>
    IEnumerator ManualCarWash()
    {
        GetComponent<TrafficCar>().ResetWheelColliders();
        gasPoint.isInUse = false;
        while (!reachedToCarWash)
        {
            yield return null;
        }

        GetComponent<TrafficCar>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position = ManualWashArea.instance.enterPositionTransform.position;
        transform.rotation = ManualWashArea.instance.enterPositionTransform.rotation;
        // Clearing washed first stops an earlier vehicle's wash from counting for this one.
        ManualWashArea.instance.washed = false;
        var time = 0f;
        while (!ManualWashArea.instance.washed && time < 600)
        {
            time += Time.deltaTime;
            yield return null;
        }

        GetComponent<TrafficCar>().Init(ManualWashArea.instance.exitPath.gameObject);
        GetComponent<TrafficCar>().OnFuelComplete(false);
        ManualWashArea.instance.curVehicle = null;
        if (ManualWashArea.instance.washed)
        {
            GameManager.instance.networkPlayer.OnAddCash(10f * GameManager.instance.carWashPriceMultiplier);
        }
        else
        {
            NotificationController.instance.SendNotification("Manual Wash", "No wash no cash..");
        }
    }

    /// <summary>
    /// Arms the fuel interaction; OnFuelInteractionComplete checks the outline this enables.
    /// </summary>
    public void SetInteractable()
    {
        canInteractable = true;
        GetComponent<Outline>().enabled = true;
    }

    /// <summary>
    /// Hides the chosen wheel and puts an outlined, kinematic clone with a convex collider in its
    /// place, linked back through RepariableWheel. index must be inside the wheel array; ToLift
    /// passes Random.Range(0, Length).
    /// </summary>
    public void AddRepariablePart(int index)
    {
        interactInfo = "Interact_SetWheel";

        targetWheel = GetComponent<TrafficCar>().wheel[index];
        cloneWheel = Instantiate(targetWheel.gameObject, targetWheel.position, targetWheel.rotation, targetWheel.parent);
        targetWheel.gameObject.SetActive(false);
        cloneWheel.AddComponent<Outline>().OutlineColor = Color.yellow;
        cloneWheel.GetComponent<Outline>().OutlineWidth = 5;
        cloneWheel.GetComponent<Outline>().OutlineMode = Outline.Mode.OutlineVisible;
        cloneWheel.layer = 8;
        cloneWheel.AddComponent<MeshCollider>().convex = true;
        cloneWheel.AddComponent<Rigidbody>().isKinematic = true;
        cloneWheel.AddComponent<RepariableWheel>().vehicle = this;
        cloneWheel.GetComponent<RepariableWheel>().interactInfo = "Interact_TakeOffTheWell";
        // Unparenting with worldPositionStays keeps the clone's pose but stops it from following
        // the car.
        cloneWheel.transform.SetParent(null, true);

        if (VehicleLift.instance.attachedCharacter && VehicleLift.instance.attachedCharacter.currentUnityEvent != null)
        {
            VehicleLift.instance.attachedCharacter.currentUnityEvent.Invoke();
        }
        // ToLift waits for this together with partRepaired.
        partAdded = true;
    }

    /// <summary>
    /// Shows the real wheel and removes the clone; it does nothing when neither exists.
    /// </summary>
    public void OnWheelSetted()
    {
        if (targetWheel)
        {
            targetWheel.gameObject.SetActive(true);
        }

        if (cloneWheel)
        {
            Destroy(cloneWheel);
        }
    }

    public void AddPumpablePart(int index, Vector3 pos)
    {
        targetWheel = GetComponent<TrafficCar>().wheel[index];
        // The direction is normalized before x and y are zeroed, so only the sign of z matters:
        // positive z faces the spawned pump at yaw 90, otherwise -90.
        var vehicleDir = (targetWheel.position - transform.position).normalized;
        vehicleDir.x= 0;
        vehicleDir.y = 0;
        cloneWheel = Instantiate(GameManager.instance.airPumpObject, pos, Quaternion.Euler(0, vehicleDir.z > 0 ? 90 : -90, 0));
        cloneWheel.GetComponent<PumpableWheel>().vehicle = this;
        // The spawned pump is stored in cloneWheel and linked back through PumpableWheel.
        cloneWheel.GetComponent<LineRendererForPump>().OnStart();
    }

    public void DoPaint()
    {
        if (paintable)
        {
            // Each call closes deltaTime × 2 of the gap between the first mesh's color and
            // targetColor, about 3.3% at 60 fps, and gives that one color to every body mesh.
            var c = Color.Lerp(bodyMeshes[0].material.color, targetColor, Time.deltaTime * 2f);
            foreach (var meshRenderer in bodyMeshes)
            {
                meshRenderer.material.color = c;
            }

            if (Time.time > lastModifyTime + 1)
            {
                lastModifyTime = Time.time;
                // Sends the current color and whether it is within tolerance of the target, at
                // most once per second.
                GameManager.instance.networkPlayer.SendPaintData(netId, IsEqualTo(c, targetColor), c, GameManager.instance.networkPlayer.netId);
            }
        }
    }

    public void OnPainted()
    {
        RemovePaintablePart();
    }

    /// <summary>
    /// Compares r, g and b within 0.05 each and ignores alpha; for example, r 0.52 against 0.50
    /// counts as equal.
    /// </summary>
    private bool IsEqualTo(Color me, Color other)
    {
        return Mathf.Abs(me.r - other.r) <= 0.05f && Mathf.Abs(me.g - other.g) <= 0.05f && Mathf.Abs(me.b - other.b) <= 0.05f;
    }

    public void AddPaintablePart()
    {
        paintable = true;
    }

    public void RemovePaintablePart()
    {
        paintable = false;
    }

    /// <summary>
    /// Wheel-change job on the lift. It parks the car and raises it, asks for a random wheel to be
    /// swapped and waits for the part to be added and repaired. It then lowers the car, restores
    /// the wheel, frees the lift and pays a flat 95.
    /// </summary>
    IEnumerator ToLift()
    {
        gasPoint.isInUse = false;
        var target = VehicleLift.instance.vehicleParkPositionTransform.position;

        while (!reachedToCarLift)
        {
            yield return null;
        }

        // If fuel is still flowing or a hose is showing when the car arrives, GasFilled ends the
        // fueling state first.
        if (!disabled && (gasFilling || pumpRopeObject && pumpRopeObject.activeSelf || pumpRopeObjectForRight && pumpRopeObjectForRight.activeSelf))
        {
            GasFilled();
        }

        GetComponent<TrafficCar>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        UIManager.instance.repairTaskText.text = LocalizationManager.instance.GetLocalizedTextWithKey("Task_ChangeWheel");

        // If the lift state is already on, an interaction with false is sent; the loop below then
        // waits until the state turns true.
        if (VehicleLift.instance.state)
        {
            GameManager.instance.networkPlayer.CallCmdTryInteract(VehicleLift.instance.netId, false, GameManager.instance.networkPlayer.netId);
        }

        transform.position = target;
        // The car parks at -90 degrees to the park transform and leaves at +90.
        transform.rotation = VehicleLift.instance.vehicleParkPositionTransform.rotation * Quaternion.Euler(0, -90, 0);
        while (!VehicleLift.instance.state)
        {
            yield return null;
        }

        var timer = 0f;
        // Raises the platform at 1 unit per second until local y reaches 2, for 3.5 seconds, with
        // the car following. Starting at 0, it tops out after 2 seconds and holds for 1.5.
        while (timer < 3.5f)
        {
            timer += Time.deltaTime;
            if (VehicleLift.instance.vehicleParkPositionTransform.localPosition.y < 2)
            {
                VehicleLift.instance.vehicleParkPositionTransform.localPosition += Vector3.up * Time.deltaTime * 1;
            }
            transform.position = VehicleLift.instance.vehicleParkPositionTransform.position;
            yield return null;
        }

        GameManager.instance.networkPlayer.AddRepariablePartToVehicle(netId, UnityEngine.Random.Range(0, GetComponent<TrafficCar>().wheel.Length));
        while (!partRepaired || !partAdded)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.75f);

        timer = 0f;
        // Lowers the platform at 1 unit per second toward local y 0 over 5 seconds; from 2 it
        // reaches the bottom in about 2 seconds.
        while (timer < 5)
        {
            timer += Time.deltaTime;
            if (VehicleLift.instance.vehicleParkPositionTransform.localPosition.y > 0)
            {
                VehicleLift.instance.vehicleParkPositionTransform.localPosition -= Vector3.up * Time.deltaTime * 1;
            }
            transform.position = VehicleLift.instance.vehicleParkPositionTransform.position;
            yield return null;
        }

        transform.rotation = VehicleLift.instance.vehicleParkPositionTransform.rotation * Quaternion.Euler(0, 90, 0);
        GetComponent<TrafficCar>().Init(VehicleLift.instance.exitPath.gameObject);
        GetComponent<TrafficCar>().OnFuelComplete(false);
        if (wheelTransform)
        {
            Destroy(wheelTransform.gameObject);
        }
        OnWheelSetted();
        VehicleLift.instance.curVehicle = null;
        GameManager.instance.networkPlayer.LiftMachineStateChange(false);
        GameManager.instance.networkPlayer.OnAddCash(95f);
    }

    /// <summary>
    /// Paint job on the lift: like ToLift, but the platform rises only to 1.1, the car waits until
    /// paintable is cleared, and the pay of 80 comes only if painting took 150 seconds or less.
    /// </summary>
    IEnumerator ToPaint()
    {
        gasPoint.isInUse = false;
        var target = VehicleLift.instance.vehicleParkPositionTransform.position;

        while (!reachedToCarLift)
        {
            yield return null;
        }

        if (!disabled && (gasFilling || pumpRopeObject && pumpRopeObject.activeSelf || pumpRopeObjectForRight && pumpRopeObjectForRight.activeSelf))
        {
            GasFilled();
        }

        GetComponent<TrafficCar>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        UIManager.instance.repairTaskText.text = LocalizationManager.instance.GetLocalizedTextWithKey("Task_PaintCar");

        if (VehicleLift.instance.state)
        {
            GameManager.instance.networkPlayer.CallCmdTryInteract(VehicleLift.instance.netId, false, GameManager.instance.networkPlayer.netId);
        }

        transform.position = target;
        transform.rotation = VehicleLift.instance.vehicleParkPositionTransform.rotation * Quaternion.Euler(0, -90, 0);
        while (!VehicleLift.instance.state)
        {
            yield return null;
        }

        var timer = 0f;
        while (timer < 3.5f)
        {
            timer += Time.deltaTime;
            if (VehicleLift.instance.vehicleParkPositionTransform.localPosition.y < 1.1f)
            {
                VehicleLift.instance.vehicleParkPositionTransform.localPosition += Vector3.up * Time.deltaTime * 1;
            }
            transform.position = VehicleLift.instance.vehicleParkPositionTransform.position;
            yield return null;
        }

        GameManager.instance.networkPlayer.AddPaintablePartToVehicle(netId);
        // Set locally as well as over the network, so the wait loop below starts at once.
        paintable = true;

        var playTime = 0f;
        while (paintable)
        {
            // playTime counts game time spent painting and decides whether the job pays.
            playTime += Time.deltaTime;
            yield return null;
        }

        yield return new WaitForSeconds(0.75f);

        timer = 0f;
        while (timer < 5)
        {
            timer += Time.deltaTime;
            if (VehicleLift.instance.vehicleParkPositionTransform.localPosition.y > 0)
            {
                VehicleLift.instance.vehicleParkPositionTransform.localPosition -= Vector3.up * Time.deltaTime * 1;
            }
            transform.position = VehicleLift.instance.vehicleParkPositionTransform.position;
            yield return null;
        }

        transform.rotation = VehicleLift.instance.vehicleParkPositionTransform.rotation * Quaternion.Euler(0, 90, 0);
        GetComponent<TrafficCar>().Init(VehicleLift.instance.exitPath.gameObject);
        GetComponent<TrafficCar>().OnFuelComplete(false);
        VehicleLift.instance.curVehicle = null;
        GameManager.instance.networkPlayer.LiftMachineStateChange(false);

        if (playTime <= 150)
        {
            GameManager.instance.networkPlayer.OnAddCash(80);
        }
        GameManager.instance.networkPlayer.RemovePaintablePartToVehicle(netId);
    }

    /// <summary>
    /// Air-pump job: frees the gas point, waits for arrival, parks at the pump, and picks a wheel
    /// and pump spot. It then waits for partRepaired, removes the pump part, leaves and pays 10 ×
    /// wheelPumpPriceMultiplier.
    /// </summary>
    IEnumerator ToAirPump()
    {
        gasPoint.isInUse = false;

        while (!reachedToAirPump)
        {
            yield return null;
        }

        GetComponent<TrafficCar>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position = airPump.vehiclePositionTransform.position;
        transform.rotation = airPump.vehiclePositionTransform.rotation;

        yield return new WaitForSeconds(0.25f);

        // A wheel left over from an earlier job is reused; otherwise a random one is picked.
        if (!targetWheel)
        {
            targetWheel = GetComponent<TrafficCar>().wheel[UnityEngine.Random.Range(0, GetComponent<TrafficCar>().wheel.Length)];
        }

        // Only the z part of the normalized direction is kept, and the spot lies twice that far
        // along z from the wheel at a fixed height. For example, a normalized direction of (0.6,
        // 0, 0.8) places it 1.6 units along z.
        var vehicleDir = (targetWheel.position - transform.position).normalized;
        vehicleDir.x = 0;
        vehicleDir.y = 0;
        var target = targetWheel.position + vehicleDir * 2;
        target.y = 0.732f;
        // IndexOf turns the chosen wheel back into its array index for the network call.
        GameManager.instance.networkPlayer.AddPumpPartToVehicle(netId, System.Array.IndexOf(GetComponent<TrafficCar>().wheel, targetWheel), target);

        while (!partRepaired)
        {
            yield return null;
        }

        GameManager.instance.networkPlayer.RemovePumpPartToVehicle(netId);

        yield return new WaitForSeconds(1);

        GetComponent<TrafficCar>().Init(airPump.exitPath.gameObject);
        GetComponent<TrafficCar>().OnFuelComplete(false);
        airPump.curVehicle = null;
        GameManager.instance.networkPlayer.OnAddCash(10f * GameManager.instance.wheelPumpPriceMultiplier);
    }
}
