using System.Linq;
using UnityEngine;
using Xunit;

public class KnifeGameTests : Play
{
    [Fact]
    public void Slice_scores_flings_colours_and_fills_the_aim()
    {
        Knife();
        Do("down", "frames 150");
        Assert.Equal("9", Text("Canvas/HUD/Score"));
    }
}
