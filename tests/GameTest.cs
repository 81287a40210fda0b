// Each test starts the program afresh: the game's static fields as a new process has them, a new data
// folder, the scenes registered as the start does, the engine's log kept so that a test fails on any
// exception the game's code throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BayatGames.SaveGameFree;
using Michsky.UI.ModernUIPack;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Application.persistentDataPath = data;
        Host.log = log;
        NewProcess();
    }

    // The game's static fields as they stand before its code first runs (lists copied).
    static readonly List<(FieldInfo field, object value)> statics = Statics();

    static List<(FieldInfo, object)> Statics()
    {
        var all = new List<(FieldInfo, object)>();
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
            if (!type.ContainsGenericParameters)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) all.Add((f, Copy(f.GetValue(null))));
        return all;
    }

    static object Copy(object value) => value is IList list && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), list) : value;

    static void NewProcess()
    {
        Host.Reset();
        foreach ((FieldInfo field, object value) in statics) field.SetValue(null, Copy(value));
        Scenes.Register();
    }

    // The program quit and started again on the same saved data, and a game hosted.
    protected static NetworkPlayer Restart()
    {
        NewProcess();
        return HostGame();
    }

    // A second player's replica on the host; its commands reach the host as that player sends them.
    protected static NetworkPlayer SecondPlayer()
    {
        GameObject other = UnityEngine.Object.Instantiate(Scenes.playerPrefab);
        UnityEngine.Networking.NetworkServer.Spawn(other);
        Host.Step();
        return other.GetComponent<NetworkPlayer>();
    }

    protected static GameManager Game => GameManager.instance;

    // The scene's first object of the type, or the first of that name.
    protected static T Find<T>(string name = null) where T : UnityEngine.Object => Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), c => name == null || c.name == name);

    public virtual void Dispose()
    {
        Host.Reset();
        Host.log = null;
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    protected static void LoadMenu()
    {
        SceneManager.LoadScene(Scenes.Menu);
        Host.Step();
    }

    // Hosts a game as a player does behind the Steam check: the play panel's create-match button.
    protected static NetworkPlayer HostGame()
    {
        LoadMenu();
        MenuManager.instance.playPanelObject.GetComponentInChildren<CreateMatchButton>(true).GetComponent<Button>().onClick.Invoke();
        Assert.True(Host.RunUntil(() => GameManager.instance && GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.loaded, 10));
        Host.Step(3); // the steam ids' round trip (command, RPC, command, RPC) that sets the player's cash
        return GameManager.instance.networkPlayer;
    }

    // A key press as the player makes it: held for one frame, then released.
    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Host.Step();
        Input.SetKey(key, false);
        Host.Step();
    }

    // Stands the local player 1.5 units from the target's collider, its camera looking at it.
    protected static void LookAt(Component target)
    {
        Vector3 point = target.GetComponent<Collider>() ? target.GetComponent<Collider>().bounds.center : target.transform.position;
        Camera camera = GameManager.instance.networkPlayer.myCamera;
        Vector3 from = point - target.transform.forward * 1.5f;
        GameManager.instance.networkPlayer.transform.position = from - camera.transform.localPosition;
        camera.transform.position = from;
        camera.transform.LookAt(point);
    }

    // Looks at the target and presses the Interact key; the interaction reaches the object by the
    // network (CmdTryInteract, RpcInteract) and the next interaction is allowed half a second later.
    protected static void Interact(Component target)
    {
        LookAt(target);
        Press(InputManager.instance.GetKey("Interact"));
        Host.Run(0.5f);
    }

    // Clicks a button (the component's own, or the one at the path under it) and lets a frame pass.
    protected static void Click(Component c, string path = null)
    {
        (path == null ? c : c.transform.Find(path)).GetComponent<Button>().onClick.Invoke();
        Host.Step();
    }

    // Types into the input field at the path under the panel and ends the edit; a frame passes.
    protected static void Type(GameObject panel, string field, string text)
    {
        TMP_InputField input = panel.transform.Find(field).GetComponent<TMP_InputField>();
        input.text = text;
        input.onEndEdit.Invoke(text);
        Host.Step();
    }

    // Opens the computer and its tab.
    protected static ComputerPanel OpenComputer(string tab)
    {
        Interact(Find<Computer>());
        ComputerPanel pc = UIManager.instance.computerPanelComponent;
        Assert.True(pc.gameObject.activeSelf);
        Click(pc, "Tab" + tab);
        return pc;
    }

    // The host's time of day as the game shows it (HH:MM).
    protected static string ClockText()
    {
        float hours = 24 * DayAndNightControl.instance.currentTime;
        return $"{(int)hours:00}:{(int)(60 * (hours - (int)hours)):00}";
    }

    // Looks at the target and clicks the left mouse button (picks up, swings, ...).
    protected static void ClickOn(Component target)
    {
        LookAt(target);
        Press(KeyCode.Mouse0);
    }

    // The notifications shown since the last call, as "title: description"; the player reads and dismisses them.
    protected static List<string> Notices()
    {
        NotificationManager[] all = UnityEngine.Object.FindObjectsOfType<NotificationManager>();
        foreach (NotificationManager n in all) UnityEngine.Object.Destroy(n.gameObject);
        return all.Select(n => n.title + ": " + n.description).ToList();
    }

    // How many of the notifications shown since the last call read the description.
    protected static int Noticed(string description) => Notices().Count(n => n.EndsWith(": " + description));

    // The game shows no notification in the scene's first five seconds.
    protected static void WaitForNotices() => Host.RunUntil(() => Time.timeSinceLevelLoad > 5, 6);

    // The player's own purse as a saved game holds it.
    protected static void SavePurse(float cash) => SaveGame.Save(SteamFriends.GetFriendPersonaName(SteamUser.GetSteamID()) + "_Cash", cash);

    // The host's clock set to a time of day; the time goes to every player as the clock sends it.
    protected static void Clock(float time)
    {
        DayAndNightControl.instance.currentTime = time;
        Game.networkPlayer.SyncTime();
    }

    // The spawner's customer cars (ambient traffic drives TrafficCars too).
    protected static List<Vehicle> CustomerCars() => Vehicle.list.FindAll(v => v.gasPoint.gasPump);

    // Runs until the spawner's count-th car waits at the station entrance, lets it in as the engine's trigger
    // message would, and runs until it stands at its gas point ready for the pump.
    protected static Vehicle ArriveCar(int count = 1)
    {
        Transform road = VehicleSpawner.instance.path.transform;
        Vector3 entrance = road.GetChild(road.childCount - 1).position;
        Vehicle car = null;
        Assert.True(Host.RunUntil(() => CustomerCars().Count == count && Vector3.Distance((car = CustomerCars()[count - 1]).transform.position, entrance) < 1.5f, 20));
        VehicleToStationTrigger.instance.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Assert.True(Host.RunUntil(() => car.setted && car.canInteractable && !car.GetComponent<TrafficCar>().enabled, 20));
        return car;
    }

    // The player fuels the car and runs until it is full and drives on. The service it then picks is drawn
    // with Random.Range(0, 10); to fix it, the engine's generator is seeded before every frame with a seed
    // whose first draws all fall in [lo, hi). With the wash and the lift locked, [0.4, 0.6) sends the car to
    // the manual wash and [0.6, 1) to the tyre pump; with them unlocked, [0, 0.6) to the car wash, [0.6, 0.9)
    // to the lift for a wheel, [0.34, 0.4) for paint.
    protected static void Fuel(Vehicle car, float lo, float hi)
    {
        int seed = 0;
        for (bool fits = false; !fits;)
        {
            UnityEngine.Random.InitState(++seed);
            fits = true;
            for (int i = 0; i < 4; i++)
            {
                float draw = UnityEngine.Random.value;
                fits &= draw >= lo && draw < hi;
            }
        }
        Interact(car);
        Assert.True(Host.RunUntil(() => { UnityEngine.Random.InitState(seed); return car.goAway; }, 30));
        Host.Step();
    }

    // A walker sent for coffee (after the till or the toilet a timer does it: Invoke "InvokeToCoffee"),
    // seated on the coffee chair.
    protected static Customer_WantCoffee CoffeeGuest(Buy_Chair chair)
    {
        Scenes.At(WalkerCustomerSpawner.instance.transform, 712, 0, -6);
        GameObject guest = WalkerCustomerSpawner.instance.Spawn(false);
        Host.Step(2);
        guest.SendMessage("InvokeToCoffee");
        Assert.True(Host.RunUntil(() => chair.wantCoffee, 10));
        return guest.GetComponent<Customer_WantCoffee>();
    }

    protected void AssertNoExceptions() => Assert.False(log.ToString().Contains("Exception:"), log.ToString());
}
