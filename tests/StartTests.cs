using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : TestWorld
{
    [Fact]
    public void NewGameLeadsThroughLoadingSceneToTheFirstLevel()
    {
        Engine.LoadScene(2);
        Engine.Run(1.5f);
        Assert.True(Host.Click("New Game"), string.Join("\n", Engine.log));
        Engine.Run(2f);
        Assert.Equal(new[] { "MainMenu", "LoadingScene", "ACT I - Interphase" }, Engine.loadedScenes);
        Assert.Empty(Engine.exceptions);
    }
}
