/*
 * Runs the game through the stub engine under xUnit. The static constructor registers Level.Build
 * and sends all console output into sounds, so every "sound: " line can be checked. Before each
 * test, the constructor rebuilds the level, runs one frame so every Start has run, and clears the
 * captured text. Tests then run 1/60-second frames with held keys, move objects directly with
 * Place, and check positions, tags, static counters such as score, invader count and health, and
 * the captured sound lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One engine per process, as in Unity: these tests share it, so they stay in one class and run in turn.
// Places and frames are chosen so that every outcome holds whatever Random rolls.
public class GameTests
{
    /// <summary>
    /// Gathers everything written to the console, including the "sound: " lines that PlayOneShot
    /// prints, for the whole process.
    /// </summary>
    static readonly StringWriter sounds = new StringWriter();

    static GameTests()
    {
        SceneManager.builds["Level"] = Level.Build;
        Console.SetOut(sounds);
    }

    public GameTests()
    {
        // Load drops every object that is not kept and rebuilds the level. The frame after it runs
        // each Start, and clearing afterwards leaves only the sounds that the test itself causes.
        Engine.Load("Level");
        Run(1);
        sounds.GetStringBuilder().Clear();
    }

    static void Run(int frames, params string[] keys)
    {
        // The same keys are held in every frame, so a key counts as newly pressed only in the
        // first frame, and only if the frame before did not hold it.
        for (; frames > 0; frames--) Engine.Frame(1 / 60f, keys);
    }

    static GameObject[] Tagged(string tag) => Engine.scene.Where(g => g.tag == tag).ToArray();

    /// <summary>
    /// Runs single frames until something with the tag appears or the limit runs out. First then
    /// throws and fails the test if nothing came.
    /// </summary>
    static GameObject Await(string tag, int frames)
    {
        for (; frames > 0 && Tagged(tag).Length == 0; frames--) Run(1);
        return Tagged(tag).First();
    }

    static GameObject Ship => GameObject.Find("Spaceship");

    // Beyond the right wall no invader or enemy shot comes near the ship.
    static void MoveShipAside() => Ship.transform.position = new Vector3(7, -4);

    static void Place(GameObject gameObject, float x, float y) => gameObject.transform.position = new Vector3(x, y);

    [Fact]
    public void ArrowKeysMoveTheShipAtFiveUnitsASecond()
    {
        // 30 frames are half a second, so 5 units a second gives −2.5; 60 frames to the right then
        // add 5, reaching 2.5.
        Run(30, "left");
        Assert.Equal(-2.5f, Ship.transform.position.x, 3);
        Run(60, "right");
        Assert.Equal(2.5f, Ship.transform.position.x, 3);
    }

    [Fact]
    public void SpaceFiresOneLaserWithItsSoundAndNoSecondWithinAThirdOfASecond()
    {
        Run(1, "left", "space");
        Assert.Empty(Tagged("lazer"));
        Run(1);
        // The key was released in the frame before, so this counts as a new press.
        Run(1, "space");
        Assert.Equal(Ship.transform.position.x, Tagged("lazer").Single().transform.position.x);
        Run(1);
        // This press comes 2/60 s after the shot, inside the third of a second, so it adds no
        // laser and no sound.
        Run(1, "space");
        Assert.Single(Tagged("lazer"));
        Assert.Equal("sound: lazer", sounds.ToString().Trim());
        Run(18);
        // This frame is 21 frames, or 0.35 s, after the first shot, past a third of a second, so a
        // second laser is expected.
        Run(1, "space");
        Assert.Equal(2, Tagged("lazer").Length);
    }

    [Fact]
    public void LaserFliesUpAtSixUnitsASecondAndGoesPastTheTop()
    {
        MoveShipAside();
        Run(1, "space");
        var shot = Tagged("lazer").Single();
        Run(1);
        float y = shot.transform.position.y;
        // Half a second at 6 units a second should raise the shot by 3.
        Run(30);
        Assert.Equal(y + 3, shot.transform.position.y, 3);
        // Records y before each frame until the shot leaves the scene, so y ends as its last
        // height, which is expected just under 4.5.
        for (int frame = 0; frame < 100 && Engine.scene.Contains(shot); frame++)
        {
            y = shot.transform.position.y;
            Run(1);
        }
        Assert.InRange(y, 4.4f, 4.5f);
    }

    [Fact]
    public void ShotThatTouchesAnInvaderRemovesBothAndScores()
    {
        MoveShipAside();
        var invader = Tagged("invaders")[0];
        // Directly above the moved ship at x = 7, so the new shot meets this invader within a few
        // frames.
        Place(invader, 7, -3.4f);
        Run(1, "space");
        Run(5);
        Assert.DoesNotContain(invader, Engine.scene);
        Assert.Empty(Tagged("lazer"));
        Assert.Equal(10000, ScoreBoard.score);
        Assert.Equal(54, InvaderManager.numberInvaders);
    }

    [Fact]
    public void WallsStepInvadersDownAndTurnThemAndFewerInvadersMoveFaster()
    {
        var invaders = Tagged("invaders");
        // Puts every invader on each wall in turn, keeping its height. After the left wall at −5,
        // the next step should move right (+1); after the right wall, left (−1); each turn should
        // drop them by 1/3.
        foreach (var (wall, direction) in new[] { (-5f, 1), (5f, -1) })
        {
            var heights = invaders.Select(invader => invader.transform.position.y).ToArray();
            foreach (var invader in invaders) Place(invader, wall, invader.transform.position.y);
            Run(1);
            var from = invaders.Select(invader => invader.transform.position.x).ToArray();
            Run(1);
            for (int i = 0; i < invaders.Length; i++)
            {
                Assert.Equal(heights[i] - 1 / 3f, invaders[i].transform.position.y, 3);
                Assert.Equal(direction, Math.Sign(invaders[i].transform.position.x - from[i]));
            }
        }
        // Distance moved left in 30 frames, doubled into units a second. It is positive because
        // the last wall turned them left.
        float Speed()
        {
            float from = invaders[0].transform.position.x;
            Run(30);
            return (from - invaders[0].transform.position.x) * 2;
        }
        float speed = Speed();
        // The counter is set directly, so the speed is expected to follow it rather than the
        // invaders in the scene.
        InvaderManager.numberInvaders = 20;
        Assert.Equal(speed + 1, Speed(), 3);
        InvaderManager.numberInvaders = 10;
        Assert.Equal(speed + 2, Speed(), 3);
    }

    [Fact]
    public void InvadersFireEnemyLasersThatFallAndCostTheShipTenHealth()
    {
        MoveShipAside();
        // Waits up to 70 s (4200 frames) for any invader to fire.
        var shot = Await("enemyLazer", 70 * 60);
        Assert.Contains("sound: enemyLazer", sounds.ToString());
        Assert.Equal(55, InvaderManager.numberInvaders);
        // At x = 7 and falling 0.75 in 30 frames, or 1.5 a second, the shot meets the ship's box
        // at y = −4 once it is below −4 + (0.4 + 0.3) / 2 = −3.65. That is 1.65 units, or about 66
        // frames, inside the 71 run.
        Place(shot, 7, -2);
        Run(1);
        float y = shot.transform.position.y;
        Run(30);
        Assert.Equal(y - 0.75f, shot.transform.position.y, 3);
        Run(40);
        Assert.DoesNotContain(shot, Engine.scene);
        Assert.Equal(20, MovePlayer.playerHealth);
    }

    [Fact]
    public void InvaderThatTouchesTheShipCostsThirtyHealthAndRemovesBoth()
    {
        var ship = Ship;
        var invader = Tagged("invaders")[0];
        // Puts the invader exactly on the ship, so they touch in the next frame.
        Place(invader, 0, -4);
        Run(1);
        Assert.Equal(0, MovePlayer.playerHealth);
        Assert.DoesNotContain(ship, Engine.scene);
        Assert.DoesNotContain(invader, Engine.scene);
    }

    [Fact]
    public void SaucersAppearAgainAndAgainAndCrossTheTopUntilPastSix()
    {
        MoveShipAside();
        var ufo = Await("ufo", 10 * 60 + 1);
        Assert.Equal(5.5f, Math.Abs(ufo.transform.position.x));
        // Starts the saucer on the left spawn point so that it flies right. Fly places the next
        // saucer on the right one so that it flies left.
        Place(ufo, -5.5f, 4);
        GameObject next = null;
        float Fly(GameObject saucer)
        {
            float x = 0;
            for (int frame = 0; frame < 800 && Engine.scene.Contains(saucer); frame++)
            {
                x = saucer.transform.position.x;
                Run(1);
                // The first other saucer to appear is caught and moved to x = 5.5, so its
                // direction is known before Fly follows it.
                if (next == null && (next = Tagged("ufo").FirstOrDefault(g => g != saucer)) != null) Place(next, 5.5f, 4);
            }
            return x;
        }
        Assert.InRange(Fly(ufo), 6, 6.02f);
        Assert.InRange(Fly(next), -6.02f, -6);
    }

    [Fact]
    public void ShotThatTouchesASaucerScoresAndPlaysItsExplosion()
    {
        MoveShipAside();
        var ufo = Await("ufo", 10 * 60 + 1);
        Run(1, "space");
        // The shot sits 0.4 below the saucer's centre, less than (0.3 + 0.3) / 2 + 0.15 = 0.45, so
        // their boxes overlap at the next touch check.
        Place(Tagged("lazer").Single(), ufo.transform.position.x, 3.6f);
        Run(3);
        Assert.DoesNotContain(ufo, Engine.scene);
        Assert.Equal(100000, ScoreBoard.score);
        Assert.Contains("sound: ufoExplosion", sounds.ToString());
    }

    [Fact]
    public void ScoreBoardShowsTheScoreFromZeroAndALifeIconForEachTenHealth()
    {
        ScoreBoard.score = 10000;
        Run(1);
        Assert.Equal("SCORE:\n10000", GameObject.Find("Score").GetComponent<Text>().text);
        Engine.Load("Level");
        Run(1);
        Assert.Equal("SCORE:\n0", GameObject.Find("Score").GetComponent<Text>().text);
        // Each 10 health should keep one icon: 20 keeps SpaceshipLife1 and 2, 10 keeps 1 and 0
        // keeps none, so the icons go from the highest number down.
        foreach (var (health, lives) in new[] { (20, 2), (10, 1), (0, 0) })
        {
            MovePlayer.playerHealth = health;
            Run(1);
            Assert.Equal(Enumerable.Range(1, lives).Select(life => "SpaceshipLife" + life),
                Engine.scene.Select(g => g.name).Where(name => name.StartsWith("SpaceshipLife")));
        }
    }

    [Fact]
    public void VictoryOrGameOverShowsAndFiveSecondsLaterTheLevelIsBuiltAgain()
    {
        var message = GameObject.Find("Message").GetComponent<Text>();
        MovePlayer.playerHealth = 0;
        Run(1);
        Assert.Equal("GAME OVER!", message.text);
        Engine.Load("Level");
        Run(1);
        var ship = Ship;
        // A score that is not zero, so the reset to 0 after the rebuild can be seen.
        ScoreBoard.score = 10;
        InvaderManager.numberInvaders = 0;
        Run(1);
        Assert.Equal("VICTORY!", GameObject.Find("Message").GetComponent<Text>().text);
        // With the victory frame, 296 frames (about 4.93 s) have passed and the ship is still the
        // old one. The 10 frames after that pass 5 s, so the level should have been rebuilt with a
        // new ship.
        Run(295);
        Assert.Same(ship, Ship);
        Run(10);
        Assert.NotSame(ship, Ship);
        Assert.Equal(0, ScoreBoard.score);
        Assert.Equal(55, InvaderManager.numberInvaders);
        Assert.Equal(55, Tagged("invaders").Length);
    }

    [Fact]
    public void MusicKeepsItsFirstObjectThroughAReload()
    {
        // Single also fails if the reload left a second music object beside the first.
        GameObject Music() => Engine.scene.Single(g => g.GetComponent<PlayIngameMusic>() != null);
        var music = Music();
        // LoadScene takes effect only at the end of a frame, so two frames let the rebuilt level
        // run its Start methods.
        SceneManager.LoadScene("Level");
        Run(2);
        Assert.Same(music, Music());
    }
}
