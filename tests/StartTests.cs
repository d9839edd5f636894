/*
 * Drives the game's opening scenes through the test engine: the logo and quote scenes running out
 * on their timers or a key press, the main menu's new-game button leading through the loading
 * scene into the first level, and menu labels chosen from the saved language. Each test starts
 * from a scene index, runs the engine for set spans of game time, then checks the active scene,
 * the scenes loaded so far, PlayerPrefs and the exceptions the engine caught.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The start: logo, quote, main menu and the way into the first level.
public class StartTests : TestWorld
{
    [Fact]
    public void LogoAndQuotePassOnAfterFourSecondsAndTheFade()
    {
        Engine.LoadScene(0);
        // 4.9 s stops just short of the switch, so the next 0.2 s brackets the change from Logo to
        // Quotes.
        Engine.Run(4.9f);
        Assert.Equal("Logo", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("Quotes", SceneManager.GetActiveScene().name);
        Text[] texts = Engine.AllObjects.Select(g => g.GetComponent<Text>()).Where(t => t != null).ToArray();
        // Every Text in the quote scene must have been filled in, not left empty.
        Assert.All(texts, t => Assert.NotEqual("", t.text));
        Engine.Run(5.1f);
        // Called every frame while the fade runs, the load still happens once.
        Assert.Equal(new[] { "Logo", "Quotes", "MainMenu" }, Engine.loadedScenes);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AKeySkipsTheLogo()
    {
        Engine.LoadScene(0);
        Engine.Run(0.5f);
        Input.PressKey(KeyCode.Space);
        Engine.Run(1.1f);
        Assert.Equal("Quotes", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NewGameLeadsThroughLoadingSceneToTheFirstLevel()
    {
        PlayerPrefs.SetString("Language", "German");
        PlayerPrefs.SetInt("HopePiecesTotal", 3);
        Engine.LoadScene(2);
        Engine.Run(1.5f);
        // Click finds the button by its shown label, so this passes only if the menu used the
        // saved German setting.
        Assert.True(Host.Click("Neues Spiel"));
        Engine.Run(2f);
        Assert.Equal(new[] { "MainMenu", "LoadingScene", "ACT I - Interphase" }, Engine.loadedScenes);
        // A new game deletes the hope-piece count but leaves the language untouched.
        Assert.False(PlayerPrefs.HasKey("HopePiecesTotal"));
        Assert.Equal("German", PlayerPrefs.GetString("Language", "English"));
        Assert.Empty(Engine.exceptions);
    }

    [Theory]
    [InlineData("English", "New Game")]
    [InlineData("French", "Nouvelle partie")]
    [InlineData("Simplified Chinese", "新游戏")]
    public void MenuLabelsFollowTheSavedLanguage(string language, string newGame)
    {
        PlayerPrefs.SetString("Language", language);
        Engine.LoadScene(2);
        Engine.Step(2);
        Assert.Contains(newGame, Host.Labels());
    }
}
