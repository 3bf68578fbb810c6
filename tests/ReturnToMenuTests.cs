using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ReturnToMenuTests : SceneTest
{
    [Fact]
    public void LoadsTheMenuOneSecondAfterToMenu()
    {
        new GameObject("Menu button").AddComponent<ReturnToMenu>().ToMenu();

        Run(.95f);
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        Run(.1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
