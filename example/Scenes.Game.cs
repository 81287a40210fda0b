// The game scene and the prefabs the network manager hands on.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    public static GameObject playerPrefab, lobbyRowPrefab;
    public static List<GameObject> spawnPrefabs = new List<GameObject>();
    public static GameObject[] npcPrefabs = new GameObject[0];

    static void MakePrefabs()
    {
        spawnPrefabs.Clear();
        playerPrefab = Host.MakePrefab(New("Player"));
        playerPrefab.AddComponent<NetworkIdentity>();
        playerPrefab.AddComponent<CharacterController>();
        NetworkPlayer player = playerPrefab.AddComponent<NetworkPlayer>();
        FirstPersonController fps = playerPrefab.AddComponent<FirstPersonController>();
        fps.enabled = false;
        playerPrefab.AddComponent<RigidbodyPickUp>().enabled = false;
        playerPrefab.AddComponent<Equipment>();
        playerPrefab.AddComponent<CustomizableCharacter>().randomizeOnStart = false;
        playerPrefab.AddComponent<PlayerSkin>();
        Animator model = New<Animator>("Model", playerPrefab.transform);
        model.gameObject.AddComponent<CharacterAnimatorIK>();
        model.SetBoneTransform(HumanBodyBones.Head, New("Head", model.transform).transform);
        model.transform.Find("Head").localPosition = new Vector3(0, 1.7f, 0);
        player.myCamera = New<Camera>("Camera", playerPrefab.transform);
        player.myCamera.transform.localPosition = new Vector3(0, 1.6f, 0);
        player.myCamera.gameObject.SetActive(false);
        player.label = New<Text>("Label", playerPrefab.transform);
        player.myMapVisualObject = New("MapVisual", playerPrefab.transform);

        lobbyRowPrefab = Host.MakePrefab(New("LobbyRow"));
        SteamLobbyUI row = lobbyRowPrefab.AddComponent<SteamLobbyUI>();
        Fill(row);
        lobbyRowPrefab.AddComponent<Button>().onClick.AddListener(row.OnJoinClicked);
    }

    static void BuildGame()
    {
        GameManager game = New<GameManager>("GameManager");
        Fill(game);
        UIManager ui = New<UIManager>("UIManager");
        Fill(ui);
    }

    // Gives every empty inspector reference of a component (public, not [HideInInspector]) a blank
    // placeholder object under it, as the scene file would hold one: art and UI with no content.
    public static void Fill(Component c, int depth = 0)
    {
        Assembly game = typeof(GameManager).Assembly;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.IsDefined(typeof(HideInInspector)) || f.GetValue(c) is UnityEngine.Object o && o) continue;
            if (t == typeof(GameObject)) f.SetValue(c, New(f.Name, c.transform));
            else if (t == typeof(Transform)) f.SetValue(c, New(f.Name, c.transform).transform);
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.Assembly != game || depth < 1))
            {
                Component added = New(f.Name, c.transform).AddComponent(t);
                f.SetValue(c, added);
                if (t.Assembly == game) Fill(added, depth + 1);
            }
        }
    }
}
