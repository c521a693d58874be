// The start: does the host's part for Mission 3. It builds the level as its scene would hold it, from
// the game's classes and the stand-ins, and plays it from the first briefing to level complete.
using System;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Program
{
    static Text briefing;
    static string typed = "";
    static double typedAt;
    static int briefings;

    public static int Main()
    {
        Preferences.Instance.Level = 3;
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        game.levelCompletePanel = Hidden("LevelCompletePanel");
        game.gameOverPanel = Hidden("GameOverPanel");
        LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
        level.missionBriefingPanel = Hidden("MissionBriefingPanel");
        level.typeWriter = new GameObject("TypeWriter").AddComponent<TypeWriter>();
        level.typeWriter.printText = briefing = new GameObject("BriefingText").AddComponent<Text>();

        GameObject player = new GameObject("ConcreteMixer") { tag = "MainPlayer" };
        Collider body = player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>();
        CementMixer mixer = player.AddComponent<CementMixer>();
        mixer.mixer = new GameObject("Drum").transform;
        mixer.mixer.SetParent(player.transform);
        mixer.thrower = Hidden("Thrower");
        mixer.thrower.tag = "Cement";
        Collider thrower = mixer.thrower.AddComponent<CapsuleCollider>();
        thrower.enabled = false;

        MissionAI ai = new GameObject("MissionAI").AddComponent<MissionAI>();
        ai.mission = Mission.Mission3;
        ai.car_cam = new GameObject("CarCamera");
        ai.car_cam.AddComponent<RCC_Camera>();
        ai.free_cam = new GameObject("FreeLookCamera");
        ai.free_cam.AddComponent<FreeLookCam>();
        ai.free_cam.AddComponent<ProtectCameraFromWallClip>();
        ai.rcc_ControlButtons = new GameObject("DrivingButtons");
        ai.percentage = Hidden("Percentage");
        ai.arrowsTillStadium = new GameObject("ArrowsTillStadium");
        ai.arrowsTill2ndFilling = Hidden("ArrowsTill2ndFilling");
        GameObject unloadButton = Hidden("UnloadButton");
        ai.praking1 = Parking("Parking1", unloadButton);
        ai.parking2 = Parking("Parking2", unloadButton);
        ai.parking2.SetActive(false);

        GameObject place = new GameObject("FillingPlace");
        Collider fillingPlace = place.AddComponent<BoxCollider>();
        place.AddComponent<MeshRenderer>();
        FillingCement filling = place.AddComponent<FillingCement>();
        filling.fillingArea = new GameObject("FillingArea").transform;
        GameObject concrete = new GameObject("Concrete");
        concrete.AddComponent<MeshRenderer>().enabled = false;
        concrete.transform.SetParent(filling.fillingArea);

        Play(() => briefings == 1);
        EngineHost.Trigger(body, ai.praking1.GetComponent<Collider>());
        Play(() => briefings == 2);
        Press(KeyCode.U);
        Play(() => mixer.thrower.activeSelf);
        EngineHost.Trigger(thrower, fillingPlace);
        Play(() => briefings == 4 && ai.parking2.activeSelf);
        EngineHost.Trigger(body, ai.parking2.GetComponent<Collider>());
        Play(() => briefings == 5);
        Press(KeyCode.U);
        Play(() => game.levelCompletePanel.activeSelf);
        Console.WriteLine("Level complete");
        return 0;
    }

    static GameObject Hidden(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static GameObject Parking(string name, GameObject unloadButton)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<BoxCollider>();
        g.AddComponent<MixerParking>().mixerUnloadButton = unloadButton;
        return g;
    }

    static void Press(KeyCode key)
    {
        CF2Input.Press(key);
        EngineHost.Step();
        CF2Input.Release(key);
    }

    /// <summary>
    /// Steps the game until done holds, printing each briefing once the TypeWriter has typed it
    /// (its text stands still for half a second). Ends the program after 60 s of game time.
    /// </summary>
    static void Play(Func<bool> done)
    {
        while (!done())
        {
            if (EngineHost.Now > 60)
            {
                Console.WriteLine("The level did not complete within 60 s of game time.");
                Environment.Exit(1);
            }
            EngineHost.Step();
            if (briefing.text != typed)
            {
                typed = briefing.text;
                typedAt = EngineHost.Now;
            }
            else if (typed != "" && typedAt >= 0 && EngineHost.Now - typedAt >= 0.5)
            {
                Console.WriteLine("Briefing: " + typed);
                briefings++;
                typedAt = -1;
            }
        }
    }
}
