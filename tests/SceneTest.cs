/*
 * Builds each test's scene. The constructor clears the engine and resets the shared level
 * preference. GameScene adds the game manager with hidden result panels, and MissionScene adds a
 * level manager, a player and a MissionAI on top of that. The helpers create tagged objects, add
 * components, advance time, fire trigger contacts and hold keys, so each test reads as steps and
 * asserts.
 */
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

// The stand-in scene is static: tests run one at a time, each on a cleared scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    /// <summary>
    /// game is filled by GameScene, while briefing, ai and player are filled only by MissionScene.
    /// Tests that call GameScene alone must not use those three.
    /// </summary>
    protected GameManager game;
    protected Text briefing;
    protected MissionAI ai;
    protected GameObject player;

    protected SceneTest()
    {
        EngineHost.Clear();
        // Preferences.Instance is shared, so a Level set by one test would otherwise carry into
        // the next.
        Preferences.Instance.Level = 0;
    }

    protected static GameObject Obj(string tag = "Untagged", bool active = true, Transform parent = null)
    {
        // The name and tag are the same string, and the active state is set before parenting.
        GameObject g = new GameObject(tag) { tag = tag };
        g.SetActive(active);
        g.transform.SetParent(parent);
        return g;
    }

    protected static T Add<T>(string tag = "Untagged", Transform parent = null) where T : Component, new()
    {
        return Obj(tag, true, parent).AddComponent<T>();
    }

    protected static void Step(float seconds) => EngineHost.Step(seconds);

    protected static T With<T>(Component c) where T : Component, new() => c.gameObject.AddComponent<T>();

    /// <summary>
    /// Each side must carry a Collider, since GetComponent returns null otherwise.
    /// </summary>
    protected static void Touch(Component a, Component b) => EngineHost.Trigger(a.GetComponent<Collider>(), b.GetComponent<Collider>());

    protected static void Hold(KeyCode key, float seconds)
    {
        // The key is down for exactly one Step of the given length, then released.
        CF2Input.Press(key);
        Step(seconds);
        CF2Input.Release(key);
    }

    /// <summary>
    /// The check passes when actual lies within the tolerance on either side, inclusive. With
    /// 0.001, 0.9995 matches 1.
    /// </summary>
    protected static void AssertNear(float expected, float actual, float within = 0.001f) => Assert.InRange(actual, expected - within, expected + within);

    /// <summary>
    /// Each axis gets its own 0.001 tolerance.
    /// </summary>
    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        AssertNear(expected.x, actual.x);
        AssertNear(expected.y, actual.y);
        AssertNear(expected.z, actual.z);
    }

    /// <summary>
    /// This reads the panel's own active flag, so a panel that a test has hidden counts as not
    /// completed.
    /// </summary>
    protected bool Completed => game.levelCompletePanel.activeSelf;

    protected bool Over => game.gameOverPanel.activeSelf;

    /// <summary>
    /// A level scene: the game and level managers, the player and MissionAI with its two cameras,
    /// plus the named MissionAI fields as hidden objects.
    /// </summary>
    protected void GameScene()
    {
        game = Add<GameManager>();
        game.levelCompletePanel = Obj("LevelComplete", false);
        game.gameOverPanel = Obj("GameOver", false);
    }

    protected void MissionScene(Mission mission, params string[] fields)
    {
        GameScene();
        LevelManager level = Add<LevelManager>();
        level.missionBriefingPanel = Obj("Briefing", false);
        level.typeWriter = Add<TypeWriter>();
        // briefing is the Text the typewriter prints into, so tests read the typed briefings from
        // it.
        level.typeWriter.printText = briefing = Add<Text>();
        player = Obj("MainPlayer");
        ai = Add<MissionAI>();
        ai.mission = mission;
        ai.car_cam = Add<RCC_Camera>().gameObject;
        ai.free_cam = Add<FreeLookCam>().gameObject;
        ai.free_cam.AddComponent<ProtectCameraFromWallClip>();
        // Every mission scene also gets rcc_ControlButtons, whether asked for or not. It is
        // switched on below so the car controls start visible.
        foreach (string field in fields.Append("rcc_ControlButtons"))
        {
            // Each name must be a public field of MissionAI, otherwise GetField returns null and
            // SetValue throws. The object is named and tagged after the field and starts hidden.
            typeof(MissionAI).GetField(field).SetValue(ai, Obj(field, false));
        }
        ai.rcc_ControlButtons.SetActive(true);
    }
}
