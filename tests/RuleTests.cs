/*
 * Each test opens one scene of Program.Scenes through Game on a fresh engine. It drives the scene
 * with keys, frames and direct field writes, then checks one rule through the fields, PlayerPrefs
 * or printed output. Spawned and Beside put a token or trap onto the runner for the next frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on, each through the scene that uses it.</summary>
public class RuleTests
{
    [Fact]
    public void QuickPickupsRaiseThePayPastFiveSecondsAndALapseResetsIt()
    {
        Game.Open(2);
        Player player = Game.Find<Player>();
        // One frame runs every pending Start before the item lists and fields are read.
        Game.Frames(1);
        List<GameObject> tokens = Game.Find<EnergyItem>().energyList;
        List<double> pays = new List<double>();

        // Eleven quick pickups, then a twelfth after a wait of five seconds plus ten frames (310
        // frames).
        for (int i = 0; i < 12; i++)
        {
            if (i == 11)
            {
                for (int frame = 0; frame < 5 * 60 + 10; frame++)
                {
                    // Tokens are moved to y 50, away from the runner, so none is taken during the
                    // wait; energy is refilled each frame so it never runs out.
                    tokens.ForEach(t => t.transform.position = new Vector3(t.transform.position.x, 50));
                    player.energy = 100;
                    Game.Frames(1);
                }
            }
            GameObject token = Game.Spawned(tokens);
            double score = player.score;
            player.energy = 100;
            Game.Beside(token, 0, 0);
            Game.Frames(1);
            // The score change over the pickup frame is that pickup's pay.
            pays.Add(player.score - score);
        }

        Assert.True(Time.time > 5 + 5);
        // The expected pay rises by 200 per pickup, stays at 2000 for the tenth and eleventh, and
        // falls back to 200 after the lapse.
        Assert.Equal(new double[] { 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800, 2000, 2000, 200 }, pays);
    }

    /// <summary>
    /// Rows give the seeded table, the typed name, the new score, how it is submitted and the
    /// ten-slot result. Row one pads empty slots with ":0". In row two, K:500 goes after the
    /// existing E:500 and J:50 drops off. In row three an empty name leaves the table unchanged.
    /// </summary>
    [Theory]
    [InlineData("A:900 B:500 C:300", "D", 600, "return", "A:900 D:600 B:500 C:300 :0 :0 :0 :0 :0 :0")]
    [InlineData("A:900 B:800 C:700 D:600 E:500 F:400 G:300 H:200 I:100 J:50", "K", 500, "Submit", "A:900 B:800 C:700 D:600 E:500 K:500 F:400 G:300 H:200 I:100")]
    [InlineData("A:900", "", 600, "return", "A:900")]
    public void LeaderboardPutsTheNewScoreInItsPlace(string table, string name, int score, string submit, string expected)
    {
        Game.Open(4);
        string[] seeded = table.Split(' ');
        for (int i = 0; i < seeded.Length; i++)
        {
            // Slot i is stored under keys such as "0HScoreName" and "0HScore".
            PlayerPrefs.SetString(i + "HScoreName", seeded[i].Split(':')[0]);
            PlayerPrefs.SetInt(i + "HScore", int.Parse(seeded[i].Split(':')[1]));
        }
        PlayerPrefs.SetInt("NewScore", score);
        // One frame lets the leaderboard's Start read the seeded prefs.
        Game.Frames(1);

        // Input.Type writes into whichever InputField has focus.
        Input.Type(name);
        if (submit == "return")
        {
            Game.Key("return");
        }
        else
        {
            Engine.objects.First(o => o.name == submit).GetComponent<Button>().onClick.Invoke();
        }

        // Slots are read up to the first missing "HScore" key, ten at most.
        IEnumerable<int> slots = Enumerable.Range(0, 10).TakeWhile(i => PlayerPrefs.HasKey(i + "HScore"));
        Assert.Equal(expected, string.Join(" ", slots.Select(i => PlayerPrefs.GetString(i + "HScoreName") + ":" + PlayerPrefs.GetInt(i + "HScore"))));
        Assert.False(PlayerPrefs.HasKey("NewScore"));
        Assert.NotNull(Game.Find<TextMesh>());
    }

    [Fact]
    public void LineKeepsFrequencyAndAmplitudeInRange()
    {
        Game.Open(2);
        Line line = Game.Find<Line>();

        // Each hold is long enough to reach the limit, so the clamp is checked: frequency stops at
        // 4 and 0.5, amplitude at 4 and -4.
        Game.Hold("right", 40);
        Assert.Equal(4f, line.frequency);
        Game.Hold("left", 40);
        Assert.Equal(0.5f, line.frequency);
        Game.Hold("up", 30);
        Assert.Equal(4f, line.amplitude);
        Game.Hold("down", 45);
        Assert.Equal(-4f, line.amplitude);
    }

    [Fact]
    public void SpeedRisesOneStepAtATimeUpToTwelve()
    {
        Game.Open(2);
        Line line = Game.Find<Line>();
        // The frequency range is widened down to 0.05 and the run starts there. Energy is reset to
        // 150 each frame for 600 frames, ten seconds at 60 frames per second.
        line.maxRangeFreq = new Vector2(0.05f, 4);
        line.frequency = 0.05f;
        List<float> speeds = new List<float> { line.Speed };

        for (int frame = 0; frame < 600; frame++)
        {
            Game.Find<Player>().energy = 150;
            Game.Frames(1);
            if (line.Speed != speeds.Last())
            {
                speeds.Add(line.Speed);
            }
        }

        // Only changes are recorded, so every step from 5 to 12 must be exactly 1.
        Assert.Equal(new float[] { 5, 6, 7, 8, 9, 10, 11, 12 }, speeds);
    }

    [Fact]
    public void EnergyIsCappedAt150()
    {
        Game.Open(2);
        Player player = Game.Find<Player>();
        Game.Frames(1);
        GameObject token = Game.Spawned(Game.Find<EnergyItem>().energyList);
        player.energy = 140;

        Game.Beside(token, 0, 0);
        Game.Frames(1);

        // The expected value is the 150 cap less one frame's drain, Time.deltaTime times Speed, to
        // three decimals.
        Assert.Equal(150 - Time.deltaTime * Game.Find<Line>().Speed, player.energy, 3);
    }

    [Fact]
    public void EnergyBelowZeroKillsOnce()
    {
        Game.Open(2);
        Player player = Game.Find<Player>();
        Game.Frames(1);

        // 0.01 runs out within the 30 frames; energy must then read 0, the death sound play once,
        // and ProcessInput be gone.
        player.energy = 0.01f;
        Game.Frames(30);

        Assert.Equal(0, player.energy);
        Assert.Equal(1, Game.Printed("sound Sounds/Death"));
        Assert.Null(Game.Find<ProcessInput>());
        // MonoBehaviour.Call prints an exception's type name, so no script may have thrown.
        Assert.DoesNotContain("Exception", Game.Output);
    }

    [Fact]
    public void BackgroundRespawnsOnceTheLastCrossesTwoAndGoesPastMinusTwenty()
    {
        Game.Open(2);
        float[] clouds() => Engine.objects.Where(o => o.name == "mountainClouds").Select(o => o.transform.position.x).ToArray();

        Game.Frames(1);
        Assert.Equal(3, clouds().Length);
        // After the first frame, three clouds exist and the rightmost is at x 17; after 150 more,
        // two remain and none lies at or left of -20.
        Assert.Equal(17f, clouds().Max());

        Game.Frames(150);
        Assert.Equal(2, clouds().Length);
        Assert.True(clouds().Min() > -20);
    }

    [Fact]
    public void TokensAndTrapsGoPastMinusTen()
    {
        Game.Open(2);
        Game.Frames(1);
        List<GameObject> tokens = Game.Find<EnergyItem>().energyList;
        List<GameObject> traps = Game.Find<PainItem>().painList;
        GameObject[] items = { Game.Spawned(tokens), Game.Spawned(traps) };

        foreach (GameObject item in items)
        {
            // Items just right of -10 and far above the runner cross -10 without being picked up;
            // after two frames they must be out of their lists and Engine.objects.
            item.transform.position = new Vector3(-9.95f, 50);
        }
        Game.Frames(2);

        Assert.DoesNotContain(items[0], tokens);
        Assert.DoesNotContain(items[1], traps);
        Assert.Empty(Engine.objects.Intersect(items));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(-1, 0)]
    public void ATokenMustOverlapTheRunnerOnBothAxes(float dx, float dy)
    {
        Game.Open(2);
        Player player = Game.Find<Player>();
        Game.Frames(1);
        GameObject token = Game.Spawned(Game.Find<EnergyItem>().energyList);

        Game.Beside(token, dx, dy);
        Game.Frames(1);

        Assert.Equal(0, player.score);
        Assert.Contains(token, Game.Find<EnergyItem>().energyList);
    }
}
