using BayatGames.SaveGameFree;
using UnityEngine;
using Xunit;

public class SessionTests : GameTest
{
    [Fact]
    public void MenuStartRestoresSavedSettingsAndRunsTheSplash()
    {
        PlayerPrefs.SetFloat("MainVolume", 0.5f);
        PlayerPrefs.SetFloat("MusicVolume", 0.25f);
        PlayerPrefs.SetString("Language", "Turkish");
        PlayerPrefs.SetInt("InvertY", 1);
        SaveGame.Save("Gender", 1);
        SaveGame.Save("hairIndex", 2);

        LoadMenu();
        MenuManager menu = MenuManager.instance;
        Assert.Equal("v" + SteamNetworkManager.version, menu.versionText.text);
        Assert.Equal(0.5f, menu.mainSoundVolumeSlider.value);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.8f * 0.25f, menu.musicSource.volume, 4);
        Assert.Equal("Turkish", menu.languageDropdown.options[menu.languageDropdown.value].text);
        Assert.True(menu.invertYToggle.isOn);
        Assert.Equal(1, PlayerPrefs.GetInt("InvertY"));
        CustomizableCharacterMenu woman = menu.customizableCharacters[1];
        Assert.True(woman.gameObject.activeSelf);
        Assert.False(menu.customizableCharacters[0].gameObject.activeSelf);
        Assert.True(woman.hairObjects[2].activeSelf);

        MockScene mock = Object.FindObjectOfType<CallFromScript>().mockScene.GetComponent<MockScene>();
        Assert.False(mock.gameObject.activeSelf);
        Host.Run(4);
        Assert.True(mock.gameObject.activeSelf);
        Assert.True(mock.cgAlpha.alpha > 0);
        AssertNoExceptions();
    }

    [Fact]
    public void HostingAGameSpawnsTheLocalPlayerAndLoadsTheStation()
    {
        SaveGame.Save("Cash", 250f);
        SaveGame.Save("Fuel", 40f);

        NetworkPlayer player = HostGame();
        Assert.True(player.isLocalPlayer);
        Assert.Same(player, GameManager.instance.networkPlayer);
        Assert.Equal(250f, GameManager.instance.cashAmount);
        Assert.Equal(40f, GameManager.instance.totalFuel);
        Assert.Equal("250.0", UIManager.instance.totalCashText.text);
        float time = DayAndNightControl.instance.currentTime;
        Host.Run(1);
        Assert.True(DayAndNightControl.instance.currentTime > time);
        AssertNoExceptions();
    }

    [Fact]
    public void ACommandRunsOnTheHostAndItsRpcAtTheNextNetworkStep()
    {
        NetworkPlayer player = HostGame();
        float cash = GameManager.instance.cashAmount;

        player.OnAddCash(12.5f);
        Assert.Equal(cash + 12.5f, GameManager.instance.cashAmount);
        Assert.NotEqual("12.5", UIManager.instance.cashAdditionText.text);

        Host.Step();
        Assert.Equal("12.5", UIManager.instance.cashAdditionText.text);
        Assert.Equal((cash + 12.5f).ToString("F1"), UIManager.instance.totalCashText.text);
        AssertNoExceptions();
    }
}
