/*
 * Drives the scenes frame by frame through the static host and checks what the game scripts
 * produce: score streaks, menu and credits navigation, movement limits, spawning, ball flight, and
 * how catches shift the colour chances and switch powers on and off. Each test restarts the host
 * through Load or Play, so no objects, keys or timers carry over. Re-registering the builders in
 * the constructor only overwrites the same entries. The helpers at the end hold keys, click
 * buttons and stage catches by cloning a ball prefab onto the player.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's player loop is one static host, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Scenes.Register();
    }

    [Fact]
    public void ScoreManagerAddsAStreakBonusThatAColourChangeResets()
    {
        // Any scene will do here; the score object is built by hand, and one frame awakens and
        // starts it.
        Host.Start("menu");
        GameObject score = new GameObject("Score");
        GUIText text = score.AddComponent<GUIText>();
        ScoreManager manager = score.AddComponent<ScoreManager>();
        Host.Frame();

        List<string> shown = new List<string>();
        foreach (BallMode mode in new[] { BallMode.Green, BallMode.Green, BallMode.Blue, BallMode.Blue, BallMode.Blue })
        {
            manager.CalculateScore(mode);
            shown.Add(text.text);
        }

        // Each catch adds the length of the current same-colour streak: Green 1, then Green +2 =
        // 3, then Blue restarts at +1 = 4, +2 = 6 and +3 = 9.
        Assert.Equal(new[] { "Score: 1", "Score: 3", "Score: 4", "Score: 6", "Score: 9" }, shown);
    }

    [Fact]
    public void MenuPlacesItsButtonsFromTheScreenSizeAndOpensEachScene()
    {
        Load("menu");
        // x 320 is (800 − 160) / 2, and each y is 600 minus that button's top margin.
        Assert.Equal(new[]
        {
            "button Start Game (x:320, y:300, width:160, height:40)",
            "button How To Play (x:320, y:360, width:160, height:40)",
            "button Credit (x:320, y:420, width:160, height:40)",
            "button Quit Game (x:320, y:480, width:160, height:40)",
        }, Host.Drawn);

        foreach (string[] buttonAndScene in new[] { new[] { "Start Game", "MainLevel" }, new[] { "How To Play", "Tutorial" }, new[] { "Credit", "EndLevel" } })
        {
            // Each click leaves the menu, so the menu is reloaded before every button.
            Load("menu");
            Click(buttonAndScene[0]);
            Assert.Equal(buttonAndScene[1], Host.Scene);
        }

        Load("menu");
        Click("Quit Game");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void HowToPlayShowsTheDescriptionAndGoesBackToTheMenu()
    {
        Load("Tutorial");
        // 700 × 500 is the 800 × 600 screen less a margin of 50 on each side.
        Assert.Contains(Host.Drawn, drawn => drawn.StartsWith("label Move with WASD or the arrow keys; Space hops.") && drawn.EndsWith("(x:50, y:50, width:700, height:500)"));

        Click("Back To main menu");

        Assert.Equal("menu", Host.Scene);
    }

    [Fact]
    public void CreditsShowTheNamesAndGoingBackDropsTheCarriedScoreDisplay()
    {
        Load("EndLevel");
        Assert.Contains("label Sam Ellery", Host.Drawn);
        GameObject display = new GameObject("FinalScoreDisplay");
        display.AddComponent<GUIText>();
        display.AddComponent<CreditsScoreDisplay>();

        Click("Back To main Menu");

        Assert.Equal("menu", Host.Scene);
        Assert.Null(Object.FindObjectOfType<CreditsScoreDisplay>());
    }

    [Fact]
    public void KeysMoveAndRollThePlayerUntilEachBoundaryAndSpaceHops()
    {
        Load("MainLevel");
        foreach (SpawnPoint spawnPoint in Object.FindObjectsOfType<SpawnPoint>())
        {
            Object.Destroy(spawnPoint.gameObject);
        }
        Transform player = Player.transform;

        // 25 frames at 5 per second give x 2.5.
        Hold(KeyCode.D, 0.5f);
        Assert.Equal(2.5f, player.position.x, 3);
        Assert.Equal(5.4f + 135, player.eulerAngles.z, 3);

        // On its own, 2 s more would reach x 12.5; the right box stops the player between 5.5 and
        // 5.61.
        Hold(KeyCode.D, 2);
        Assert.InRange(player.position.x, 5.5f, 5.61f);
        Hold(KeyCode.UpArrow, 2);
        Assert.InRange(player.position.z, 5.5f, 5.61f);
        Hold(KeyCode.A, 3);
        Assert.InRange(player.position.x, -5.61f, -5.5f);
        Hold(KeyCode.DownArrow, 3);
        Assert.InRange(player.position.z, -4.61f, -4.5f);
        Hold(KeyCode.S, 0.2f);
        Assert.InRange(player.position.z, -4.61f, -4.5f);
        // Moving away from the left box works again: 0.2 s at 5 per second adds 1.
        Hold(KeyCode.RightArrow, 0.2f);
        Assert.Equal(-5.6f + 1, player.position.x, 2);

        // 0.02 s is one frame, enough for GetKeyDown to fire once.
        Hold(KeyCode.Space, 0.02f);
        float highest = player.position.y;
        for (int frame = 0; frame < 50; frame++)
        {
            Host.Frame();
            highest = System.Math.Max(highest, player.position.y);
        }
        Assert.InRange(highest, 2.9f, 3.1f);
        Assert.Equal(1f, player.position.y);

        // Steps of 0.6 up and 0.7 down jump past both 0.2 wide windows.
        Player.JumpSpeed = 30;
        Player.FallSpeed = 35;
        Hold(KeyCode.Space, 0.02f);
        Host.Run(1);
        Assert.Equal(1f, player.position.y);
    }

    [Fact]
    public void SpawnPointsSpawnWeightedBallsAroundThemOnTheirTimer()
    {
        // Only Blue can spawn, and the player stands at x 5, clear of the points.
        Play(0, 100, 0);
        SpawnPoint[] spawnPoints = Object.FindObjectsOfType<SpawnPoint>();
        spawnPoints[0].Force = 800;
        spawnPoints[1].ActivateVision();

        HashSet<BallBehaviour> seen = new HashSet<BallBehaviour>();
        HashSet<SpawnPoint> spawned = new HashSet<SpawnPoint>();
        // 105 frames are 2.1 s, so every point's 1 s timer fires at least once.
        for (int frame = 0; frame < 105; frame++)
        {
            Host.Frame();
            foreach (BallBehaviour ball in Object.FindObjectsOfType<BallBehaviour>().Where(seen.Add))
            {
                Vector3 at = ball.transform.position;
                // The points are 3 apart in x and spawn within 1 of themselves, so the nearest
                // point by x is the one that made the ball.
                SpawnPoint spawnPoint = spawnPoints.OrderBy(point => Mathf.Abs(point.transform.position.x - at.x)).First();
                Vector3 offset = at - spawnPoint.transform.position;
                Assert.InRange(offset.x * offset.x + offset.z * offset.z, 0, 1);
                Assert.Equal(0f, offset.y);
                Assert.True(Time.timeSinceLevelLoad >= 1);
                Assert.Equal("Blue(Clone)", ball.gameObject.name);
                Assert.Equal(spawnPoint == spawnPoints[0] ? 750 : 500, ball.ForceAmount);
                Assert.Equal(spawnPoint == spawnPoints[1], ball.VisionMode);
                spawned.Add(spawnPoint);
            }
        }

        Assert.Equal(3, spawned.Count);
    }

    [Fact]
    public void BallIsPushedAtThePlayerFadesAndIsDestroyedAfterTheEnd()
    {
        Play(34, 33, 33);
        GameObject ball = (GameObject)Object.Instantiate(Ball(BallMode.Green), new Vector3(-3, 1, 9), Quaternion.identity);
        ball.GetComponent<BallBehaviour>().ForceAmount = 500;

        Host.Frame();
        Assert.Equal(-10f, ball.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.InRange(ball.GetComponent<Renderer>().material.color.a, 0.41f, 0.99f);

        // Below z 2.75 the ball has passed the redline box, which runs from 2.75 to 3.25.
        while (ball.transform.position.z > 2.75f)
        {
            Host.Frame();
        }
        Assert.Equal(0.4f, ball.GetComponent<Renderer>().material.color.a);

        // The end box starts at z −5 and the ball reaches 0.25 on each side, so they overlap once
        // the ball is below −4.75.
        while (ball.transform.position.z > -4.75f)
        {
            Host.Frame();
        }
        // 2.9 s is 145 frames and 0.2 s is 10 more, so the ball must be destroyed 3 s after it
        // reaches the end box, within that window.
        Host.Run(2.9f);
        Assert.True(ball);
        Host.Run(0.2f);
        Assert.False(ball);
    }

    [Fact]
    public void CatchScoresShiftsTheChancesSpeedsUpSpawnsAndRecolours()
    {
        Play(34, 33, 33);

        Catch(BallMode.Red);
        Catch(BallMode.Red);

        Assert.Empty(Object.FindObjectsOfType<BallBehaviour>());
        Assert.Equal("Score: 3", Object.FindObjectOfType<ScoreManager>().GetComponent<GUIText>().text);
        // Each catch adds 5 to its colour and takes 2.5 from each of the others, so the sum stays
        // 100: Red 33 + 10, Green 34 − 5, Blue 33 − 5.
        Assert.Equal(new[] { 29f, 28f, 43f }, new[] { BallMode.Green, BallMode.Blue, BallMode.Red }.Select(Chance));
        // The spawn force rises by 5 per catch: 500 + 2 × 5.
        Assert.All(Object.FindObjectsOfType<SpawnPoint>(), spawnPoint => Assert.Equal(510f, spawnPoint.Force));
        Assert.Equal("RGBA(0.280, 0.290, 0.430, 1.000)", Object.FindObjectOfType<SetColorBarProperties>().renderer.material.NamedColors["_values"].ToString());
        Host.Run(1);
        Assert.Equal("RGBA(1.000, 0.674, 0.651, 1.000)", Floor.material.color.ToString());
    }

    [Theory]
    [InlineData(BallMode.Red, 8f, 5f)]
    [InlineData(BallMode.Green, true, false)]
    [InlineData(BallMode.Blue, 0.5f, 1f)]
    public void ColourCrossing50TurnsItsStatueAndPowerOnAndBackOff(BallMode mode, object powerOn, object powerOff)
    {
        // The tested colour starts at 48 and the others at 26; one catch lifts it to 53, over 50.
        Play(mode == BallMode.Green ? 48 : 26, mode == BallMode.Blue ? 48 : 26, mode == BallMode.Red ? 48 : 26);
        BallMode other = mode == BallMode.Red ? BallMode.Green : BallMode.Red;
        StatueController[] statues = Object.FindObjectsOfType<StatueController>();
        StatueController statue = statues.Single(controller => controller.mode == mode);

        Catch(mode);
        Host.Run(3);
        Assert.True(statue.enabled);
        Assert.NotEqual(0f, statue.transform.position.y);
        Assert.All(statues, controller => Assert.NotEqual(0f, controller.transform.eulerAngles.y));
        Assert.Equal(powerOn, Power(mode));

        // Each catch of another colour takes 2.5, so two bring the tested colour back to 48, under
        // 50.
        Catch(other);
        Catch(other);
        Host.Run(4);
        Assert.False(statue.enabled);
        Assert.Equal(powerOff, Power(mode));
    }

    [Fact]
    public void BlueTurnedOffHalfwayThroughShrinkingGrowsBackToFullSize()
    {
        Play(26, 48, 26);
        Catch(BallMode.Blue);
        // Blue is on from 53, so after 1 s the player is partway through shrinking.
        Host.Run(1);
        Assert.InRange(Player.transform.localScale.x, 0.6f, 0.9f);

        Catch(BallMode.Red);
        Catch(BallMode.Red);
        // Two Red catches drop Blue to 48, and the scale must come back to exactly 1.
        Host.Run(4);

        Assert.Equal(1f, Player.transform.localScale.x);
    }

    [Fact]
    public void ColourAtZeroOpensTheCreditsHalfASecondLaterWithTheRunsScoreAndTime()
    {
        // Green at 2.5 drops to 0 on a single catch of another colour.
        Play(2.5f, 30, 30);

        Catch(BallMode.Blue);
        // 24 frames after the catch the run is still on; the 25th frame, 0.5 s after the catch,
        // loads EndLevel.
        Host.Run(0.48f);
        Assert.Equal("MainLevel", Host.Scene);
        Host.Run(0.02f);

        Assert.Equal("EndLevel", Host.Scene);
        CreditsScoreDisplay display = Object.FindObjectOfType<CreditsScoreDisplay>();
        // MainLevel ends in its frame 26 (the Play frame, the catch frame, then 24 + 1 more), and
        // 26 × 0.02 s = 0.52.
        Assert.Equal(0.52f, display.playTime, 3);
        Assert.StartsWith("Your final score is 1 but", display.GetComponent<GUIText>().text);
        Assert.Contains("Your life took " + display.playTime + " seconds", display.GetComponent<GUIText>().text);
    }

    [Fact]
    public void ChancesStayWithin0And100AndTheRunEndsOnlyOnce()
    {
        // Red at 98 + 5 caps at 100, and Green and Blue at 1 − 2.5 stop at 0, so two colours reach
        // 0 at once.
        Play(1, 1, 98);

        Catch(BallMode.Red);

        Assert.Equal(new[] { 0f, 0f, 100f }, new[] { BallMode.Green, BallMode.Blue, BallMode.Red }.Select(Chance));
        Host.Run(1);
        // Two colours at 0 must still open the credits with a single display.
        Assert.Single(Object.FindObjectsOfType<CreditsScoreDisplay>());
    }

    private static PlayerMovement Player { get { return Object.FindObjectOfType<PlayerMovement>(); } }
    private static List<ChanceData> Chances { get { return Object.FindObjectOfType<SpawnChanceManager>().Chances; } }
    private static Renderer Floor { get { return Host.Objects.Single(obj => obj.name == "Floor").GetComponent<Renderer>(); } }

    private static float Chance(BallMode mode)
    {
        return Chances.Single(chance => chance.mode == mode).chance;
    }

    private static GameObject Ball(BallMode mode)
    {
        return Chances.Single(chance => chance.mode == mode).ball;
    }

    private static void Load(string scene)
    {
        // Start alone leaves Drawn empty; one frame runs Awake, Start and OnGUI.
        Host.Start(scene);
        Host.Frame();
    }

    private static void Click(string text)
    {
        Host.Click(text);
        // Two frames: the first sees the click, and a scene loaded at its end runs in the second.
        Host.Run(0.04f);
    }

    private static void Hold(KeyCode key, float seconds)
    {
        Host.Held.Add(key);
        Host.Run(seconds);
        Host.Held.Remove(key);
    }

    /// <summary>
    /// MainLevel with these chances and the player out of the spawned balls' way.
    /// </summary>
    private static void Play(float green, float blue, float red)
    {
        Load("MainLevel");
        // x 5 is beyond the spawn points' reach of x −4 to 4. The chances are set after the first
        // frame, so they replace the scene's 34/33/33.
        Player.transform.position = new Vector3(5, 1, 0);
        Chances.ForEach(chance => chance.chance = chance.mode == BallMode.Green ? green : chance.mode == BallMode.Blue ? blue : red);
    }

    /// <summary>
    /// A ball of that colour touches the player.
    /// </summary>
    private static void Catch(BallMode mode)
    {
        // The clone is awakened at once, so one frame starts it and finds its box overlapping the
        // player's, which sends OnTriggerEnter.
        Object.Instantiate(Ball(mode), Player.transform.position, Quaternion.identity);
        Host.Frame();
    }

    /// <summary>
    /// Red: the player's speed; Blue: its scale; Green: whether the balls spawned in the next 2.5 s
    /// are in vision mode.
    /// </summary>
    private static object Power(BallMode mode)
    {
        if (mode == BallMode.Red)
        {
            return Player.MoveSpeed;
        }
        if (mode == BallMode.Blue)
        {
            return Player.transform.localScale.x;
        }
        // Green has no value to read, so this collects the balls spawned over 2.5 s. Single after
        // Distinct needs at least one new ball, and all of them in the same mode.
        List<BallBehaviour> before = Object.FindObjectsOfType<BallBehaviour>().ToList();
        Host.Run(2.5f);
        return Object.FindObjectsOfType<BallBehaviour>().Except(before).Select(ball => ball.VisionMode).Distinct().Single();
    }
}
