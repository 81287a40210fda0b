/*
 * Drives whole game sessions through the GameTest harness: the menu scene, hosting, settings kept
 * in PlayerPrefs and SaveGame, networked commands, the day clock, sound, localization, voice chat
 * and the escape menu. Each test first seeds stored values, then loads the menu or hosts a game.
 * It drives input or calls public members, advances simulated time with Host.Run, Host.Step or
 * Host.RunUntil, and asserts on scene objects. Host.Step separates a command's immediate effect on
 * the host from the RPC it sends, so assertions placed before and after a step check both halves.
 * Most tests end with AssertNoExceptions.
 */
using System;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SessionTests : GameTest
{
    [Fact]
    public void MenuStartRestoresSavedSettingsAndRunsTheSplash()
    {
        // Values are stored before LoadMenu, so the menu's start-up must read them back: main
        // volume 0.5, music 0.25, Turkish and inverted Y.
        PlayerPrefs.SetFloat("MainVolume", 0.5f);
        PlayerPrefs.SetFloat("MusicVolume", 0.25f);
        PlayerPrefs.SetString("Language", "Turkish");
        PlayerPrefs.SetInt("InvertY", 1);
        // Gender and hair go through SaveGame rather than PlayerPrefs; gender 1 must show the
        // second character with its third hair object active, and hide the first character.
        SaveGame.Save("Gender", 1);
        SaveGame.Save("hairIndex", 2);

        LoadMenu();
        MenuManager menu = MenuManager.instance;
        Assert.Equal("v" + SteamNetworkManager.version, menu.versionText.text);
        Assert.Equal(0.5f, menu.mainSoundVolumeSlider.value);
        Assert.Equal(0.5f, AudioListener.volume);
        // Music volume is scaled by 0.8, so a stored 0.25 gives 0.2; it is compared to four
        // decimals to absorb float rounding.
        Assert.Equal(0.8f * 0.25f, menu.musicSource.volume, 4);
        Assert.Equal("Turkish", menu.languageDropdown.options[menu.languageDropdown.value].text);
        Assert.True(menu.invertYToggle.isOn);
        // Restoring the toggle on start-up must not flip the stored value, which stays 1.
        Assert.Equal(1, PlayerPrefs.GetInt("InvertY"));
        CustomizableCharacterMenu woman = menu.customizableCharacters[1];
        Assert.True(woman.gameObject.activeSelf);
        Assert.False(menu.customizableCharacters[0].gameObject.activeSelf);
        Assert.True(woman.hairObjects[2].activeSelf);

        // The mock scene is reached through the CallFromScript component's reference and starts
        // inactive; four simulated seconds of splash must activate it and start fading it in.
        MockScene mock = Find<CallFromScript>().mockScene.GetComponent<MockScene>();
        Assert.False(mock.gameObject.activeSelf);
        Host.Run(4);
        Assert.True(mock.gameObject.activeSelf);
        Assert.True(mock.cgAlpha.alpha > 0);
        AssertNoExceptions();
    }

    [Fact]
    public void HostingAGameSpawnsTheLocalPlayerAndLoadsTheStation()
    {
        // Cash and fuel are saved before hosting, so the station loads them; the till text shows
        // one decimal, "250.0".
        SaveGame.Save("Cash", 250f);
        SaveGame.Save("Fuel", 40f);

        NetworkPlayer player = HostGame();
        Assert.True(player.isLocalPlayer);
        Assert.Same(player, Game.networkPlayer);
        Assert.Equal(250f, Game.cashAmount);
        Assert.Equal(40f, Game.totalFuel);
        Assert.Equal("250.0", UIManager.instance.totalCashText.text);
        // The day clock must move forward during one simulated second on the host.
        float time = DayAndNightControl.instance.currentTime;
        Host.Run(1);
        Assert.True(DayAndNightControl.instance.currentTime > time);
        AssertNoExceptions();
    }

    [Fact]
    public void ACommandRunsOnTheHostAndItsRpcAtTheNextNetworkStep()
    {
        NetworkPlayer player = HostGame();
        float cash = Game.cashAmount;

        // OnAddCash changes the host's cash at once, but the popup text only changes when the RPC
        // arrives at the next Host.Step.
        player.OnAddCash(12.5f);
        Assert.Equal(cash + 12.5f, Game.cashAmount);
        Assert.NotEqual("12.5", UIManager.instance.cashAdditionText.text);

        Host.Step();
        Assert.Equal("12.5", UIManager.instance.cashAdditionText.text);
        // The total uses F1 formatting, so a starting cash of 100 would show "112.5".
        Assert.Equal((cash + 12.5f).ToString("F1"), UIManager.instance.totalCashText.text);
        AssertNoExceptions();
    }

    [Fact]
    public void PlayWithoutSteamShowsTheWarningAndReloadsTheMenu()
    {
        LoadMenu();
        MenuManager menu = MenuManager.instance;
        // Without Steam initialised, Play shows the warning panel instead of the loading or play
        // panels.
        Click(Find<Button>("Play"));
        Assert.True(menu.steamIsNotInitializedPanel.activeSelf);
        Assert.False(menu.loadingObject.activeSelf);
        Assert.False(menu.playPanelObject.activeSelf);

        // A little over five seconds later the menu is loaded afresh: a new MenuManager replaces
        // the old one, the active scene is the menu's build index and no Game exists.
        Host.Run(5.1f);
        Assert.NotSame(menu, MenuManager.instance);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().buildIndex);
        Assert.False(MenuManager.instance.playPanelObject.activeSelf);
        Assert.True(Game == null);
        AssertNoExceptions();
    }

    [Fact]
    public void MenuSettingsAreStoredAndTheGameReadsThem()
    {
        LoadMenu();
        MenuManager menu = MenuManager.instance;
        // Each control is set directly, which fires its change handler; the assertions then read
        // back what the handlers wrote to PlayerPrefs.
        menu.mainSoundVolumeSlider.value = 0.3f;
        menu.musicVolumeSlider.value = 0.5f;
        menu.soundEffectsVolumeSlider.value = 0.7f;
        Find<Slider>("Sensitivity").value = 4;
        menu.languageDropdown.value = Array.IndexOf(Scenes.Languages, "Russian");
        // Half a second passes before the toggle is set, because SetInvertY ignores calls made too
        // soon, as InvertYToggleFlipsOnceWithinHalfASecond shows.
        Host.Run(0.5f);
        menu.invertYToggle.isOn = true;
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MainVolume"));
        Assert.Equal(0.3f, AudioListener.volume);
        // 0.8 × 0.5 = 0.4 for the music source.
        Assert.Equal(0.8f * 0.5f, menu.musicSource.volume, 4);
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundEffectsVolume"));
        Assert.Equal(4f, PlayerPrefs.GetFloat("Sensitivity"));
        Assert.Equal("Russian", PlayerPrefs.GetString("Language"));
        Assert.Equal(1, PlayerPrefs.GetInt("InvertY"));

        // Hosting afterwards checks that the game scene picks up the same settings: mouse look
        // inversion, the in-game toggle, the language and the sound-effects multiplier.
        HostGame();
        Assert.True(Game.networkPlayer.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_MouseLook.invert);
        Assert.True(UIManager.instance.invertYToggle.isOn);
        Assert.Equal("Russian", LocalizationManager.instance.language);
        Assert.Equal(0.7f, SoundManager.instance.soundEffectVolumeMultiplier);

        // Half a second again precedes switching the in-game toggle; the change must reach both
        // the player's mouse look and the stored InvertY.
        Host.Run(0.5f);
        UIManager.instance.invertYToggle.isOn = false;
        Assert.False(Game.networkPlayer.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_MouseLook.invert);
        Assert.Equal(0, PlayerPrefs.GetInt("InvertY"));
        // Muting stores Mute as 1 and also sets muteVoice.
        SoundManager.instance.muteToggle.isOn = true;
        Assert.True(SoundManager.instance.muteVoice);
        Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
        AssertNoExceptions();
    }

    [Fact]
    public void InvertYToggleFlipsOnceWithinHalfASecond()
    {
        LoadMenu();
        // A call right after loading changes nothing and writes no key; after 0.5 s the first of
        // two quick calls flips to 1 and the second is ignored; 0.6 s later a call flips back to
        // 0, and the toggle follows.
        MenuManager.instance.SetInvertY();
        Assert.False(PlayerPrefs.HasKey("InvertY"));
        Host.Run(0.5f);
        MenuManager.instance.SetInvertY();
        MenuManager.instance.SetInvertY();
        Assert.Equal(1, PlayerPrefs.GetInt("InvertY"));
        Host.Run(0.6f);
        MenuManager.instance.SetInvertY();
        Assert.Equal(0, PlayerPrefs.GetInt("InvertY"));
        Assert.False(MenuManager.instance.invertYToggle.isOn);
    }

    [Fact]
    public void TheLookChosenInTheMenuDressesThePlayer()
    {
        LoadMenu();
        MenuManager menu = MenuManager.instance;
        // A left click at the screen centre enters customization and shows its HUD.
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
        Press(KeyCode.Mouse0);
        Assert.True(menu.isInCustomization && menu.customizationHudObject.activeSelf);
        Transform hud = menu.customizationHudObject.transform;
        // Each dropdown is found by name under the HUD: Gender 1 picks the second character, Hair
        // 2 its third hair, and so on for the other parts.
        foreach (var (part, choice) in new[] { ("Gender", 1), ("Hair", 2), ("UpperBody", 1), ("ExtraUpperBody", 1), ("Accessory", 1) })
            hud.Find(part).GetComponent<Dropdown>().value = choice;
        // The hair choice is applied to character 0 as well, not only to the selected second
        // character.
        Assert.True(menu.customizableCharacters[0].hairObjects[2].activeSelf);
        Click(hud, "Back");
        Assert.False(menu.isInCustomization || menu.customizationHudObject.activeSelf);

        // Reloading the menu proves the choices were stored: the second character with hair 2 and
        // extra upper body 1, and extra upper body 0 hidden.
        LoadMenu();
        CustomizableCharacterMenu woman = MenuManager.instance.customizableCharacters[1];
        Assert.True(woman.gameObject.activeSelf && woman.hairObjects[2].activeSelf && woman.extraUpperBodyObjects[1].activeSelf);
        Assert.False(woman.extraUpperBodyObjects[0].activeSelf);

        // The hosted player's CustomizableCharacter must wear the same indices, with default hair
        // 0 turned off.
        CustomizableCharacter look = HostGame().GetComponent<CustomizableCharacter>();
        Assert.True(look.hairObjects[2].activeSelf);
        Assert.False(look.hairObjects[0].activeSelf);
        Assert.True(look.upperBodyObjects[1].activeSelf);
        Assert.True(look.extraUpperBodyObjects[1].activeSelf);
        Assert.True(look.accesoryObjects[1].activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void TheStationIsSavedAndLoadedBackAndDeleteSaveEmptiesIt()
    {
        NetworkPlayer player = HostGame();
        float cash = Game.cashAmount;
        // Cash +50, reputation +5 and fuel −10, then one step so that their RPCs apply before
        // disconnecting.
        player.OnAddCash(50);
        player.OnReputationAdd(5);
        player.OnFuelAdd(-10);
        Host.Step();

        Click(Find<Button>("Disconnect"));
        // Two steps let the disconnect finish and the menu load, with the lobby state back to
        // DISCONNECTED.
        Host.Step(2);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(SteamNetworkManager.SessionConnectionState.DISCONNECTED, SteamNetworkManager.Instance.lobbyConnectionState);

        // Hosting again loads the saved station; reputation 55 and fuel 90 follow from starting
        // values of 50 and 100, and the reputation bar reads 55 percent.
        HostGame();
        Assert.Equal(cash + 50, Game.cashAmount);
        Assert.Equal(55, Game.reputation);
        Assert.Equal(90, Game.totalFuel);
        Assert.Equal(55, UIManager.instance.totalReputationProgressBar.currentPercent);

        SteamNetworkManager.Instance.Disconnect();
        Host.Step(2);
        // DeleteSave clears the stored station, so the next host is back to the starting cash, and
        // reputation is at most 50.
        Click(Find<Button>("DeleteSave"));
        HostGame();
        Assert.Equal(cash, Game.cashAmount);
        Assert.True(Game.reputation <= 50);
        AssertNoExceptions();
    }

    [Fact]
    public void QuitQuitsAndCreateMatchWaitsForTheLobbyAndAJoinedLobbyFails()
    {
        Steamworks.SteamUser.localSteamID++; // another user's public lobby, in the menu's lobby list
        Steamworks.SteamMatchmaking.CreateLobby(Steamworks.ELobbyType.k_ELobbyTypePublic, 4);
        Steamworks.SteamUser.localSteamID--;
        // One step lets the fake lobby be created before the menu is loaded and its list filled.
        Host.Step();
        LoadMenu();
        // Quit only has to set Application.quitRequested in the harness; the test goes on in the
        // same menu.
        Click(Find<Button>("Quit"));
        Assert.True(Application.quitRequested);
        SteamLobbyUI row = MenuManager.instance.lobbySpawnParent.GetComponentInChildren<SteamLobbyUI>();
        // Clicking the row sets the network address to the lobby owner's ID (local ID + 1). The
        // join then fails with a client disconnect error, the lobby keeps one member, and the
        // state becomes FAILED.
        Click(row);
        Host.Run(0.1f);
        Assert.Equal((Steamworks.SteamUser.localSteamID + 1).ToString(), SteamNetworkManager.Instance.networkAddress);
        Assert.Contains("ClientDisconnected due to error", log.ToString());
        Assert.Equal(1, Steamworks.SteamMatchmaking.GetNumLobbyMembers(row.lobbyID));
        Assert.Equal(SteamNetworkManager.SessionConnectionState.FAILED, SteamNetworkManager.Instance.lobbyConnectionState);

        // The button is found on the inactive play panel by passing true for inactive children.
        // The panel is then shown and one step run before the button is interactable; a click
        // disables it while the lobby is awaited.
        Button create = MenuManager.instance.playPanelObject.GetComponentInChildren<CreateMatchButton>(true).GetComponent<Button>();
        MenuManager.instance.playPanelObject.SetActive(true);
        Host.Step();
        Assert.True(create.interactable);
        Click(create);
        Assert.False(create.interactable);

        // Joining this ID directly also ends in FAILED.
        SteamNetworkManager.Instance.JoinLobby(new Steamworks.CSteamID(12345));
        Host.Run(0.1f);
        Assert.Equal(SteamNetworkManager.SessionConnectionState.FAILED, SteamNetworkManager.Instance.lobbyConnectionState);
    }

    [Fact]
    public void AChatMessageReachesTheChatListAndThePingIsShown()
    {
        HostGame();
        ChatManager chat = ChatManager.instance;
        chat.chatInputField.text = "hello";
        // Return sends the typed text, clears the field, keeps the chat open and adds a line named
        // with the local persona.
        Press(KeyCode.Return);
        Assert.Equal("", chat.chatInputField.text);
        Assert.True(chat.chatObject.activeSelf);
        ChatMessageUI line = chat.chatMessageSpawnParent.GetComponentInChildren<ChatMessageUI>();
        Assert.Equal("hello", line.messageText.text);
        Assert.Equal(Steamworks.SteamFriends.localPersonaName, line.nameText.text);

        // After 5.5 s a round-trip time has been measured, and the text shows its truncated
        // integer, so an rtt of 12.7 reads "12 ms".
        Host.Run(5.5f);
        Assert.True(NetworkPingDisplay.instance.rtt > 0);
        Assert.Equal((int)NetworkPingDisplay.instance.rtt + " ms", NetworkPingDisplay.instance.pingText.text);
        AssertNoExceptions();
    }

    [Fact]
    public void TheDayClockRunsOnTheHostAndTheDayEndsWithANewPaper()
    {
        HostGame();
        DayAndNightControl day = DayAndNightControl.instance;
        // Multiplier 50 speeds the clock past 0.5 within 5 s; setting it to 0 freezes time, so the
        // two steps refresh the UI against a fixed value.
        day.timeMultiplier = 50;
        Assert.True(Host.RunUntil(() => day.currentTime > 0.5f, 5));
        day.timeMultiplier = 0;
        Host.Step(2);
        Assert.Equal(ClockText(), UIManager.instance.timeTextOnPc.text);
        Assert.False(day.nightLights[0].enabled);
        // The hour hand turns 30 degrees per hour over 24 hours, wrapped at 360: currentTime 0.5
        // gives 24 × 0.5 × 30 = 360, shown as 0.
        Assert.Equal(24 * day.currentTime * 30f % 360f, Find<VisualClockController>().hourHand.localEulerAngles.z, 1);

        day.timeMultiplier = 50;
        // Past 0.8 of the day and 0.2 s later the night lights are on, whereas at midday they were
        // off.
        Assert.True(Host.RunUntil(() => day.currentTime > 0.8f, 5));
        Host.Run(0.2f);
        Assert.True(day.nightLights[0].enabled);

        int dayNumber = day.currentDay;
        // The job text is emptied, so the "$" check proves that the day change wrote a fresh
        // newspaper.
        UIManager.instance.newspaperJobText.text = "";
        Assert.True(Host.RunUntil(() => day.currentDay > dayNumber, 10));
        // A new day restarts currentTime near zero.
        Assert.True(day.currentTime < 0.01f);
        Assert.Contains("$", UIManager.instance.newspaperJobText.text);
        // Each story text must equal the localization lookup of its own key.
        foreach (LocalizedText story in new[] { UIManager.instance.newspaperJobTitleText, UIManager.instance.newspaperRandomNewsHeaderText, UIManager.instance.newspaperRandomNewsText5 })
            Assert.Equal(LocalizationManager.instance.GetLocalizedTextWithKey(story.key), story.GetComponent<Text>().text);
        AssertNoExceptions();
    }

    [Fact]
    public void SoundsPlayByTypeAndNetworkedOnesReachEveryPlayerAtTheNextStep()
    {
        HostGame();
        SoundManager sound = SoundManager.instance;
        Sound eat = Array.Find(sound.sounds, x => x.soundType == SoundType.Eat);
        Sound swing = Array.Find(sound.sounds, x => x.soundType == SoundType.Swing);
        Vector3 here = Game.networkPlayer.transform.position;
        // Eat plays at once locally, while Swing is networked and starts only at the next step,
        // when its RPC arrives.
        sound.PlaySound(SoundType.Eat, here);
        Assert.True(eat.audioSource.isPlaying);

        sound.PlaySound(SoundType.Swing, here);
        Assert.False(swing.audioSource.isPlaying);
        Host.Step();
        Assert.True(swing.audioSource.isPlaying);

        // The effects slider sets each sound's source volume directly and stores
        // SoundEffectsVolume.
        sound.soundEffectsVolumeSlider.value = 0.5f;
        Assert.Equal(0.5f, eat.audioSource.volume);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundEffectsVolume"));
        AssertNoExceptions();
    }

    [Fact]
    public void TextsFollowTheChosenAndTheSteamLanguage()
    {
        // The Steam UI language drives LocalizedTextWithSteamLanguage: Turkish gets the Turkish
        // welcome, while Simplified Chinese gets the English text in the font registered as
        // ChineseFont.
        Steamworks.SteamUtils.uiLanguage = "turkish";
        Font chinese = new Font();
        Resources.Register("ChineseFont", chinese);
        LoadMenu();
        Text welcome = Find<LocalizedTextWithSteamLanguage>().GetComponent<Text>();
        Assert.Equal("Hoş geldin", welcome.text);

        Steamworks.SteamUtils.uiLanguage = "schinese";
        LoadMenu();
        welcome = Find<LocalizedTextWithSteamLanguage>().GetComponent<Text>();
        Assert.Equal("Welcome", welcome.text);
        Assert.Same(chinese, welcome.font);
        // English is restored before hosting, so the game's labels start in English.
        Steamworks.SteamUtils.uiLanguage = "english";

        HostGame();
        Text label = Find<Text>("ReputationLabel");
        Assert.Equal("Reputation", label.text);
        // Changing the in-game dropdown retranslates existing labels at once and stores the
        // language.
        LocalizationManager.instance.languageDropdown.value = Array.IndexOf(Scenes.Languages, "Turkish");
        Assert.Equal("İtibar", label.text);
        Assert.Equal("Turkish", PlayerPrefs.GetString("Language"));
        Assert.Equal("İtibar", LocalizationManager.instance.GetLocalizedTextWithKey("Reputation"));
        AssertNoExceptions();
    }

    [Fact]
    public void HoldingTheVoiceKeySpeaksUntilReleased()
    {
        NetworkPlayer player = HostGame();
        VoiceChat voice = player.GetComponent<VoiceChat>();
        // 1500 bytes wait in the fake microphone; holding V for two steps lets the player speak,
        // and the local player does not play its own voice.
        Steamworks.SteamUser.microphone.AddRange(new byte[1500]);
        Input.SetKey(KeyCode.V, true);
        Host.Step(2);
        Assert.True(voice.canSpeak);
        Assert.Empty(Steamworks.SteamUser.microphone); // all that waits goes out, however short
        Assert.DoesNotContain(player.GetComponents<AudioSource>(), s => s.isPlaying);
        // Releasing V stops speaking at the next step.
        Input.SetKey(KeyCode.V, false);
        Host.Step();
        Assert.False(voice.canSpeak);

        // A second player's voice reaches the host as its command and is played on its replica.
        NetworkPlayer other = SecondPlayer();
        // Marking the second player as controlling and waiting 2.5 s lets its replica set up
        // before voice data is sent.
        other.GetComponent<ControllableCharacter>().isControlling = true;
        Host.Run(2.5f);
        // CmdSendData is non-public, so it is invoked by reflection with 1024 bytes, the length
        // 1024u and the sender's netId; an AudioSource on that player must then be playing.
        System.Reflection.MethodInfo send = typeof(VoiceChat).GetMethod("CmdSendData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        send.Invoke(other.GetComponent<VoiceChat>(), new object[] { new byte[1024], 1024u, other.netId });
        AudioSource speaker = Array.Find(other.GetComponents<AudioSource>(), s => s.isPlaying);
        Assert.NotNull(speaker);
        // Unity's overloaded == reports a destroyed object as null, which is why the check below
        // is True(first == null) rather than Null.
        AudioClip first = speaker.clip;
        send.Invoke(other.GetComponent<VoiceChat>(), new object[] { new byte[1024], 1024u, other.netId });
        Host.Step();
        Assert.True(first == null); // each packet's clip replaces the last one, which is freed
        Assert.True(speaker.clip != null);
        AssertNoExceptions();
    }

    [Fact]
    public void TheSecondSplashShowsTheSceneBehindItAgain()
    {
        // Five seconds let the first splash finish; the scene is then hidden and made transparent
        // by hand.
        LoadMenu();
        Host.Run(5);
        MockScene mock = Find<MockScene>();
        mock.gameObject.SetActive(false);
        mock.cgAlpha.alpha = 0;
        // After 1.1 s of the second splash the scene is active again but still at alpha 0; only
        // 2.5 s later has it faded in.
        Find<DoubleSplash>().StartSecondSplash();
        Host.Run(1.1f);
        Assert.True(mock.gameObject.activeSelf);
        Assert.Equal(0, mock.cgAlpha.alpha);
        Host.Run(2.5f);
        Assert.True(mock.cgAlpha.alpha > 0);
        AssertNoExceptions();
    }

    [Fact]
    public void TheEscapeMenuListsTheOtherPlayersForTheHostToKick()
    {
        // A saved Guest_Cash exists, so the test can check that the host's myCash is not replaced
        // by it when the guest joins.
        SaveGame.Save("Guest_Cash", 5f);
        NetworkPlayer host = HostGame();
        float cash = Game.myCash;
        NetworkPlayer other = SecondPlayer();
        // The guest announces Steam ID 7 and the name Guest; a repeat must not add a second kick
        // row.
        other.CallCmdSendSteamID(7, "Guest");
        Host.Step();
        other.CallCmdSendSteamID(7, "Guest"); // sent again when the next player joins
        other.GetComponent<ControllableCharacter>().isControlling = true;
        Host.Run(2.5f);
        Assert.Equal(cash, Game.myCash); // the guest's purse is his own
        // Escape opens the escape menu's modal, which lists exactly one kick row, carrying the
        // guest's netId and name.
        Press(KeyCode.Escape);
        Assert.True(UIManager.instance.escapeMenu.GetComponent<Michsky.UI.ModernUIPack.ModalWindowManager>().isOn);
        KickUI row = KickManager.instance.kickUiSpawnParent.GetComponentInChildren<KickUI>();
        Assert.Single(KickManager.instance.kickUiSpawnParent.GetComponentsInChildren<KickUI>());
        Assert.Equal(other.netId, row.id);
        Assert.Equal("Guest", row.GetComponentInChildren<Text>().text);
        // Invite Friend opens Steam's invite dialog for a lobby owned by the local user.
        Click(UIManager.instance.inviteFriendButtonObject.GetComponent<Button>());
        Assert.Equal(Steamworks.SteamUser.GetSteamID(), Steamworks.SteamMatchmaking.GetLobbyOwner(Steamworks.SteamFriends.inviteDialogLobby));

        // Clicking the row kicks the guest; after two steps the row is destroyed (null by Unity's
        // ==) and the host player is unchanged.
        Click(row);
        Host.Step(2);
        Assert.True(row == null);
        Assert.Same(host, Game.networkPlayer);
        AssertNoExceptions();
    }
}
