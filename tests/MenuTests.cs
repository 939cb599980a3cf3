using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void J1_LoadingLeadsToTheMenuAfterTwoSeconds()
    {
        Start(0);
        Do("wait 1.9");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Do("wait 0.2");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
