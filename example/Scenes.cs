/*
 * Builds each scene in code and registers its builder under the name that Host.Start and
 * Application.LoadLevel use; the host runs a builder after it drops the old scene's objects. Each
 * builder creates live GameObjects, adds components and sets their inspector fields. MainLevel
 * wires them together: the chance manager owns the three ball prefabs and the floor it recolours,
 * and the ability manager gets one statue per chance, in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds in code the four scenes that Unity would load from scene files: only the objects,
/// components and inspector values that the scripts read. A Renderer of a plain colour stands for
/// each model.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.Register("menu", BuildMenu);
        Host.Register("Tutorial", BuildTutorial);
        Host.Register("EndLevel", () => new GameObject("Credits").AddComponent<Credits>());
        Host.Register("MainLevel", BuildMainLevel);
    }

    private static void BuildMenu()
    {
        MenuController menu = new GameObject("Menu").AddComponent<MenuController>();
        // On the 800 × 600 screen the tests find these 160 × 40 buttons at x 320 and at y 300,
        // 360, 420 and 480, so a smaller top margin puts a button lower.
        menu.StartButtonsWidthSize = menu.TutorialButtonsWidthSize = menu.CreditButtonsWidthSize = menu.QuitButtonsWidthSize = 160;
        menu.StartButtonsHeightSize = menu.TutorialButtonsHeightSize = menu.CreditButtonsHeightSize = menu.QuitButtonsHeightSize = 40;
        menu.StartButtonTopMargin = 300;
        menu.TutorialButtonTopMargin = 240;
        menu.CreditButtonTopMargin = 180;
        menu.QuitButtonTopMargin = 120;
    }

    private static void BuildTutorial()
    {
        Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
        // With margins of 50, the tests see the description label at (50, 50), sized 700 × 500.
        tutorial.MarginFromLR = tutorial.MarginFromUD = 50;
        tutorial.BackButtonsWidthSize = 160;
        tutorial.BackButtonsHeightSize = 40;
        tutorial.BackButtonTopMargin = 520;
        // The tests match the opening sentence of this text.
        tutorial.Description = "Move with WASD or the arrow keys; Space hops. Catch the balls that fly at you. "
            + "A catch raises that colour's chance by 5 and lowers the others. A colour at 50 turns on its power "
            + "(Red: faster, Green: balls stay clear longer, Blue: smaller player). A colour at 0 ends the run.";
    }

    private static void BuildMainLevel()
    {
        GameObject player = Body(new GameObject("Player"), new Vector3(0, 1, 0), Color.white);
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<Rigidbody>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        // The tests expect 0.5 s of D to move the player 2.5 along x, and a hop to peak near y 3
        // and land back on 1.
        movement.MoveSpeed = 5;
        movement.JumpSpeed = 8;
        movement.FallSpeed = 8;
        movement.JumpDistance = 3;

        // Each trigger's name is also its tag, and a box reaches size/2 from its centre. So start
        // covers z 6 to 12, where balls spawn; redline covers 2.75 to 3.25; end covers −7 to −5;
        // and left and right begin at x −6 and 6.
        Trigger("start", new Vector3(0, 1, 9), new Vector3(12, 4, 6));
        Trigger("redline", new Vector3(0, 1, 3), new Vector3(12, 4, 0.5f));
        Trigger("end", new Vector3(0, 1, -6), new Vector3(12, 4, 2));
        Trigger("left", new Vector3(-6.5f, 1, 0), new Vector3(1, 4, 30));
        Trigger("right", new Vector3(6.5f, 1, 0), new Vector3(1, 4, 30));

        foreach (float x in new[] { -3f, 0f, 3f })
        {
            SpawnPoint spawnPoint = new GameObject("SpawnPoint").AddComponent<SpawnPoint>();
            spawnPoint.transform.position = new Vector3(x, 1, 9);
            // The points sit 3 apart with radius 1, which lets the spawn test trace each ball back
            // to its point by x.
            spawnPoint.spawnRadius = 1;
            spawnPoint.respawnTime = 1;
            spawnPoint.Force = 500;
        }

        SpawnChanceManager chances = new GameObject("SpawnChanceManager").AddComponent<SpawnChanceManager>();
        chances.Chances = new List<ChanceData> { Chance(BallMode.Green, 34), Chance(BallMode.Blue, 33), Chance(BallMode.Red, 33) };
        GameObject floor = Body(new GameObject("Floor"), new Vector3(0, 0, 3), Color.white);
        floor.transform.localScale = new Vector3(12, 0.1f, 30);
        chances.colorChangers = new[] { floor.GetComponent<Renderer>() };
        // Prefabs are never live, so this display can be found only after it is cloned.
        GameObject finalScoreDisplay = Host.CreatePrefab("FinalScoreDisplay");
        finalScoreDisplay.AddComponent<GUIText>();
        chances.finalScoreDisplayPrefab = finalScoreDisplay.AddComponent<CreditsScoreDisplay>();

        GameObject score = new GameObject("Score");
        score.AddComponent<GUIText>().text = "Score: 0";
        score.AddComponent<ScoreManager>();

        AbilityManager abilities = new GameObject("AbilityManager").AddComponent<AbilityManager>();
        abilities.SpeedMultiplier = 3;
        abilities.ScaleTime = 0.2f;
        // The statues follow the Chances order (Green, Blue, Red) and stand at x −8, 0 and 8.
        abilities.statueControllers = chances.Chances.Select((chance, i) => Statue(chance, i)).ToArray();

        Body(new GameObject("ColorBar"), new Vector3(0, 5, 14), Color.white).AddComponent<SetColorBarProperties>();
    }

    private static GameObject Body(GameObject body, Vector3 position, Color color)
    {
        body.transform.position = position;
        body.AddComponent<Renderer>().material.color = color;
        return body;
    }

    private static void Trigger(string tag, Vector3 position, Vector3 size)
    {
        GameObject trigger = new GameObject(tag);
        trigger.tag = tag;
        trigger.transform.position = position;
        // These boxes have no Rigidbody, so the host never sends trigger messages between two of
        // them.
        trigger.AddComponent<Collider>().size = size;
    }

    private static ChanceData Chance(BallMode mode, float chance)
    {
        ChanceData data = new ChanceData { mode = mode, chance = chance };
        // The prefab is named after its mode, so its clones are named, for example, "Blue(Clone)";
        // Instantiate replaces this position.
        data.ball = Body(Host.CreatePrefab(mode.ToString()), new Vector3(0, 0, 0), data.GetColor());
        data.ball.AddComponent<BallData>().mode = mode;
        data.ball.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        data.ball.AddComponent<Rigidbody>();
        BallBehaviour ball = data.ball.AddComponent<BallBehaviour>();
        // The ball test sees a ball still alive 2.9 s after it enters the end box and gone by 3.1
        // s.
        ball.DestroyDelay = 3;
        ball.ColorCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(1, 1));
        ball.CurveTimeAdjuster = 0.5f;
        return data;
    }

    private static StatueController Statue(ChanceData chance, int index)
    {
        GameObject body = Body(new GameObject("Statue " + chance.mode), new Vector3(index * 8 - 8, 0, 14), chance.GetColor());
        StatueController statue = body.AddComponent<StatueController>();
        statue.mode = chance.mode;
        // A disabled statue gets no Update; the tests see it switched on while its colour's power
        // is on.
        statue.enabled = false;
        statue.Speed = 1;
        statue.Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        statue.Length = 2;
        body.AddComponent<Rotate>().Speed = 0.5f;
        return statue;
    }
}
