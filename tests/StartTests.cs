using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void Start_ShowsSplashThenMergeOnceLoaded()
    {
        Assert.IsType<SplashLayer>(Driver.ShownLayer());
        ToMerge();
        Assert.Equal(1f, ResourceManager.Instance.loadPercent);
    }
}
