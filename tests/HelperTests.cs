using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests
{
    public HelperTests()
    {
        Player.Reset();
    }

    [Fact]
    public void JsonParsesReadsAndStringifiesANestedObject()
    {
        JSON json = JSON.Parse("{ \"name\": \"apple\", \"score\": 15, \"ratio\": 0.5, \"cells\": [1, 2, { \"ok\": true }] }");

        Assert.Equal("apple", (string)json["name"]);
        Assert.Equal(15, (int)json["score"]);
        Assert.Equal(0.5f, (float)json["ratio"]);
        Assert.Equal(3, json["cells"].Count);
        Assert.True((bool)json["cells"][2]["ok"]);
        Assert.Equal(JSON.Stringify(json), JSON.Stringify(JSON.Parse(JSON.Stringify(json))));
        Assert.Equal("[ 1, 2, { \"ok\" : true } ]", JSON.Stringify(json["cells"]));
    }

    [Fact]
    public void MoveReachesItsEndOnScaledTimeAndHoldsWhileTimeIsFrozen()
    {
        Transform target = new GameObject("mover").transform;

        DalrilinAnimate.Move(target, Vector3.zero, new Vector3(100, 50, 0), CurveType.Linear, 0.5f, false, false);
        Player.Run(0.25f);
        Assert.InRange(target.localPosition.x, 40f, 60f);

        Time.timeScale = 0f;
        Player.Run(1f);
        Assert.InRange(target.localPosition.x, 40f, 60f);

        Time.timeScale = 1f;
        Player.Run(0.5f);
        Assert.Equal(new Vector3(100, 50, 0), target.localPosition);
    }
}
