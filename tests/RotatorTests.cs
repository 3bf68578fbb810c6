using UnityEngine;
using Xunit;

public class RotatorTests : SceneTest
{
    [Fact]
    public void TurnsItsSpeedInDegreesASecondAboutTheWorldY()
    {
        var rotator = Inspector.Set(new GameObject("Rotator").AddComponent<Rotator>(), "rotationSpeed", 90f);
        rotator.transform.eulerAngles = new Vector3(0f, 30f, 0f);

        Run(1f);

        Assert.Equal(120f, rotator.transform.eulerAngles.y, 1);
        Assert.Equal(0f, rotator.transform.forward.y, 3);
    }
}
