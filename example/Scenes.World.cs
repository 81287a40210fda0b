// The world's fun parts (region x = 800): the club's music and disco lights, the attendants, the slot
// machine, darts, ping-pong, the basketball hoop, the soccer ball, the punk and the bat, a TV and a chair.
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static partial class Scenes
{
    // The bat is held in the player's equipment slot 2, which no Item_* class equips: the HUD's bat button does.
    public const int BatSlot = 2;

    static partial void MakeWorldPrefabs()
    {
        GameObject bat = playerPrefab.GetComponent<Equipment>().equipments[BatSlot];
        bat.AddComponent<Animator>();
        bat.AddComponent<BoxCollider>().isTrigger = true;
        bat.AddComponent<BaseballBat>();
    }

    static partial void BuildWorld()
    {
        // Music areas: the club plays disco music with its lights, the street its own music.
        MusicArea("ClubMusic", 805, 5, true);
        MusicArea("StreetMusic", 800, -20, false);
        At(New<MeshRenderer>("Spotlight").transform, 805, 4, 5).gameObject.AddComponent<ScrollUV_Spotlight>();
        MeshRenderer floor = New<MeshRenderer>("DanceFloor");
        At(floor.transform, 805, 0, 5);
        floor.materials = new[] { new Material(), new Material() };
        floor.gameObject.AddComponent<DanceFloor_RandomColours>();

        // Attendants.
        At(Net<NightClub_Girl>("NightClubGirl").transform, 810, 1, 0).gameObject.AddComponent<Animator>();
        At(Net<Casino_Girl>("CasinoGirl").transform, 820, 1, 0);
        game.girlSleepPosition = At(New("GirlSleepPosition").transform, 810, 0, 10).gameObject;

        // Slot machine and its panel: bets, spin and close buttons wired to GameManager.
        At(Local<SlotMachine_Interactable>("SlotMachine").transform, 830, 1, 0).gameObject.AddComponent<SlotMachine>().enabled = false;
        ui.slotPanel = Hidden("SlotPanel", canvas);
        foreach (int bet in new[] { 10, 50, 100 })
            New<Button>("Bet" + bet, ui.slotPanel.transform).onClick.AddListener(() => game.Bet(bet));
        New<Button>("Spin", ui.slotPanel.transform).onClick.AddListener(game.OnSpinButtonClick);
        New<Button>("Close", ui.slotPanel.transform).onClick.AddListener(game.CloseSpinPanel);

        // Darts: a solo game; three darts thrown at the board.
        Darts darts = Net<Darts>("Darts");
        At(darts.transform, 840, 1.5f, 0);
        darts.requiredPlayer = 1;
        MinigameCamera(darts, 0.1f, -3);
        GameObject board = New("DartBoard");
        At(board.transform, 840, 1.6f, 4).gameObject.AddComponent<BoxCollider>();
        board.tag = "DartBoard";
        darts.darts = new DartData[3];
        for (int i = 0; i < 3; i++)
        {
            Rigidbody dart = New<Rigidbody>("Dart" + i);
            At(dart.transform, 838 + i, 1, -1);
            dart.gameObject.AddComponent<CapsuleCollider>();
            dart.gameObject.AddComponent<NetworkIdentity>();
            dart.gameObject.AddComponent<Dart>();
            darts.darts[i] = new DartData { rb = dart };
        }

        // Ping-pong: two players, a paddle each, a ball, the info panel.
        PingPong pingPong = Net<PingPong>("PingPong");
        At(pingPong.transform, 850, 1, 0);
        MinigameCamera(pingPong, 1, -2);
        pingPong.pingPongPanel = Hidden("PingPongPanel", canvas);
        pingPong.infoText = New<TextMeshProUGUI>("Info", pingPong.pingPongPanel.transform);
        Paddle(pingPong.player1, -1.5f);
        Paddle(pingPong.player2, 1.5f);
        GameObject ball = At(pingPong.ball, 850, 1.2f, 3).gameObject;
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<PingPongBall>();

        // Basketball hoop and a ball to carry and throw; the soccer ball.
        Ball_Hoop hoop = New<Ball_Hoop>("Hoop");
        At(hoop.transform, 860, 3, 3);
        hoop.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Fill(hoop);
        Carriable basketball = Net<Carriable>("Basketball");
        At(basketball.transform, 860, 1, 0);
        basketball.hungry = basketball.thirsty = 0;
        basketball.gameObject.AddComponent<Rigidbody>();
        basketball.gameObject.AddComponent<Ball_Self>();
        GameObject soccer = New("SoccerBall");
        At(soccer.transform, 870, 0.5f, 0);
        soccer.AddComponent<NetworkIdentity>();
        soccer.AddComponent<Rigidbody>();
        soccer.AddComponent<SphereCollider>();
        soccer.AddComponent<SoccerBall>();

        // The punk, out at night; his ragdoll.
        Punk punk = Net<Punk>("Punk");
        At(punk.transform, 880, 1, 0);
        punk.gameObject.AddComponent<Animator>();
        New<Rigidbody>("Hips", punk.transform).isKinematic = true;
        Object.FindObjectOfType<DayAndNightControl>().punkObjects = new[] { punk.gameObject };
        New<Button>("BatButton", canvas).onClick.AddListener(() => game.OnEquip(BatSlot));

        // A TV and its URL panel; a chair.
        Buy_TV tv = Net<Buy_TV>("TV");
        At(tv.transform, 890, 1, 0);
        tv.cost = 300;
        GameObject screen = New("Screen", tv.transform);
        screen.AddComponent<AudioSource>();
        screen.AddComponent<MeshRenderer>().enabled = false;
        screen.AddComponent<UnityEngine.Video.VideoPlayer>();
        screen.AddComponent<YoutubePlayer.YoutubePlayer>();
        ui.tvPanel = Hidden("TvPanel", canvas);
        New<TMP_InputField>("Url", ui.tvPanel.transform).onEndEdit.AddListener(ui.ChangeTVUrl);
        New<Button>("Close", ui.tvPanel.transform).onClick.AddListener(ui.CloseUrlPanel);
        At(Net<Buy_Chair>("Chair").transform, 900, 0.5f, 0).GetComponent<Buy_Chair>().cost = 50;
    }

    static void MusicArea(string name, float x, float z, bool disco)
    {
        MusicChangeArea area = New<MusicChangeArea>(name);
        At(area.transform, x, 1, z);
        area.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        area.isDisco = disco;
        area.clip = new[] { AudioClip.Create(name + "A", 600, 1, 10, false), AudioClip.Create(name + "B", 600, 1, 10, false) };
    }

    // The game's own view, off until the player joins.
    static void MinigameCamera(Minigame minigame, float y, float z)
    {
        minigame.cameraObject.AddComponent<Camera>().transform.localPosition = new Vector3(0, y, z);
        minigame.cameraObject.SetActive(false);
    }

    static void Paddle(Rigidbody paddle, float z)
    {
        At(paddle.transform, 850, 1.2f, 3 + z);
        paddle.gameObject.AddComponent<NetworkIdentity>();
        paddle.gameObject.AddComponent<BoxCollider>();
        paddle.tag = "Paddle";
    }
}
