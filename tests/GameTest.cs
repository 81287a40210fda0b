// Each test starts the program afresh: the game's static fields as a new process has them, a new data
// folder, the scenes registered as the start does, the engine's log kept so that a test fails on any
// exception the game's code throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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

    protected static T Named<T>(string name) where T : Component => Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), c => c.name == name);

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

    protected void AssertNoExceptions() => Assert.False(log.ToString().Contains("Exception:"), log.ToString());
}
