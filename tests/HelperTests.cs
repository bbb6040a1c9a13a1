using System;
using System.IO;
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

    [Fact]
    public void SoundSettingsReachALoopingSound()
    {
        var clip = new AudioClip { name = "pop", length = 1f };
        new GameObject("Audio").AddComponent<DalrilinAudio>().listSound.Add(clip);
        DalrilinAudio.Sound = true;

        AudioSource source = DalrilinAudio.Play(clip, true);
        DalrilinAudio.Sound = false;
        DalrilinAudio.SoundVolume = 0.3f;

        Assert.True(source.isPlaying);
        Assert.True(source.mute);
        Assert.Equal(0.3f, source.volume);
    }

    [Fact]
    public void AnArrowDrawnForAWhileKeepsItsShaft()
    {
        new GameObject("Camera").AddComponent<tk2dCamera>().CameraSettings.orthographicPixelsPerMeter = 100;

        string[] lines = Output(() => DebugExt.DrawArrow(Vector3.zero, new Vector3(10, 0, 0), Color.black, 2f));

        Assert.Equal(3, lines.Length);
        Assert.StartsWith("DrawLine (0, 0, 0) (10, 0, 0) ", lines[0]);
        Assert.All(lines, line => Assert.EndsWith(" 2s", line));
        Assert.StartsWith("DrawLine (10, 0, 0) (9.56, -0.11, 0) ", lines[1]);
    }

    /// <summary>
    /// The lines that an action prints (the Debug stand-in prints each line).
    /// </summary>
    internal static string[] Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }
}
