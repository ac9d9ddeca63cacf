/*
 * Each test opens one scene by number and drives it frame by frame with mouse moves, clicks, held
 * keys and typed text. It then checks the resulting scene index, the printed sound lines, the quit
 * flag and the stored PlayerPrefs. The scene numbers follow from the asserts: 0 splash, 1 menu, 2
 * game, 3 instructions and 4 high scores. Each test starts from a fresh Game.Open, so no state is
 * meant to carry from one test to the next.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, each through its scene as the example builds it.</summary>
public class JobTests
{
    [Fact]
    public void SplashFadesInHoldsFadesOutThenOpensTheMenu()
    {
        Game.Open(0);

        // The splash is still showing after 175 frames but has given way to the menu by frame 185,
        // which pins the total of fade in, hold and fade out to a window ten frames wide.
        Game.Frames(175);
        Assert.Equal(0, Engine.scene);
        Game.Frames(10);

        Assert.Equal(1, Engine.scene);
        Assert.Equal(1, Game.Printed("sound Sounds/startup"));
    }

    [Theory]
    [InlineData("The Play Button", 319, 116, 2, 720)]
    [InlineData("The How-to Button", 1026, 103, 3, 720)]
    [InlineData("The Exit Button", 1219, 688, -1, 720)]
    [InlineData("The Play Button", 319, 236, 2, 960)]
    public void MenuButtonsLightUpAndOpenTheirScene(string button, float x, float y, int scene, int windowHeight)
    {
        Game.Open(1, 1280, windowHeight);
        Input.mousePosition = new Vector3(x, y);
        Game.Frames(2);
        // Hovering for two frames must swap the button to a sprite whose name has no "Inactive",
        // meaning it lit up.
        Assert.DoesNotContain("Inactive", Engine.objects.First(o => o.name == button).GetComponent<SpriteRenderer>().sprite.name);

        Game.Click(x, y);

        Assert.Equal(scene < 0, Engine.quit);
        // The exit button sets the quit flag and leaves the menu, scene 1, open.
        Assert.Equal(scene < 0 ? 1 : scene, Engine.scene);
        Assert.Equal(1, Game.Printed("sound Music/Menu_Song"));
    }

    [Fact]
    public void InstructionsGoBackToTheMenuOnAClick()
    {
        Game.Open(3);
        Game.Frames(1);
        Assert.Equal(1, Game.Printed("sound Music/Menu_Song"));

        Game.Click(100, 600);

        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void RidingTheWave()
    {
        Game.Open(2);
        Line line = Game.Find<Line>();
        Player player = Game.Find<Player>();
        EnergyItem tokens = Game.Find<EnergyItem>();
        PainItem traps = Game.Find<PainItem>();
        Game.Frames(1);

        Game.Hold("right", 5);
        Game.Hold("up", 5);
        Assert.Equal(1.5f, line.frequency, 3);
        Assert.Equal(2f, line.amplitude, 3);
        Vector3 runner = player.player.transform.position;
        Assert.Equal(line.CurPt().x - 5, runner.x, 3);
        // The runner rides 5 units behind the current curve point in x, and half the line
        // thickness plus 0.375 above it in y.
        Assert.Equal(line.CurPt().y + line.Size / 2 + 0.375f, runner.y, 3);

        // Energy drops by one frame's drain, deltaTime times line.Speed, so the expected value is
        // 100 plus 20 from the token minus that drain.
        float drain = Time.deltaTime * line.Speed;
        GameObject token = Game.Spawned(tokens.energyList);
        player.energy = 100;
        Game.Beside(token, 0, 0);
        Game.Frames(1);
        Assert.Equal(100 + 20 - drain, player.energy, 3);
        Assert.Equal(200, player.score);
        Assert.Equal(1, Game.Printed("sound Sounds/Pickup_Coin"));

        Game.Beside(Game.Spawned(traps.painList), 0, 0);
        float energy = player.energy;
        Game.Frames(1);
        Assert.Equal(energy - 40 - drain, player.energy, 3);
        Assert.Equal(1, Game.Printed("sound Sounds/Hurt"));

        Game.Click(1216, 684);
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void DeathStopsTheRideAndSavesTheScoreAfterTheFall()
    {
        Game.Open(2);
        Line line = Game.Find<Line>();
        Player player = Game.Find<Player>();
        Game.Frames(60);

        Game.Key("k");
        float accumulator = line.accumulator;
        Transform cloud = Engine.objects.First(o => o.name == "mountainClouds").transform;
        float cloudX = cloud.position.x;
        Game.Frames(60);

        // After the key k kills the player, the line stops advancing and the clouds stop
        // scrolling.
        Assert.Equal(accumulator, line.accumulator);
        Assert.Equal(cloudX, cloud.position.x);
        Assert.Null(Game.Find<ProcessInput>());
        Assert.Equal(1, Game.Printed("sound Sounds/Death"));
        // The saved score is ten times the line score plus the pickup score, rounded by
        // Convert.ToInt32.
        int score = Convert.ToInt32(10 * line.Score + player.score);
        // The loop allows up to 600 frames for the fall before the high-score scene, 4, must open.
        for (int i = 0; i < 600 && Engine.scene == 2; i++)
        {
            Game.Frames(1);
        }
        Assert.Equal(4, Engine.scene);
        Assert.Equal(score, PlayerPrefs.GetInt("NewScore"));
    }

    [Theory]
    [InlineData(640, 360, 2, 720)]
    [InlineData(1216, 804, 1, 960)]
    public void HighScoresTakeTheTypedNameThenAClickStartsAGameOrTheExitOpensTheMenu(float x, float y, int scene, int windowHeight)
    {
        Game.Open(4, 1280, windowHeight);
        PlayerPrefs.SetInt("NewScore", 1234);
        Game.Frames(1);

        Input.Type("Ada");
        Game.Key("return");

        Assert.Equal(1234, PlayerPrefs.GetInt("0HScore"));
        // The table row pads the typed name to 30 characters and uses the same numeric format for
        // the score.
        Assert.Contains("1: " + "Ada".PadLeft(30) + " - " + 1234.ToString("00000000,0"), Game.Find<TextMesh>().text);
        Game.Click(x, y);
        Assert.Equal(scene, Engine.scene);
    }
}
