/*
 * Plays the town's activities through xUnit scenarios in a hosted game. The scenarios cover music
 * areas, club and casino attendants, the slot machine, darts, ping-pong, the basketball hoop, the
 * soccer ball, the night punk, the bat, the TV, the chair and the effect pools. Start hosts with a
 * saved purse and checks that the cash arrived. MeetThePunk runs the day clock into night and puts
 * the punk in front of the player for the three punk tests. Tests feed input through GameTest
 * helpers, drive time with Host.Run and Host.Step, and count notices with Noticed. Second players
 * are made with SecondPlayer and act through their own network calls.
 */
using System.Linq;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class WorldTests : GameTest
{
    // Hosts a game with the player's saved cash; with notices, runs past the first seconds in which
    // the game shows none.
    static NetworkPlayer Start(float cash, bool notices = false)
    {
        SavePurse(cash);
        NetworkPlayer player = HostGame();
        // Tests that count notices wait first, so a refusal notice is counted from a point where
        // the game shows them. Others only run a tenth of a second.
        if (notices) WaitForNotices(); else Host.Run(0.1f);
        // Confirms the saved purse was loaded as the player's cash before the scenario starts.
        Assert.Equal(cash, Game.myCash);
        return player;
    }

    [Fact]
    public void MusicAreasSwitchTheMusicAndTheDiscoLights()
    {
        NetworkPlayer player = Start(100);
        MusicChangeArea club = Find<MusicChangeArea>("ClubMusic"), street = Find<MusicChangeArea>("StreetMusic");
        ScrollUV_Spotlight spot = Find<ScrollUV_Spotlight>();
        DanceFloor_RandomColours floor = Find<DanceFloor_RandomColours>();
        // The floor's second material is the one whose colour the dance floor changes.
        Material floorMaterial = floor.GetComponent<Renderer>().materials[1];
        AudioSource music = SoundManager.instance.musicSource;
        // Away from the club, both the spotlight scroller and the dance floor start disabled.
        Assert.False(spot.enabled || floor.enabled);

        // Entering the club area picks a clip from the club's clips, plays it and turns both light
        // effects on. Within a second the floor colour and the spotlight's texture offset must
        // have moved.
        club.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Contains(music.clip, club.clip);
        Assert.True(music.isPlaying);
        Assert.True(spot.enabled && floor.enabled);
        Color colour = floorMaterial.color;
        Host.Run(1);
        Assert.NotEqual(colour, floorMaterial.color);
        Vector2 offset = spot.GetComponent<Renderer>().material.mainTextureOffset;
        Assert.NotEqual(Vector2.zero, offset);

        // The street area swaps to a street clip and turns the effects off. The colour and offset
        // captured here must stay the same over the next second.
        street.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Contains(music.clip, street.clip);
        Assert.False(spot.enabled || floor.enabled);
        colour = floorMaterial.color;
        Host.Run(1);
        Assert.Equal(colour, floorMaterial.color);
        Assert.Equal(offset, spot.GetComponent<Renderer>().material.mainTextureOffset);
        AssertNoExceptions();
    }

    [Fact]
    public void NightClubGirlTakesThreePaymentsThenThePlayerHomeToBed()
    {
        NetworkPlayer player = Start(100);
        NightClub_Girl girl = Find<NightClub_Girl>();
        // The girl only takes the player home if a bed is owned. Hunger and thirst start at 40 so
        // the night in bed can be seen filling them.
        Game.playerHasBed = true; // a bed bought at home (E1)
        Game.hunger = Game.thirsty = 40;

        // Three payments of 10 take 100 to 70. The last one ends with the invitation and makes the
        // girl stop accepting interactions.
        for (int i = 0; i < 3; i++) Interact(girl);
        Assert.Equal(70, Game.myCash);
        Assert.Equal("Let's go to your place...", girl.textMesh.text);
        Assert.False(girl.canInteractable);

        // Fourteen seconds later the night is over. Hunger and thirst are above 99, the player is
        // at the spawn point and the girl lies at her sleep position with the "Sleep" flag set.
        Host.Run(14);
        Assert.True(Game.hunger > 99 && Game.thirsty > 99);
        Assert.Equal(Game.playerSpawnPosition.transform.position, player.transform.position);
        Assert.Equal(Game.girlSleepPosition.transform.position, girl.transform.position);
        Assert.True(girl.GetComponent<Animator>().GetBool("Sleep"));
        Assert.False(girl.canInteractable);
        AssertNoExceptions();
    }

    [Fact]
    public void AttendantsChargeOnlyAPlayerWhoCanPayAndTheGirlNeedsABed()
    {
        Start(25);
        NightClub_Girl girl = Find<NightClub_Girl>();
        Game.playerHasBed = false;
        // From 25, two payments of 10 leave 5. The third is refused because 5 is short of the fee,
        // and the girl says nothing.
        for (int i = 0; i < 3; i++) Interact(girl);
        Assert.Equal(5, Game.myCash);
        Assert.Equal("", girl.textMesh.text);

        Game.myCash = 50;
        // With cash for the third payment but no bed, the girl refuses with the bed message and
        // stops accepting interactions.
        Interact(girl);
        Assert.Equal("You don't have a bed. Buy a home first!", girl.textMesh.text);
        Assert.False(girl.canInteractable);
        // After six seconds the message clears and the girl can be used again.
        Host.Run(6);
        Assert.Equal("", girl.textMesh.text);
        Assert.True(girl.canInteractable);

        Casino_Girl casino = Find<Casino_Girl>();
        Interact(casino);
        Assert.Equal(30, Game.myCash);
        // The casino attendant charges and writes the start message to the captured log.
        Assert.Contains("Casino Game Started", log.ToString());
        // With 9 cash the casino attendant charges nothing.
        Game.myCash = 9;
        Interact(casino);
        Assert.Equal(9, Game.myCash);
        AssertNoExceptions();
    }

    [Fact]
    public void SlotMachineTakesTheBetPaysByTheReelsAndRefusesABetAboveTheCash()
    {
        Start(500);
        UIManager ui = UIManager.instance;
        Interact(Find<SlotMachine>());
        Assert.True(ui.slotPanel.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // The default bet is 10, and the cash shows with one decimal place.
        Assert.Equal("Bet: 10$\nCash: 500.0$", ui.statsText.text);

        Click(ui.slotPanel.transform, "Bet50");
        var seen = new System.Collections.Generic.HashSet<int>();
        // Spins at a bet of 50, up to 20 times, until both a loss and a two-of-a-kind win have
        // been seen.
        for (int i = 0; i < 20 && seen.Count < 2; i++)
        {
            float cash = Game.myCash;
            Click(ui.slotPanel.transform, "Spin");
            // The bet is taken as soon as Spin is clicked, and the stats text shows the lowered
            // cash at once.
            Assert.Equal(cash - 50, Game.myCash);
            Assert.Equal("Bet: 50$\nCash: " + (cash - 50).ToString("F1") + "$", ui.statsText.text);
            Host.Run(2.1f);
            string[] reels = ui.spinResultText.text.Split(' ');
            Assert.Equal(3, reels.Length);
            // The result text holds three reels split by spaces. Three equal reels pay 500, two
            // kinds pay 50 and three different pay 0. For example, two equal reels and one other
            // give 2 distinct values and pay 50, so 500 becomes 450 and then 500 again.
            int win = reels.Distinct().Count() switch { 1 => 500, 2 => 50, _ => 0 };
            Assert.Equal(win + "$", ui.winAmountText.text);
            Assert.Equal(cash - 50 + win, Game.myCash);
            seen.Add(win);
        }
        Assert.Contains(0, seen);
        Assert.Contains(50, seen);

        // Sixty is short of a 100 bet. The result text is emptied first, so finding it still empty
        // after the spin time shows no spin ran.
        Game.myCash = 60;
        Click(ui.slotPanel.transform, "Bet100");
        ui.spinResultText.text = "";
        Click(ui.slotPanel.transform, "Spin");
        Host.Run(2.1f);
        Assert.Equal(60, Game.myCash);
        Assert.Equal("", ui.spinResultText.text);
        Assert.Equal(1, Noticed("You need 100$ to do this."));

        Click(ui.slotPanel.transform, "Close");
        Assert.False(ui.slotPanel.activeSelf);
        // Closing the panel hides it and locks the cursor again.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        AssertNoExceptions();
    }

    [Fact]
    public void DartsChargeTheGameThrowStickAndChargeEachRound()
    {
        NetworkPlayer player = Start(100);
        Darts darts = Find<Darts>();
        Interact(darts);
        // Starting darts costs 10 and disables the player component while playing.
        Assert.Equal(90, Game.myCash);
        Assert.True(darts.playing && darts.cameraObject.activeSelf);
        Assert.False(player.enabled);
        Transform camera = darts.cameraObject.transform;
        // The dart in hand waits one unit ahead of the darts camera.
        Assert.Equal(camera.position + camera.forward, darts.darts[0].rb.position);

        Collider board = Find<BoxCollider>("DartBoard");
        for (int i = 0; i < 3; i++)
        {
            Rigidbody dart = darts.darts[i].rb;
            // Each press throws the dart in hand: it stops being kinematic and gets a velocity.
            Press(KeyCode.Mouse0);
            Assert.False(dart.isKinematic);
            Assert.True(dart.velocity.magnitude > 0);
            // A hit on the board freezes the dart and disables its collider. The next dart, if
            // any, is brought to the throwing spot.
            dart.gameObject.SendMessage("OnCollisionEnter", new Collision(board));
            Assert.True(dart.isKinematic);
            Assert.False(dart.GetComponent<Collider>().enabled);
            if (i < 2) Assert.Equal(camera.position + camera.forward, darts.darts[i + 1].rb.position);
        }

        // With all three thrown, a press starts a new round for another 10. Darts 1 and 2 return
        // to their base positions, and dart 0 is brought back in hand, kinematic with its collider
        // on.
        Press(KeyCode.Mouse0); // another round
        Assert.Equal(80, Game.myCash);
        Assert.All(darts.darts.Skip(1), d => Assert.Equal(d.basePos, d.rb.position));
        Assert.Equal(camera.position + camera.forward, darts.darts[0].rb.position);
        Assert.True(darts.darts[0].rb.isKinematic && darts.darts[0].rb.GetComponent<Collider>().enabled);

        // Escape ends the game, gives control back and removes the player from the players list.
        Press(KeyCode.Escape);
        Assert.False(darts.playing || darts.cameraObject.activeSelf);
        Assert.True(player.enabled);
        Assert.Empty(darts.players);
        AssertNoExceptions();
    }

    [Fact]
    public void DartsRefuseAPlayerShortOfTheFeeAndEndWhenARoundCannotBePaid()
    {
        // Fifteen pays the 10 to start and leaves 5, which cannot cover a second round.
        NetworkPlayer player = Start(15, notices: true);
        Darts darts = Find<Darts>();
        Interact(darts);
        Assert.Equal(5, Game.myCash);
        for (int i = 0; i < 3; i++) Press(KeyCode.Mouse0);
        // The round that cannot be paid ends the game without charging and shows the fee notice
        // once.
        Press(KeyCode.Mouse0); // another round, unpaid
        Assert.Equal(5, Game.myCash);
        Assert.False(darts.playing || darts.cameraObject.activeSelf);
        Assert.True(player.enabled);
        Assert.Equal(1, Noticed("You need 10$ to do this."));

        Host.Run(1);
        Interact(darts);
        Assert.Empty(darts.players);
        Assert.False(darts.playing);
        // A second refusal a second later adds the player to no list, and the test expects the
        // notice count to stay at one.
        Assert.Equal(1, Noticed("You need 10$ to do this."));
        AssertNoExceptions();
    }

    [Fact]
    public void PingPongWaitsForTwoPlayersServesAndLetsThePlayerLeave()
    {
        NetworkPlayer player = Start(100);
        PingPong table = Find<PingPong>();
        Rigidbody ball = table.ball.GetComponent<Rigidbody>();
        Interact(table);
        // Alone at the table, the player waits with the panel open, holds authority over the first
        // paddle and has not paid yet.
        Assert.True(table.playing && table.pingPongPanel.activeSelf);
        Assert.Equal("Waiting for other player", table.infoText.text);
        Assert.True(table.player1.GetComponent<NetworkIdentity>().hasAuthority);
        Assert.Equal(100, Game.myCash);

        NetworkPlayer other = SecondPlayer();
        // A second player joining through its network call starts the match. Two frames later this
        // player has paid 10 and the countdown shows "3".
        other.OnMinigameInteract(table.netId);
        Host.Step(2);
        Assert.Equal(90, Game.myCash);
        Assert.Equal("3", table.infoText.text);
        // After the 4.1 s countdown the text is empty and the ball is served along +x at 6.
        Host.Run(4.1f);
        Assert.Equal("", table.infoText.text);
        Assert.Equal(new Vector3(6, 0, 0), ball.velocity);

        Vector3 paddle = table.player1.position;
        // The mouse moves the first paddle in its plane only: its height stays the same.
        Input.mousePosition = new Vector3(100, 500, 0);
        Host.Step();
        Assert.NotEqual(paddle, table.player1.position);
        Assert.Equal(paddle.y, table.player1.position.y);
        // A hit off the second paddle sends the ball back along -x at 5.
        table.ball.gameObject.SendMessage("OnCollisionEnter", new Collision(table.player2.GetComponent<Collider>()));
        Assert.Equal(new Vector3(-5, 0, 0), ball.velocity);

        Vector3 start = table.ball.position;
        // A ball three units below its place counts as off the table. Within three frames it is
        // back at its start, kinematic, and the countdown restarts.
        table.ball.position += Vector3.down * 3; // off the table
        Host.Step(3);
        Assert.True(ball.isKinematic);
        Assert.Equal(start, table.ball.position);
        Assert.Equal("3", table.infoText.text);

        // Escape drops this player, hides the table's panel and camera, and leaves the second
        // player alone in the list.
        Press(KeyCode.Escape);
        Assert.False(table.playing || table.pingPongPanel.activeSelf || table.cameraObject.activeSelf);
        Assert.False(table.player1.GetComponent<NetworkIdentity>().hasAuthority);
        Assert.Equal(new[] { other.netId }, table.players);
        Assert.True(player.enabled);
        AssertNoExceptions();
    }

    [Fact]
    public void BasketballCarriedAndThrownThroughTheHoopScoresAndIsSaved()
    {
        NetworkPlayer player = Start(100);
        Carriable ball = Find<Carriable>("Basketball");
        Ball_Hoop hoop = Find<Ball_Hoop>();
        // Clicking the ball picks it up and holds it 1.5 units in front of the player's camera.
        ClickOn(ball);
        Assert.Same(ball.gameObject, player.GetComponent<RigidbodyPickUp>().objectHeld);
        Transform camera = player.myCamera.transform;
        Assert.Equal(camera.position + camera.forward * 1.5f, ball.transform.position);
        // The right mouse button throws it along the camera's forward at a speed of 10.
        Press(KeyCode.Mouse1);
        Assert.Null(player.GetComponent<RigidbodyPickUp>().objectHeld);
        Assert.Equal(camera.forward * 10, ball.GetComponent<Rigidbody>().velocity);

        // Placed half a unit above the hoop, the ball counts as coming from above. The score goes
        // to 1, shows on the hoop and is saved under "Basketball_Count".
        ball.transform.position = hoop.transform.position + Vector3.up * 0.5f; // flies in from above
        hoop.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Assert.Equal(1, hoop.score);
        Assert.Equal("1", hoop.scoreText.text);
        Assert.Equal(1, SaveGame.Load<int>("Basketball_Count"));
        AssertNoExceptions();
    }

    [Fact]
    public void HoopCountsOnlyBallsFromAboveAfterItsCooldownAndBallsReturnWhenLost()
    {
        // The saved count is read at start and shown on the hoop.
        SaveGame.Save("Basketball_Count", 5);
        NetworkPlayer player = Start(100);
        Ball_Hoop hoop = Find<Ball_Hoop>();
        Assert.Equal("5", hoop.scoreText.text);
        Collider ball = Find<Collider>("Basketball");
        Vector3 start = ball.transform.position;

        // Neither entry made right after hosting counts, whether from below or from above.
        ball.transform.position = hoop.transform.position + Vector3.down * 0.5f;
        hoop.gameObject.SendMessage("OnTriggerEnter", ball);
        ball.transform.position = hoop.transform.position + Vector3.up * 0.5f;
        hoop.gameObject.SendMessage("OnTriggerEnter", ball);
        Assert.Equal(5, hoop.score);
        // After 1.6 s more, the player's collider at the ball's place still does not score, but
        // the ball from above does. The score goes 5 to 6 and is saved.
        Host.Run(1.6f);
        player.transform.position = ball.transform.position;
        hoop.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(5, hoop.score);
        hoop.gameObject.SendMessage("OnTriggerEnter", ball);
        Assert.Equal(6, hoop.score);
        Assert.Equal(6, SaveGame.Load<int>("Basketball_Count"));

        // A ball 31 units from its start is treated as lost. One frame later it is back at the
        // start with zero velocity.
        ball.transform.position = start + Vector3.right * 31;
        ball.GetComponent<Rigidbody>().isKinematic = false;
        ball.GetComponent<Rigidbody>().velocity = Vector3.one;
        Host.Step();
        Assert.Equal(start, ball.transform.position);
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        AssertNoExceptions();
    }

    [Fact]
    public void WalkingIntoTheSoccerBallKicksItAwayOnceASecond()
    {
        NetworkPlayer player = Start(100);
        SoccerBall ball = Find<SoccerBall>();
        Rigidbody body = ball.GetComponent<Rigidbody>();
        Vector3 start = ball.transform.position;
        // The player stands one unit behind the ball, so a kick sends it away along +z.
        player.transform.position = start + Vector3.back;
        var hit = new ControllerColliderHit(player.GetComponent<CharacterController>(), ball.GetComponent<Collider>());
        player.gameObject.SendMessage("OnControllerColliderHit", hit);
        // A kick gives (0, 10, 10).
        Assert.Equal(new Vector3(0, 10, 10), body.velocity);
        Host.Run(0.5f);
        // Half a second after the kick, another hit leaves the velocity unchanged.
        player.gameObject.SendMessage("OnControllerColliderHit", hit);
        Assert.Equal(new Vector3(0, 10, 10), body.velocity);
        Host.Run(0.6f);
        player.gameObject.SendMessage("OnControllerColliderHit", hit);
        // At 1.1 s after the first kick the hit counts again, and the ball's velocity becomes (0,
        // 20, 20), twice the first.
        Assert.Equal(new Vector3(0, 20, 20), body.velocity);

        // Thirty-six units from its start the ball is returned there, at rest, on the next frame.
        ball.transform.position = start + Vector3.forward * 36;
        Host.Step();
        Assert.Equal(start, ball.transform.position);
        Assert.Equal(Vector3.zero, body.velocity);
        AssertNoExceptions();
    }

    // Night falls (on a clock run three times faster), the punk comes out where no player sees him,
    // and the player walks up to him. In the first 20 s of a game he leaves as soon as he comes out.
    static Punk MeetThePunk()
    {
        DayAndNightControl day = DayAndNightControl.instance;
        Punk punk = day.punkObjects[0].GetComponent<Punk>();
        Assert.False(punk.gameObject.activeSelf);
        // At three times the clock speed, night is expected to have fallen once game time passes
        // 20 s. The punk shows up one frame later.
        day.timeMultiplier = 3;
        Host.RunUntil(() => Time.time > 20);
        Assert.False(day.IsDay());
        Host.Step();
        Assert.True(punk.gameObject.activeSelf);
        LookAt(punk);
        Host.Step();
        // Once looked at, the punk becomes interactable and demands money.
        Assert.True(punk.canInteractable);
        Assert.Equal("Hey you! Hand over your money!", punk.text.text);
        return punk;
    }

    [Fact]
    public void PunkAtNightDemandsMoneyAndLeavesAPayingPlayerAlone()
    {
        Start(150);
        Punk punk = MeetThePunk();
        // Four seconds is under the wait after which the punk attacks.
        Host.Run(4);
        Interact(punk);
        // Paying takes 100 of the 150. The punk answers, hides his text three seconds later and
        // stops accepting interactions within five more, never setting "Attack".
        Assert.Equal(50, Game.myCash);
        Assert.Equal("Smart choice. Now get lost.", punk.text.text);
        Host.Run(3);
        Assert.False(punk.text.gameObject.activeSelf);
        Host.Run(5);
        Assert.False(punk.canInteractable);
        Assert.False(punk.GetComponent<Animator>().GetBool("Attack"));
        AssertNoExceptions();
    }

    [Fact]
    public void PunkBeatsUpAPlayerWhoCannotPay()
    {
        NetworkPlayer player = Start(50);
        Punk punk = MeetThePunk();
        // With 50 the player cannot hand over 100. Interacting makes the punk attack without
        // taking any cash.
        Interact(punk);
        Assert.Equal(50, Game.myCash);
        Assert.True(punk.GetComponent<Animator>().GetBool("Attack"));
        Assert.Equal("You asked for it!", punk.text.text);
        // The attack's hit sends the player to the hospital spawn and hides the punk's text.
        punk.gameObject.SendMessage("OnAttack"); // the attack animation's event
        Assert.Equal(Game.hospitalSpawnPositionTransform.position, player.transform.position);
        Assert.False(punk.text.gameObject.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void AnotherPlayersBatBlacksThisPlayerOutToTheHospital()
    {
        NetworkPlayer player = HostGame();
        NetworkPlayer other = SecondPlayer();
        player.transform.position = new Vector3(20, 0, 20);
        Vector3 at = other.transform.position = new Vector3(30, 0, 30);
        // The other player's blackout call names this player's netId. Two frames later only this
        // player is at the hospital, and the other stays put.
        other.DoBlackout(player.netId);
        Host.Step(2);
        Assert.Equal(Game.hospitalSpawnPositionTransform.position, player.transform.position);
        Assert.Equal(at, other.transform.position);
        AssertNoExceptions();
    }

    [Fact]
    public void PunkAttacksAPlayerWhoKeepsHimWaitingAndTheBatKnocksHimDown()
    {
        NetworkPlayer player = Start(150);
        Punk punk = MeetThePunk();
        // Left waiting, the punk attacks between 4.9 and 5.1 seconds after the meeting, still
        // without taking cash.
        Host.Run(4.9f);
        Assert.False(punk.GetComponent<Animator>().GetBool("Attack"));
        Host.Run(0.2f);
        Assert.True(punk.GetComponent<Animator>().GetBool("Attack"));
        Assert.Equal(150, Game.myCash);

        Click(Scenes.canvas, "BatButton");
        BaseballBat bat = player.GetComponentInChildren<BaseballBat>();
        Assert.True(bat.gameObject.activeSelf);
        // A bat touching the punk without a swing does nothing.
        bat.gameObject.SendMessage("OnTriggerEnter", punk.GetComponent<Collider>()); // not swinging
        Assert.True(punk.GetComponent<Animator>().enabled);
        // After a swing, the bat's hit turns off the punk's animator, makes his rigidbody
        // non-kinematic and hides his text.
        Press(KeyCode.Mouse0);
        Assert.True(bat.GetComponent<Animator>().GetBool("Swing"));
        bat.gameObject.SendMessage("OnTriggerEnter", punk.GetComponent<Collider>());
        Assert.False(punk.GetComponent<Animator>().enabled);
        Assert.False(punk.GetComponentInChildren<Rigidbody>().isKinematic);
        Assert.False(punk.text.gameObject.activeSelf);

        // Forty units away from the player, the beaten punk is hidden on the next frame.
        player.transform.position += Vector3.left * 40;
        Host.Step();
        Assert.False(punk.gameObject.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void BoughtTvPlaysTheUrlEnteredAndAShortOneStopsIt()
    {
        Start(500);
        Buy_TV tv = Find<Buy_TV>();
        UIManager ui = UIManager.instance;
        // The first Interact buys the TV for 300 of the 500. The next opens its panel and frees
        // the cursor.
        Interact(tv); // buys it
        Assert.Equal(200, Game.myCash);
        Assert.True(tv.isBuyed);
        Interact(tv);
        Assert.True(ui.tvPanel.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        const string url = "https://videos.example/watch?v=1";
        // Entering a URL closes the panel, locks the cursor and plays that URL with its renderer
        // and audio on.
        Type(ui.tvPanel, "Url", url);
        Assert.False(ui.tvPanel.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        var video = tv.GetComponentInChildren<UnityEngine.Video.VideoPlayer>();
        Assert.True(video.isPlaying);
        Assert.Equal(url, video.url);
        Assert.True(video.GetComponent<MeshRenderer>().enabled && video.GetComponent<AudioSource>().enabled);

        Interact(tv);
        Assert.True(ui.tvPanel.activeSelf);
        // Entering "stop" instead stops playback and closes the panel.
        Type(ui.tvPanel, "Url", "stop");
        Assert.False(video.isPlaying);
        Assert.False(ui.tvPanel.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void BoughtChairSeatsThePlayerUnlessACustomerSitsThere()
    {
        NetworkPlayer player = Start(100);
        Buy_Chair chair = Find<Buy_Chair>("Chair");
        // Buying the chair takes 50 and switches its prompt to "Sit".
        Interact(chair); // buys it
        Assert.Equal(50, Game.myCash);
        Assert.Equal("Sit", chair.interactInfo);

        // While a customer occupies the chair, Interact does not seat the player. Once it is free,
        // the player is placed two units above the chair.
        chair.havePlayer = true;
        Interact(chair);
        Assert.NotEqual(chair.transform.position + Vector3.up * 2, player.transform.position);
        chair.havePlayer = false;
        Interact(chair);
        Assert.Equal(chair.transform.position + Vector3.up * 2, player.transform.position);
        Assert.True(player.GetComponent<ControllableCharacter>().enabled);
        AssertNoExceptions();
    }

    [Fact]
    public void PingPongRefusesAPlayerShortOfTheFeeAndAThirdPlayer()
    {
        NetworkPlayer player = Start(5, notices: true);
        PingPong table = Find<PingPong>();
        // Five is short of the 10 fee, so the player is not added, the panel stays shut and the
        // notice shows once.
        Interact(table);
        Assert.Empty(table.players);
        Assert.False(table.pingPongPanel.activeSelf);
        Assert.Equal(1, Noticed("You need 10$ to do this."));

        Game.myCash = 100;
        Interact(table);
        NetworkPlayer second = SecondPlayer(), third = SecondPlayer();
        second.OnMinigameInteract(table.netId);
        Host.Step(2);
        // A third player asking to join a full table is refused. The list keeps the first two in
        // joining order, and this player paid the fee once.
        third.OnMinigameInteract(table.netId);
        Host.Step(2);
        Assert.Equal(new[] { player.netId, second.netId }, table.players);
        Assert.Equal(90, Game.myCash);
        AssertNoExceptions();
    }

    [Fact]
    public void PaidEffectsComeFromTheirPoolAndTheKindGrowsWhileAllAreShowing()
    {
        Start(100);
        Casino_Girl casino = Find<Casino_Girl>();
        EffectData spend = System.Array.Find(EffectManager.instance.effectDatas, e => e.type == EffectType.SpendCash);
        GameObject first = spend.spawnedObjects[0];
        // The SpendCash pool's first object starts hidden.
        Assert.False(first.activeSelf);
        // A paid casino game shows it half a unit above the player.
        Interact(casino);
        Assert.True(first.activeSelf);
        Assert.Equal(Game.networkPlayer.transform.position + Vector3.up * 0.5f, first.transform.position);
        // A second payment while the first effect still shows grows the pool to two.
        Interact(casino);
        Assert.Equal(2, spend.spawnedObjects.Count);
        first.SetActive(false);
        // Once the first object is hidden, the next payment reuses it and the pool stays at two.
        // The basketball hop pool stays at its single object.
        Interact(casino);
        Assert.True(first.activeSelf);
        Assert.Equal(2, spend.spawnedObjects.Count);
        Assert.Single(System.Array.Find(EffectManager.instance.effectDatas, e => e.type == EffectType.Ball_Hop).spawnedObjects);
        AssertNoExceptions();
    }
}
