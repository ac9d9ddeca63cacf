using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, each through the scene that uses it.</summary>
public class RuleTests
{
    [Fact]
    public void QuickPickupsRaiseThePayPastFiveSecondsAndALapseResetsIt()
    {
        Game.Open(2);
        Player player = Game.Find<Player>();
        Game.Frames(1);
        List<GameObject> tokens = Game.Find<EnergyItem>().energyList;
        List<double> pays = new List<double>();

        for (int i = 0; i < 12; i++)
        {
            if (i == 11)
            {
                for (int frame = 0; frame < 5 * 60 + 10; frame++)
                {
                    tokens.ForEach(t => t.transform.position = new Vector3(t.transform.position.x, 50));
                    Game.Frames(1);
                }
            }
            GameObject token = Game.Spawned(tokens);
            double score = player.score;
            player.energy = 100;
            Game.Beside(token, 0, 0);
            Game.Frames(1);
            pays.Add(player.score - score);
        }

        Assert.True(Time.time > 5 + 5);
        Assert.Equal(new double[] { 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800, 2000, 2000, 200 }, pays);
    }
}
