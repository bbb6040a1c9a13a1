/*
 * Tests the helper library: the JSON reader and writer and its reflection serializer,
 * XML-serializable maps, string, date, array, list and color helpers, math and mesh triangulation,
 * debug printing and drawing, mouse raycasts, tweening, audio settings, clones and singletons. The
 * constructor resets the player before each test. Output captures printed lines so tests can
 * assert on what debug helpers write. InCommaCulture runs code under comma-decimal formatting to
 * show that numbers are read and written the same in any locale. Pulse samples a transform's scale
 * over frames and is used by the game tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests
{
    public HelperTests()
    {
        // Each test starts from a reset engine, so objects, cameras and time scale from a previous
        // test do not carry over.
        Player.Reset();
    }

    [Fact]
    public void JsonParsesReadsAndStringifiesANestedObject()
    {
        // A nested object is read through indexers and explicit casts. Stringify must give the
        // same text when its own output is parsed and written again.
        JSON json = JSON.Parse("{ \"name\": \"apple\", \"score\": 15, \"ratio\": 0.5, \"cells\": [1, 2, { \"ok\": true }] }");

        Assert.Equal("apple", (string)json["name"]);
        Assert.Equal(15, (int)json["score"]);
        Assert.Equal(0.5f, (float)json["ratio"]);
        Assert.Equal(3, json["cells"].Count);
        Assert.True((bool)json["cells"][2]["ok"]);
        Assert.Equal(JSON.Stringify(json), JSON.Stringify(JSON.Parse(JSON.Stringify(json))));
        // Arrays and objects are written with spaces inside the brackets and around the colon.
        Assert.Equal("[ 1, 2, { \"ok\" : true } ]", JSON.Stringify(json["cells"]));

        Assert.Equal(12, (int)JSON.Parse("12"));
        Assert.Equal(-0.5f, (float)JSON.Parse("-0.5"));
        // The escaped surrogate pair must combine into one code point, not two broken characters.
        Assert.Equal("\U0001F34E", (string)JSON.Parse("\"\\ud83c\\udf4e\""));
        InCommaCulture(() =>
        {
            // Under comma decimals, "0.5" must still parse as one half and 0.5f must still be
            // written with a point.
            Assert.Equal(0.5f, (float)JSON.Parse("[0.5]")[0]);
            Assert.Equal("0.5", JSON.Stringify(0.5f));
        });
    }

    [Fact]
    public void MoveReachesItsEndOnScaledTimeAndHoldsWhileTimeIsFrozen()
    {
        Transform target = new GameObject("mover").transform;

        // A 0.5 s linear move from the origin to (100, 50, 0) is about halfway at 0.25 s. It holds
        // while timeScale is 0, and it ends exactly on the target once time runs again.
        DalrilinAnimate.Move(target, Vector3.zero, new Vector3(100, 50, 0), CurveType.Linear, 0.5f, false, false);
        Player.Run(0.25f);
        Assert.InRange(target.localPosition.x, 40f, 60f);

        Time.timeScale = 0f;
        Player.Run(1f);
        Assert.InRange(target.localPosition.x, 40f, 60f);

        Time.timeScale = 1f;
        Player.Run(0.5f);
        Assert.Equal(new Vector3(100, 50, 0), target.localPosition);

        Transform other = new GameObject("other").transform;
        other.localPosition = new Vector3(0, 0, 5);
        // The earlier Move left a move component on target, reused here to move another transform.
        // With zero duration and the sixth argument true, the change applies at once and keeps
        // other's z of 5.
        target.GetComponent<DalrilinMove>().BeginMove(other, Vector3.zero, new Vector3(10, 0, 0), CurveType.Linear, 0f, true, false);
        Assert.Equal(new Vector3(10, 0, 5), other.localPosition);
    }

    [Fact]
    public void SoundSettingsReachALoopingSound()
    {
        var clip = new AudioClip { name = "pop", length = 1f };
        new GameObject("Audio").AddComponent<DalrilinAudio>().listSound.Add(clip);
        DalrilinAudio.Sound = true;

        // The sound and volume are changed after the looping source starts. The source must follow
        // them, muted at volume 0.3 while still playing.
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
        // The camera's pixels-per-meter setting is read by the drawing helpers.
        new GameObject("Camera").AddComponent<tk2dCamera>().CameraSettings.orthographicPixelsPerMeter = 100;

        string[] lines = Output(() => DebugExt.DrawArrow(Vector3.zero, new Vector3(10, 0, 0), Color.black, 2f));

        // An arrow prints three lines: the shaft from start to tip, then head lines from the tip.
        // Each line ends with the 2 s duration.
        Assert.Equal(3, lines.Length);
        Assert.StartsWith("DrawLine (0, 0, 0) (10, 0, 0) ", lines[0]);
        Assert.All(lines, line => Assert.EndsWith(" 2s", line));
        Assert.StartsWith("DrawLine (10, 0, 0) (9.56, -0.11, 0) ", lines[1]);
    }

    [Theory]
    [InlineData("{\n  \"a\": 1,\n  \"b\" 2\n}", "Expected ':', but got '2' instead.", 3, 7)]
    [InlineData("[1, tru]", "Unrecognized token 'tru'.", 1, 7)]
    [InlineData("\n\"a\\q\"", "Unrecognized escape character 'q'", 2, 4)]
    [InlineData("{ \"a\": 1 ]", "Unexpected ']'.", 1, 9)]
    [InlineData("[-x]", "Unexpected 'x'.", 1, 2)]
    public void ASyntaxErrorTellsItsLineAndCharacter(string text, string message, int line, int character)
    {
        // Each case pairs malformed text with its message and position. Lines count from 1, as the
        // inputs with newlines show.
        var e = Assert.Throws<JSON.Exception>(() => JSON.Parse(text));

        Assert.Equal(message, e.Message);
        Assert.Equal(line, e.Line);
        Assert.Equal(character, e.Character);
    }

    [Fact]
    public void JsonIndexersGrowAndConvertAndScalarsConvertByType()
    {
        JSON array = JSON.Parse("[1, 2]");
        // Reading past the end of an array gives a Null value rather than throwing. Setting a
        // string key turns the array into an object whose old index "1" still reads 2.
        Assert.Equal(JSONType.Null, array[5].Type);
        array["x"] = "y";
        Assert.Equal(JSONType.Object, array.Type);
        Assert.Equal(2, (int)array["1"]);
        JSON scalar = 3;
        // Setting index 2 on a scalar turns it into a three-element array, with the unset index 0
        // as Null.
        scalar[2] = true;
        Assert.Equal(JSONType.Array, scalar.Type);
        Assert.Equal(JSONType.Null, scalar[0].Type);
        Assert.Equal(3, scalar.Count);
        JSON empty = new JSON();
        empty["k"] = 1.5f;
        Assert.Equal(1.5f, (float)empty["k"]);

        // Truthiness: 0, "" and null are false, while an empty array is true. 2.9 converts to int
        // 2, "12" parses to 12, true converts to 1f, an array reads as "[Array]" and null reads as
        // "null".
        JSON values = JSON.Parse("[0, \"\", [], 2.9, \"12\", true]");
        Assert.False((bool)values[0]);
        Assert.False((bool)values[1]);
        Assert.True((bool)values[2]);
        Assert.False((bool)new JSON());
        Assert.Equal(2, (int)values[3]);
        Assert.Equal(12, (int)values[4]);
        Assert.Equal(1f, (float)values[5]);
        Assert.Equal("[Array]", (string)values[2]);
        Assert.Equal("null", (string)new JSON());
        Assert.Equal(new Vector3(1, 2, 3), (Vector3)(JSON)new Vector3(1, 2, 3));
        Assert.Equal("a\nA/\"", (string)JSON.Parse("\"a\\n\\u0041\\/\\\"\""));
        Assert.Equal("\"a\\n\\/\"", JSON.Stringify("a\n/"));
    }

    public enum Kind { Plain, Special }

    /// <summary>
    /// Covers each field kind the serializer handles, plus a const, plain, initialized and
    /// read-only properties and an indexer, so the tests can show which members are written.
    /// </summary>
    public class Sample
    {
        public bool b;
        public byte by;
        public char c;
        public int i;
        public long big;
        public ulong huge;
        public float f;
        public double d;
        public string s;
        public Kind kind;
        public Vector2 v2;
        public Vector3 v3;
        public int[] array;
        public List<string> list;
        public Dictionary<string, int> map;
        public Sample inner;
        public const int Limit = 3;
        public int Property { get; set; }
        public int Preset { get; set; } = 4;
        public int ReadOnly { get { return 7; } }
        public int this[int n] { get { return n; } set { } }
    }

    [Fact]
    public void TheSerializerRoundTripsObjectsAndKeepsLongsAsStrings()
    {
        var sample = new Sample
        {
            b = true, by = 200, c = 'q', i = -5, big = long.MaxValue, huge = ulong.MaxValue, f = 1.5f, d = 0.1, s = "text",
            kind = Kind.Special, v2 = new Vector2(1, 2), v3 = new Vector3(1, 2, 3), array = new[] { 4, 5 },
            list = new List<string> { "x", "y" }, map = new Dictionary<string, int> { { "k", 9 } }, inner = new Sample { i = 3 },
            Property = 8
        };
        var serializer = new JSONSerializer();

        // The object goes through text and back before it is deserialized, so only what Stringify
        // writes survives.
        JSON json = JSON.Parse(JSON.Stringify(serializer.Serialize(sample)));
        var copy = (Sample)serializer.Deserialize(json, typeof(Sample));

        // long values are written as strings, so long.MaxValue and ulong.MaxValue come back exact.
        // The enum is written by name. The property is absent by default and reads as Null.
        Assert.Equal(JSONType.String, json["big"].Type);
        Assert.Equal("Special", (string)json["kind"]);
        Assert.Equal(JSONType.Null, json["Property"].Type);
        Assert.Equal(long.MaxValue, copy.big);
        Assert.Equal(ulong.MaxValue, copy.huge);
        Assert.Equal(0.1, copy.d);
        Assert.Equal(new object[] { true, (byte)200, 'q', -5, 1.5f, "text", Kind.Special, new Vector2(1, 2), new Vector3(1, 2, 3) },
            new object[] { copy.b, copy.by, copy.c, copy.i, copy.f, copy.s, copy.kind, copy.v2, copy.v3 });
        Assert.Equal(sample.array, copy.array);
        Assert.Equal(sample.list, copy.list);
        Assert.Equal(sample.map, copy.map);
        Assert.Equal(3, copy.inner.i);
        Assert.Null(copy.inner.list);
        Assert.Equal(0, copy.Property);
        // Preset keeps its initializer value of 4 because properties were not written.
        Assert.Equal(4, copy.Preset);
        // Reading under comma decimals, and writing under them then reading normally, must both
        // give back 0.1 exactly.
        InCommaCulture(() => Assert.Equal(0.1, ((Sample)serializer.Deserialize(json, typeof(Sample))).d));
        InCommaCulture(() => json = JSON.Parse(JSON.Stringify(serializer.Serialize(sample))));
        Assert.Equal(0.1, ((Sample)serializer.Deserialize(json, typeof(Sample))).d);

        // With properties on, Property is written as 8 but ReadOnly is still left out until
        // read-only properties are enabled too. A serialized null deserializes back to null.
        serializer.SerializeProperties = true;
        Assert.Equal(8, (int)serializer.Serialize(sample)["Property"]);
        Assert.Equal(JSONType.Null, serializer.Serialize(sample)["ReadOnly"].Type);
        serializer.SerializeReadOnlyProperties = true;
        Assert.Equal(7, (int)serializer.Serialize(sample)["ReadOnly"]);
        Assert.Equal(8, ((Sample)serializer.Deserialize(serializer.Serialize(sample), typeof(Sample))).Property);
        Assert.Null(serializer.Deserialize(serializer.Serialize(null), typeof(Sample)));
    }

    private static T XmlRoundTrip<T>(T value, string expected)
    {
        // Serializes to a string, checks that the expected XML fragment appears in it, and
        // deserializes from that same text.
        var serializer = new XmlSerializer(typeof(T));
        var writer = new StringWriter();
        serializer.Serialize(writer, value);
        Assert.Contains(expected, writer.ToString());
        return (T)serializer.Deserialize(new StringReader(writer.ToString()));
    }

    [Fact]
    public void SerializableMapsConvertAndRoundTripThroughXml()
    {
        var dictionary = new Dictionary<string, int> { { "a", 1 }, { "b", 2 } };
        // A plain dictionary casts in, is written as entry elements keyed by attribute, and casts
        // back equal.
        var map = XmlRoundTrip((SerializableDictionary<string, int>)dictionary, "<entry key=\"b\">2</entry>");
        Assert.Equal(dictionary, (Dictionary<string, int>)map);

        var table = new Hashtable { { "no", "아니오" }, { "yes", "예" } };
        var language = (SerializableLanguageMap)table;
        // The Hashtable's entries come out in key order, no then yes. They round-trip as string
        // elements, and the cast back gives a two-entry Hashtable.
        Assert.Equal(new[] { "no", "yes" }, language.entries.Select(e => e.key));
        language = XmlRoundTrip(language, "<string key=\"yes\">예</string>");
        Hashtable back = (Hashtable)language;
        Assert.Equal(2, back.Count);
        Assert.Equal("예", back["yes"]);
    }

    [Fact]
    public void StringDateArrayAndColorHelpers()
    {
        Assert.Equal("Apple", "apple".Capitalize());
        // The variation number is zero-padded to four digits.
        Assert.Equal("hit_0007", "hit".Variation(7));
        Assert.Equal("6rCA", "가".ToBase64());
        Assert.Equal("가a", "가a".ToBase64().FromBase64());
        Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", "abc".ToSHA1());

        // 86400 s is one day after the Unix epoch. Converting back gives the same count, and the
        // date is in UTC.
        Assert.Equal(86400, DateTimeExt.FromUnixTime(86400).ToUnixTime());
        Assert.InRange(DateTimeExt.Timestamp - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 1);
        Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc), DateTimeExt.FromUnixTime(86400).ToUniversalTime());
        // Singapore's offset was 7:30 in 1970 and is 8:00 now.
        string zone = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Asia/Singapore");
        // ClearCachedData makes the runtime reread TZ. Timestamp must still match UTC seconds in a
        // zone whose offset has changed over time.
        TimeZoneInfo.ClearCachedData();
        try
        {
            Assert.InRange(DateTimeExt.Timestamp - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 1);
        }
        finally
        {
            // The finally block restores the zone even when the assertion fails, so later tests
            // see the original zone.
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }

        Assert.Equal(new[] { "x", "x", "x" }, ArrayExt.Fill("x", 3));
        Assert.True(ArrayExt.ValueEquals(new[] { 1, 2 }, new[] { 1, 2 }));
        Assert.False(ArrayExt.ValueEquals(new[] { 1, 2 }, new[] { 1, 3 }));
        // Arrays of different lengths are unequal even when the shared prefix matches.
        Assert.False(ArrayExt.ValueEquals(new[] { 1 }, new[] { 1, 2 }));

        Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 1), ColorExt.shaded);
        Assert.Equal(new Color(1, 1, 1, 0), ColorExt.transparent);
        Assert.Equal(new Color(0, 0, 0, 0.5f), ColorExt.dimmed);
    }

    [Fact]
    public void ListHelpersAndSmartList()
    {
        var list = new List<int> { 1, 2, 3 };
        Assert.Contains(list.GetRandom(), list);
        Assert.Equal(3, list.Last());
        list.RemoveLast();
        Assert.Equal(new[] { 1, 2 }, list);
        // AddUniqueRange skips values already in the list as well as repeats within the input, so
        // 2 and the second 4 are dropped.
        list.AddUniqueRange(new[] { 2, 4, 4, 5 });
        Assert.Equal(new[] { 1, 2, 4, 5 }, list);
        var empty = new List<int>();
        // On an empty list the random pick, last item and remove-last all throw
        // InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => empty.GetRandom());
        Assert.Throws<InvalidOperationException>(() => empty.Last());
        Assert.Throws<InvalidOperationException>(() => empty.RemoveLast());
        var clips = new List<AudioClip> { new AudioClip { name = "pop" }, new AudioClip { name = "hint" } };
        // Clips are looked up by name, and −1 means no clip has that name.
        Assert.Equal(1, clips.IndexOf("hint"));
        Assert.Equal(-1, clips.IndexOf("none"));

        var smart = new SmartList<string>();
        // Reading past the end of a SmartList gives null. Writing past the end pads the gap with
        // nulls.
        Assert.Null(smart[2]);
        smart[3] = "d";
        Assert.Equal(new[] { null, null, null, "d" }, smart.ToArray());
    }

    [Fact]
    public void MathHelpersInterpolateIntersectWrapAndTestTriangles()
    {
        Vector3 v0 = new Vector3(0, 0, 0), v1 = new Vector3(1, 2, 0), v2 = new Vector3(3, 3, 0), v3 = new Vector3(5, 0, 0);
        // The curve passes through the two inner points at t = 0 and t = 1. At t = 0.5 it gives
        // (1.9375, 2.8125, 0).
        Assert.Equal(v1, MathExt.CubicInterpolate(v0, v1, v2, v3, 0));
        Assert.Equal(v2, MathExt.CubicInterpolate(v0, v1, v2, v3, 1));
        Assert.Equal(new Vector3(1.9375f, 2.8125f, 0), MathExt.CubicInterpolate(v0, v1, v2, v3, 0.5f));

        // The segments cross at (1, 1). NaN is returned for parallel segments, and for segments
        // whose lines meet only outside them, for example at (1.5, 1.5) in the second NaN case.
        Assert.Equal(new Vector2(1, 1), MathExt.Line2LineIntersect(new Vector2(0, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(2, 0)));
        Assert.True(float.IsNaN(MathExt.Line2LineIntersect(new Vector2(0, 0), new Vector2(1, 1), new Vector2(0, 1), new Vector2(1, 2)).x));
        Assert.True(float.IsNaN(MathExt.Line2LineIntersect(new Vector2(0, 0), new Vector2(1, 1), new Vector2(3, 0), new Vector2(2, 1)).x));
        Assert.True(float.IsNaN(MathExt.Line2LineIntersect(new Vector2(2, 2), new Vector2(0, 0), new Vector2(5, 0), new Vector2(4, 1)).x));

        // True when the segment crosses the circle's edge, even if it starts at the centre. False
        // when it passes outside, or lies wholly inside, like −0.5 to 0.5 within radius 1.
        Assert.True(MathExt.Line2CircleIntersect(new Vector2(-2, 0.5f), new Vector2(2, 0.5f), Vector2.zero, 1));
        Assert.True(MathExt.Line2CircleIntersect(new Vector2(0, 0), new Vector2(2, 0), Vector2.zero, 1));
        Assert.False(MathExt.Line2CircleIntersect(new Vector2(-2, 3), new Vector2(2, 3), Vector2.zero, 1));
        Assert.False(MathExt.Line2CircleIntersect(new Vector2(-0.5f, 0), new Vector2(0.5f, 0), Vector2.zero, 1));

        // Angles wrap into −π..π and −180..180 degrees. For example 270 becomes −90 and −630
        // becomes 90.
        Assert.Equal(4 - 2 * Mathf.PI, MathExt.WrapPI(4), 5);
        Assert.Equal(-4 + 2 * Mathf.PI, MathExt.WrapPI(-4), 5);
        Assert.Equal(-90f, MathExt.Wrap180(270));
        Assert.Equal(90f, MathExt.Wrap180(-630));

        Vector3 a = new Vector3(0, 0, 0), b = new Vector3(4, 0, 0), c = new Vector3(0, 4, 0);
        // The point test works for either winding of the triangle.
        Assert.True(MathExt.IsPointInsideTriangle(new Vector3(1, 1, 0), a, b, c));
        Assert.True(MathExt.IsPointInsideTriangle(new Vector3(1, 1, 0), a, c, b));
        Assert.False(MathExt.IsPointInsideTriangle(new Vector3(3, 3, 0), a, b, c));
    }

    /// <summary>
    /// A clockwise unit square must give 2 triangles and an L-shaped six-point outline 4 triangles.
    /// Their areas sum to the outline's area, 1 and 3.
    /// </summary>
    [Theory]
    [InlineData(2, new[] { 0f, 0, 0, 1, 1, 1, 1, 0 })]
    [InlineData(4, new[] { 0f, 0, 0, 2, 1, 2, 1, 1, 2, 1, 2, 0 })]
    public void TriangulateClipsTheEarsOfAClockwiseOutline(int count, float[] outline)
    {
        var mesh = new Mesh { vertices = Enumerable.Range(0, outline.Length / 2).Select(i => new Vector3(outline[2 * i], outline[2 * i + 1], 0)).ToArray() };

        mesh.Triangulate();

        Assert.Equal(3 * count, mesh.triangles.Length);
        float area = 0;
        for (int i = 0; i < mesh.triangles.Length; i += 3)
        {
            // Halving the absolute Sign value gives each triangle's area, as the expected totals
            // show.
            area += Math.Abs(MathExt.Sign(mesh.vertices[mesh.triangles[i]], mesh.vertices[mesh.triangles[i + 1]], mesh.vertices[mesh.triangles[i + 2]])) / 2;
        }
        Assert.Equal(count == 2 ? 1f : 3f, area);
    }

    /// <summary>
    /// A chain of nested nodes, so Reflect must stop at some depth.
    /// </summary>
    public class Node
    {
        public int n;
        public string s;
        public int[] list;
        public Node next;
    }

    [Fact]
    public void DebugHelpersReflectAndDrawOutlinesAndCircles()
    {
        new GameObject("Camera").AddComponent<tk2dCamera>().CameraSettings.orthographicPixelsPerMeter = 100;
        var node = new Node { n = 1, s = "x", list = new[] { 1, 2 }, next = new Node { n = 2, next = new Node { next = new Node() } } };
        Vector3[] square = { Vector3.zero, new Vector3(1, 0), new Vector3(1, 1) };

        // Reflect prints arrays with their length, null members as nothing, and past its depth
        // limit prints "Node { ... }".
        Assert.Equal(new[] { "Node { n = 1, s = \"x\", list = [2][ 1, 2 ], next = Node { n = 2, s = , list = , next = Node { n = 0, s = , list = , next = Node { ... } } } }" },
            Output(() => DebugExt.Reflect(node)));
        // An outline joins its last point back to the first, so three points give three lines. A
        // single point draws nothing.
        string[] outline = Output(() => DebugExt.DrawOutline(square, Color.black, 1f));
        Assert.Equal(3, outline.Length);
        Assert.StartsWith("DrawLine (1, 1, 0) (0, 0, 0) ", outline[2]);
        Assert.Empty(Output(() => DebugExt.DrawOutline(new[] { Vector3.zero }, Color.black)));
        // At 100 pixels per meter, radius 0.05 draws five lines per circle and radius 0.005 draws
        // none.
        Assert.Equal(5, Output(() => DebugExt.DrawCircle(Vector3.zero, 0.05f, Color.black)).Length);
        Assert.Equal(10, Output(() => DebugExt.DrawCircles(square.Take(2).ToList(), 0.05f, Color.black)).Length);
        Assert.Empty(Output(() => DebugExt.DrawCircle(Vector3.zero, 0.005f, Color.black)));
    }

    [Fact]
    public void PhysicsRaycastsHitTheBoxUnderTheMouseThroughTheMainCamera()
    {
        // The box sits 100 right and 200 up from the origin. A mouse at (460, 840) hits it and
        // (360, 640) hits nothing, so the mouse offset from (360, 640) maps straight onto world
        // units here.
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.orthographicSize = 640;
        camera.transform.position = new Vector3(0, 0, -100);
        var box = new GameObject("Box");
        box.transform.position = new Vector3(100, 200, 0);
        box.AddComponent<BoxCollider>().size = new Vector3(50, 50, 2);

        Input.mousePosition = new Vector3(460, 840, 0);
        Assert.Same(box, PhysicsExt.Raycast());
        // The hit point is on the box's front face at z −1, since the box is 2 deep. A miss
        // returns null.
        Assert.Equal(new Vector3(100, 200, -1), PhysicsExt.RaycastPoint());
        Input.mousePosition = new Vector3(360, 640, 0);
        Assert.Null(PhysicsExt.Raycast());
        Assert.Null(PhysicsExt.RaycastPoint());
    }

    [Fact]
    public void PathsClonesAndSingletons()
    {
        var root = new GameObject("Root");
        var child = new GameObject("Child");
        child.transform.parent = root.transform;
        Fruit fruit = child.AddComponent<Fruit>();
        fruit.type = "apple";
        // The path is built from root to child. A null object gives a null path.
        Assert.Equal("/Root/Child", child.GetPath());
        Assert.Null(((GameObject)null).GetPath());

        // Clone copies the component's object with its fields. It is named with "(Clone)" and
        // placed at the given position when one is passed.
        Fruit clone = fruit.Clone(new Vector3(5, 6, 7));
        Assert.Equal("apple", clone.type);
        Assert.Equal("Child(Clone)", clone.name);
        Assert.Equal(new Vector3(5, 6, 7), clone.transform.position);
        Assert.Equal("apple", fruit.Clone().type);
        // AddComponent on a component adds to that component's own object.
        Assert.Same(child, fruit.AddComponent<tk2dSprite>().gameObject);

        // The singleton returns the existing component. When none exists, it logs a warning and
        // creates an object named after the type.
        Assert.Same(fruit, SingletonBehaviour<Fruit>.Instance);
        string[] output = Output(() => Assert.Equal("Blink", SingletonBehaviour<Blink>.Instance.name));
        Assert.Equal(new[] { "Warning: Instance of Blink wasn't found, creating new one..." }, output);
    }

    /// <summary>
    /// The least and greatest x scale of a pulsing object over some frames.
    /// </summary>
    internal static float[] Pulse(Transform t, int frames)
    {
        // Starting both bounds at 1 means the result always includes 1, even if the scale never
        // changes. Each frame is stepped before its sample.
        float[] range = { 1f, 1f };
        for (int i = 0; i < frames; i++)
        {
            Player.Frame();
            range[0] = Math.Min(range[0], t.localScale.x);
            range[1] = Math.Max(range[1], t.localScale.x);
        }
        return range;
    }

    /// <summary>
    /// Runs an action under a culture that writes decimals with a comma and groups with a period.
    /// </summary>
    private static void InCommaCulture(Action action)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Cloning the invariant culture means only the two separators differ from the invariant
        // format.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            action();
        }
        finally
        {
            // The original culture is restored even when the action throws, so later tests format
            // normally.
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// The lines that an action prints (the Debug stand-in prints each line).
    /// </summary>
    internal static string[] Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // Everything the action writes to the console goes into the buffer, and the console is
        // restored even if the action throws.
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        // Splitting on newlines and dropping empty entries means a trailing newline adds no empty
        // last line.
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }
}
