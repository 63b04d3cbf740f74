using Xunit;
public class SmokeTest : SceneTest
{
    [Fact]
    public void Runs() { Frames(1); Assert.Equal(1000, global::Main.Sington().GetUserData().money); }
}
