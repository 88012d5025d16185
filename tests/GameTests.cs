/*
 * xUnit tests that play the game through Game.Play and check the text from Game.Screen or the
 * positions of tagged objects. The constructor calls Game.Build, so each test starts from a
 * freshly built scene. The helpers find crates, clouds and tagged objects, place a crate beside
 * the bird, and run the clock out to game over, optionally entering a name. Test parallelization
 * is turned off because the scene, frame counter and held keys live in static engine state that
 * every test shares.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this rebuilds the whole scene before every
    /// one.
    /// </summary>
    public GameTests()
    {
        Game.Build();
    }

    static Vector3 Position(string tag)
    {
        return GameObject.FindWithTag(tag).transform.position;
    }

    /// <summary>
    /// Crates are the children of the object tagged "Crates". A crate the bird is carrying is
    /// expected to drop out of this list, which is why one test expects 149.
    /// </summary>
    static Transform[] Crates()
    {
        return GameObject.FindWithTag("Crates").transform.Cast<Transform>().ToArray();
    }

    static GameObject Cloud()
    {
        return Object.FindObjectsOfType<cloudScript>().First().gameObject;
    }

    /// <summary>
    /// Every crate is moved to (100, 100), far outside the 10-unit screen window. Then the first
    /// crate worth the given points is put at (0, 1), one unit from the bird at the origin.
    /// </summary>
    static void PutNearBird(int points)
    {
        foreach (Transform crate in Crates())
        {
            crate.position = new Vector3(100, 100, -10);
        }
        Crates().First(crate => crate.GetComponent<crateMoving>().points == points).position = new Vector3(0, 1, -10);
    }

    /// <summary>
    /// At the engine's 60 frames per second, 6060 frames is 101 seconds, past the timer that starts
    /// at "timer: 100".
    /// </summary>
    static void GameOver(string name = null)
    {
        Game.Play("6060");
        if (name != null)
        {
            Game.Play("type " + name);
            Game.Play("return");
        }
    }

    [Fact]
    public void FlyMovesTheWorldAgainstTheBird()
    {
        Vector3 cloud = Cloud().transform.position;
        Game.Play("w 30");
        Assert.True(Position("nest").y < 7);
        // The nest started at y 8, so the cloud is expected to have moved by exactly as much as
        // the nest, to three decimal places.
        Assert.Equal(Position("nest").y - 8, Cloud().transform.position.y - cloud.y, 3);
        Game.Play("a 30");
        Game.Play("w 30");
        // Thirty frames of "a" are expected to turn the bird to 90 degrees while it stays at the
        // origin, so that flying afterwards shifts the nest along x.
        Assert.Contains("bird (0.0, 0.0) angle 90", Game.Screen());
        Assert.True(Position("nest").x > 1);
    }

    [Fact]
    public void BoostDoublesSpeedAndSpendsStamina()
    {
        Game.Play("w 60");
        float plain = 8 - Position("nest").y;
        // Rebuilding mid-test resets all positions, so the boosted run starts from the same place
        // as the plain run.
        Game.Build();
        Game.Play("space w 60");
        // Boosting is expected to cover twice the plain distance, within 5 percent either way.
        Assert.InRange(8 - Position("nest").y, 1.9f * plain, 2.1f * plain);
        // Sixty boosted frames are expected to leave 70% stamina, and 60 frames without space to
        // bring it back up to 82%.
        Assert.Contains("stamina: 70%", Game.Screen());
        Game.Play("60");
        Assert.Contains("stamina: 82%", Game.Screen());
    }

    [Fact]
    public void CratesAreSpreadAndSomeAreGolden()
    {
        Transform[] crates = Crates();
        Assert.Equal(150, crates.Length);
        Assert.All(crates, crate => Assert.InRange(crate.position.x, -50, 49));
        Assert.All(crates, crate => Assert.InRange(crate.position.y, -50, 49));
        Assert.InRange(crates.Count(crate => crate.GetComponent<crateMoving>().points == 3), 5, 40);
    }

    [Fact]
    public void ECarriesTheNearCrate()
    {
        PutNearBird(1);
        // One frame is needed for the pick-up prompt to show once the crate is beside the bird.
        Game.Play("1");
        Assert.Contains("e text:", Game.Screen());
        Game.Play("e");
        Assert.DoesNotContain("e text:", Game.Screen());
        Assert.Contains("crate (0.0, 0.0)", Game.Screen());
        Assert.Equal(149, Crates().Length);
        Game.Play("w 30");
        Assert.Contains("crate (0.0, 0.0)", Game.Screen());
    }

    [Fact]
    public void DeliveringACrateScoresAndSpawnsANewOne()
    {
        PutNearBird(1);
        Game.Play("e");
        // One hundred twenty frames of "w" are expected to carry the crate up to the nest at y 8
        // and score.
        Game.Play("w 120");
        Assert.Contains("points: 1", Game.Screen());
        Assert.Contains("+1 (", Game.Screen());
        Assert.DoesNotContain("crate (0.0, 0.0)", Game.Screen());
        Assert.Equal(150, Crates().Length);
    }

    [Fact]
    public void CloudsDriftAndWrap()
    {
        // The cloud is placed just inside the 20-unit bound. Turning and then flying are expected
        // to push it past that bound so it reappears on the opposite side.
        Cloud().transform.position = new Vector3(19.9f, 0, 0);
        Game.Play("a 30");
        Game.Play("w 10");
        Assert.InRange(Cloud().transform.position.x, -20, -19);
        Cloud().transform.position = new Vector3(0, -19.9f, 0);
        Game.Play("d 30");
        Game.Play("w 10");
        Assert.InRange(Cloud().transform.position.y, 19.5f, 20);
    }

    [Fact]
    public void TimerEndsTheGame()
    {
        Game.Play("60");
        Assert.Contains("timer: 99", Game.Screen());
        GameOver();
        string screen = Game.Screen();
        Assert.Contains("timer: 0", screen);
        Assert.Contains("game over points: You got 0 points!", screen);
        Assert.Contains("name prompt:", screen);
        Assert.Contains("0: ---", screen);
        Assert.DoesNotContain("(click)", screen);
        // Once the game is over, flying is expected to leave the nest where it started.
        Game.Play("w 30");
        Assert.Equal(8, Position("nest").y);
    }

    [Fact]
    public void NameAndEnterPutTheScoreOnTheBoard()
    {
        GameOver("ann");
        string screen = Game.Screen();
        Assert.Contains("0: ann - 0", screen);
        Assert.Contains("1: ---", screen);
        Assert.DoesNotContain("name prompt:", screen);
        Assert.Contains("[Restart] (click)", screen);
    }

    [Fact]
    public void RestartBeginsANewGame()
    {
        Game.Play("a 20");
        Game.Play("w 60");
        // The cloud is moved away so the test can check that the restart puts it back at its built
        // position of (-12, 6).
        Cloud().transform.position = new Vector3(15, 15, -10);
        GameOver("bo");
        Game.Play("click");
        string screen = Game.Screen();
        Assert.Contains("timer: 100", screen);
        Assert.Contains("points: 0", screen);
        Assert.DoesNotContain("GAME OVER", screen);
        Assert.DoesNotContain("0: bo - 0", screen);
        Assert.Equal(0, Position("nest").x, 3);
        Assert.Equal(8, Position("nest").y, 3);
        Assert.Equal(150, Crates().Length);
        Game.Play("10");
        Assert.Equal(-12, Cloud().transform.position.x, 3);
        Assert.Equal(6, Cloud().transform.position.y, 3);
        PutNearBird(1);
        Game.Play("e");
        Game.Play("d 20");
        Game.Play("w 120");
        Assert.Contains("points: 1", Game.Screen());
        Assert.Equal(150, Crates().Length);
    }

    [Fact]
    public void ENearNoCrateTakesNothing()
    {
        PutNearBird(1);
        // This moves the placed crate to (4, 2), too far from the bird for E to pick it up.
        Crates().First(crate => crate.position.y == 1).position = new Vector3(4, 2, -10);
        Game.Play("e");
        Assert.Equal(150, Crates().Length);
        Assert.DoesNotContain("e text:", Game.Screen());
    }

    [Fact]
    public void GoldenCrateGivesThree()
    {
        PutNearBird(3);
        Game.Play("e");
        Game.Play("w 120");
        Assert.Contains("points: 3", Game.Screen());
        Assert.Contains("+3 (", Game.Screen());
    }

    [Fact]
    public void StaminaRunsOutAndSpeedFallsBack()
    {
        // Two hundred frames of space are expected to drain stamina to zero. After that, boosting
        // should leave speed at Build's 0.5.
        Game.Play("space 200");
        Assert.Contains("stamina: 0%", Game.Screen());
        Game.Play("space w 60");
        Assert.Equal(0.5f, GameObject.FindWithTag("bird").GetComponent<birdScript>().speed);
        Assert.Contains("stamina: 0%", Game.Screen());
    }

    [Fact]
    public void BoardKeepsTheTenBestAndTakesNoEmptyName()
    {
        LeaderboardManager board = GameObject.FindWithTag("lb").GetComponent<LeaderboardManager>();
        // A score followed by Enter with an empty field is expected to add no entry. The loop then
        // submits scores 1 to 10, plus a 0 under the name p11, which should not make the ten-row
        // board; a later 20 should push p1 off the bottom.
        board.SubmitScore(5);
        Game.Play("enter");
        Assert.Contains("name prompt:", Game.Screen());
        Assert.Contains("0: ---", Game.Screen());
        for (int score = 1; score <= 11; score++)
        {
            board.SubmitScore(score == 11 ? 0 : score);
            Game.Play("type p" + score);
            Game.Play("enter");
        }
        Assert.Contains("9: p1 - 1", Game.Screen());
        Assert.DoesNotContain("p11", Game.Screen());
        board.SubmitScore(20);
        Game.Play("type top");
        Game.Play("enter");
        string screen = Game.Screen();
        Assert.Contains("0: top - 20", screen);
        Assert.Contains("1: p10 - 10", screen);
        Assert.Contains("9: p2 - 2", screen);
        Assert.DoesNotContain("p1 - 1", screen);
    }

    [Fact]
    public void RestartDropsACarriedCrateAndTimesAgain()
    {
        // The crate picked up before game over is expected to be gone after the restart, and the
        // timer to count down again.
        PutNearBird(1);
        Game.Play("e");
        GameOver("cy");
        Assert.Contains("crate (0.0, 0.0)", Game.Screen());
        Game.Play("click");
        Assert.DoesNotContain("crate (0.0, 0.0)", Game.Screen());
        Assert.Contains("timer: 100", Game.Screen());
        Game.Play("60");
        Assert.Contains("timer: 99", Game.Screen());
        Assert.Equal(150, Crates().Length);
    }
}
