/*
 * Drives mission scripts through their steps on a scene built by SceneTest. Each test creates only
 * the MissionAI fields and scene objects its mission touches. It then advances time with Step,
 * fires trigger contacts with Touch and key presses with Hold, and asserts on briefing text, what
 * is shown or hidden, camera targets and the level-complete panel. Waits are split so that two
 * consecutive Step calls bracket a timed event. For example, 7.9 s then 0.2 s places a delayed
 * action between 7.9 and 8.1 s after the last contact.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class MissionTests : SceneTest
{
    [Fact]
    public void Mission2StartsTheTowerCraneAndTypesTheBriefing()
    {
        // Only the tower crane controls are created. The test expects Mission2 to switch them on,
        // hide the car controls that MissionScene left on, and swap to the free camera aimed at
        // the player.
        MissionScene(Mission.Mission2, "towerCraneControls");
        Step(0.02f);
        Assert.True(ai.towerCraneControls.activeSelf);
        Assert.False(ai.rcc_ControlButtons.activeSelf);
        Assert.False(MissionAI.isCarControlsActive);
        Assert.True(ai.free_cam.activeSelf);
        Assert.False(ai.car_cam.activeSelf);
        Assert.Same(player.transform, ai.free_cam.GetComponent<FreeLookCam>().Target);
        // The camera distance and look angle are compared exactly against the values Mission2 is
        // expected to set.
        Assert.Equal(15f, ai.free_cam.GetComponent<ProtectCameraFromWallClip>().closestDistance);
        Assert.Equal(-1.84f, ai.free_cam.GetComponent<FreeLookCam>().m_LookAngle);
        // The briefing is written out over time, so the full first line is only checked three
        // seconds in.
        Step(3f);
        Assert.Equal("Pick Pillars of stadium", briefing.text);
    }

    [Fact]
    public void Mission2StepsThroughItsBriefingsToLevelComplete()
    {
        MissionScene(Mission.Mission2, "towerCraneControls", "pillerPlacing", "wall", "wallPLacing");
        Step(3f);
        // These are the expected briefings after each of the first three MissionDone calls. Each
        // is checked four seconds after its call.
        string[] next = { "place pillars on highlighted area", "pick walls of stadium", "place walls on highlighted area" };
        for (int i = 0; i < 3; i++)
        {
            ai.MissionDone();
            Step(4f);
            Assert.Equal(next[i], briefing.text);
            Assert.False(Completed);
        }
        // After the placing steps the hook flags are expected to be back in the state that allows
        // a new pick: once true, picked false.
        Assert.True(HookPick.once);
        Assert.False(HookPick.picked);
        Assert.True(ai.pillerPlacing.activeSelf && ai.wall.activeSelf && ai.wallPLacing.activeSelf);
        // The fourth call ends the mission at once, with no wait, and hides the crane controls.
        ai.MissionDone();
        Assert.True(Completed);
        Assert.False(ai.towerCraneControls.activeSelf);
    }

    [Theory]
    [InlineData(Mission.Mission1)]
    [InlineData(Mission.Mission10)]
    public void Missions1And10CompleteOnTheSecondCall(Mission mission)
    {
        MissionScene(mission, "percentage");
        Step(0.02f);
        // Both missions need two MissionDone calls, and the first must not open the level-complete
        // panel.
        ai.MissionDone();
        Assert.False(Completed);
        ai.MissionDone();
        Assert.True(Completed);
    }

    [Fact]
    public void TheHookCarriesOnePillarAndMovesTheMissionOn()
    {
        MissionScene(Mission.Mission2, "towerCraneControls", "pillerPlacing");
        BoxCollider hook = Add<BoxCollider>("Hook");
        // The hook only takes objects whose tag is listed in pickableObjects, and both pillars
        // carry that tag.
        With<HookPick>(hook).pickableObjects = new[] { "Pillar" };
        BoxCollider first = Add<BoxCollider>("Pillar");
        BoxCollider second = Add<BoxCollider>("Pillar");
        Rigidbody body = With<Rigidbody>(first);
        With<Rigidbody>(second);
        Step(3f);
        Touch(hook, first);
        // The second pillar touches the hook while the first is held, and the test expects it to
        // stay unparented while the static HookPick.picked flag is set.
        Touch(hook, second);
        // A picked pillar is parented to the hook and made kinematic without gravity, so it moves
        // with the hook instead of falling.
        Assert.Same(hook.transform, first.transform.parent);
        Assert.True(body.isKinematic && !body.useGravity);
        Assert.Null(second.transform.parent);
        Assert.True(HookPick.picked);
        Assert.False(HookPick.once);
        // The pick also advances the mission, so four seconds later the placing briefing shows.
        Step(4f);
        Assert.Equal("place pillars on highlighted area", briefing.text);
    }

    [Fact]
    public void TheMixerUnloadsAtBothParkingsAndCompletesMission3()
    {
        MissionScene(Mission.Mission3, "parking2", "arrowsTill2ndFilling");
        // The player object carries the mixer. Its collider is the one touched against each
        // parking, and its Rigidbody is the one frozen while unloading.
        BoxCollider body = With<BoxCollider>(player.transform);
        Rigidbody rigidbody = With<Rigidbody>(body);
        CementMixer mixer = With<CementMixer>(body);
        mixer.mixer = Obj().transform;
        // The thrower starts inactive. Unloading is expected to activate it and enable its
        // capsule, which is the collider that later touches the filling place and the level
        // marker.
        mixer.thrower = Obj("Cement", false);
        CapsuleCollider thrower = mixer.thrower.AddComponent<CapsuleCollider>();
        GameObject button = Obj("UnloadButton", false);
        BoxCollider parking1 = Add<BoxCollider>();
        With<MixerParking>(parking1).mixerUnloadButton = button;
        // The second parking sits on the hidden parking2 object, which the first unload is
        // expected to reveal.
        BoxCollider parking2 = ai.parking2.AddComponent<BoxCollider>();
        With<MixerParking>(parking2).mixerUnloadButton = button;
        BoxCollider place = Add<BoxCollider>();
        With<MeshRenderer>(place);
        FillingCement filling = With<FillingCement>(place);
        filling.fillingArea = Obj().transform;
        // The concrete under the filling area starts hidden and is expected to appear when the
        // thrower touches the place.
        MeshRenderer concrete = Add<MeshRenderer>(parent: filling.fillingArea);
        concrete.enabled = false;
        BoxCollider marker = Add<BoxCollider>();
        With<LevelComplete>(marker);
        Step(4f);
        Assert.Equal("Drive concrete mixer to stadium.", briefing.text);
        foreach (BoxCollider parking in new[] { parking1, parking2 })
        {
            // Each parking is entered twice in a row, and the state after the wait must match that
            // of a single entry.
            Touch(body, parking);
            Touch(body, parking);
            Step(4f);
            Assert.Equal("Press button to unload concrete", briefing.text);
            Assert.True(button.activeSelf);
            Assert.Equal(RigidbodyConstraints.FreezeAll, rigidbody.constraints);
            Assert.False(ai.rcc_ControlButtons.activeSelf);
            // Holding U for one short step unloads: the button hides and the thrower comes on.
            Hold(KeyCode.U, 0.02f);
            Assert.False(button.activeSelf);
            Assert.True(thrower.enabled && mixer.thrower.activeSelf);
            // Only the first parking has a filling place to pour into. At the second, the test
            // goes straight on to the level marker.
            if (parking == parking1)
            {
                Touch(thrower, place);
                Assert.True(concrete.enabled);
                // Twelve seconds after pouring, driving is expected to resume: controls back,
                // constraints released and parking2 shown.
                Step(12f);
                Assert.Equal("Drive to next filling place", briefing.text);
                Assert.True(ai.parking2.activeSelf && ai.rcc_ControlButtons.activeSelf);
                Assert.Equal(RigidbodyConstraints.None, rigidbody.constraints);
                Step(1f);
                // The filling area's z scale grows over time. At 13 s after pouring it lies
                // between 20 and 30.066, and 3.1 s later it rests at exactly 30.066.
                Assert.InRange(filling.fillingArea.localScale.z, 20f, 30.066f);
                Step(3.1f);
                Assert.Equal(30.066f, filling.fillingArea.localScale.z);
                // At that moment the briefing reads only "D", and 3.5 s later the full line is
                // back.
                Assert.Equal("D", briefing.text);
                Step(3.5f);
                Assert.Equal("Drive to next filling place", briefing.text);
            }
        }
        // Touching the marker with the thrower shows the panel right away. The test then hides the
        // panel to see it shown a second time.
        Touch(thrower, marker);
        Assert.True(Completed);
        game.levelCompletePanel.SetActive(false);
        // The panel must return between 7.9 and 8.1 s after the touch, with the thrower switched
        // off by then.
        Step(7.9f);
        Assert.False(Completed);
        Step(0.2f);
        Assert.True(Completed);
        Assert.False(mixer.thrower.activeSelf);
    }

    [Fact]
    public void TheLoadingPlaceShowsItsButtonAndThrowsMaterial()
    {
        MissionScene(Mission.Mission6);
        BoxCollider place = Add<BoxCollider>();
        Animator animator = With<Animator>(place);
        LoadingPlace loading = With<LoadingPlace>(place);
        loading.throwingParticle = Obj();
        loading.throwingMaterial = Obj();
        loading.loadingBtn = Obj().transform;
        BoxCollider truck = Add<BoxCollider>("loaderTruck");
        Step(3f);
        // Before the truck arrives, the animator is off and the loading button is hidden.
        Assert.False(animator.enabled || loading.loadingBtn.gameObject.activeSelf);
        Touch(truck, place);
        Assert.True(loading.loadingBtn.gameObject.activeSelf);
        // The same trigger, called with true as its third argument, is expected to hide the button
        // again.
        EngineHost.Trigger(truck, place, true);
        Assert.False(loading.loadingBtn.gameObject.activeSelf);
        Step(5f);
        Assert.Equal("Drive loader to the next objective.", briefing.text);
        // Pressing B for one short step starts the animator, and the particle effect is on about
        // two seconds later.
        Hold(KeyCode.B, 0.02f);
        Assert.True(animator.enabled);
        Step(2.02f);
        Assert.True(loading.throwingParticle.activeSelf);
        Step(1.98f);
        // Four seconds after the press the thrown material is at zero scale, and 0.6 s later it
        // has reached (0.4, 0.5, 0.4).
        AssertNear(Vector3.zero, loading.throwingMaterial.transform.localScale);
        Step(0.6f);
        Assert.Equal(new Vector3(0.4f, 0.5f, 0.4f), loading.throwingMaterial.transform.localScale);
    }

    [Fact]
    public void TheRoadQuadShowsOnItsVehicleAndReportsTwoSecondsLater()
    {
        MissionScene(Mission.Mission3);
        // With Level set to 5 before the first Step, after 1.1 s the single quad is expected to
        // use level3 tiled 10 by 10, and the road's own quad is expected to use level4 but stay
        // hidden.
        Preferences.Instance.Level = 5;
        BoxCollider road = Add<BoxCollider>();
        MeshRenderer quad = With<MeshRenderer>(road);
        roadConstruction construction = With<roadConstruction>(road);
        construction.mainSingleQuad = Add<MeshRenderer>();
        construction.level3 = new Material();
        construction.level4 = new Material();
        Step(1.1f);
        Assert.Same(construction.level3, construction.mainSingleQuad.material);
        Assert.Equal(10f, construction.level3.mainTextureScale.x);
        Assert.Equal(10f, construction.level3.mainTextureScale.y);
        Assert.Same(construction.level4, quad.material);
        Assert.False(quad.enabled);
        // A contact with a collider tagged "level4" shows the quad and disables the road's
        // collider, so the road cannot trigger again.
        Touch(road, Add<BoxCollider>("level4"));
        Assert.True(quad.enabled);
        Assert.False(road.enabled);
        // Car controls are checked at 1.9 s and 2.1 s after the contact, so they are expected to
        // go off between those two times.
        Step(1.9f);
        Assert.True(ai.rcc_ControlButtons.activeSelf);
        Step(0.2f);
        Assert.False(ai.rcc_ControlButtons.activeSelf);
    }

    [Fact]
    public void TheWellIsBuiltPieceByPieceFromTheMagicObject()
    {
        MissionScene(Mission.Mission3);
        // The object tagged CamTarget is where the free camera should point while the well is
        // built.
        GameObject target = Obj("CamTarget");
        BoxCollider source = Add<BoxCollider>();
        With<MeshRenderer>(source);
        WellConstruction well = With<WellConstruction>(source);
        well.AnimationFromStart = true;
        well.placingPrefab = Obj();
        well.placingPrefab.AddComponent<MeshRenderer>();
        well.placingPrefab.AddComponent<MeshFilter>();
        BoxCollider magic = Add<BoxCollider>("Magic");
        With<MeshRenderer>(magic);
        // Three pieces sit at x = 0, 3 and 6 with scale 2, and the well is expected to copy them
        // in child order.
        for (int i = 0; i < 3; i++)
        {
            MeshRenderer child = Add<MeshRenderer>(parent: magic.transform);
            child.material = new Material();
            child.transform.position = new Vector3(3 * i, 0, 5);
            child.transform.localScale = new Vector3(2, 2, 2);
            With<MeshFilter>(child).mesh = new Mesh();
        }
        Step(0.02f);
        // The contact turns the free camera off and aims it at CamTarget.
        Touch(magic, source);
        UnityStandardAssets.Cameras.FreeLookCam cam = ai.free_cam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>();
        Assert.False(cam.enabled);
        Assert.Same(target.transform, cam.Target);
        Step(0.4f);
        // By 0.4 s one copy has been appended after the three originals, so it is child 3.
        Assert.Equal(4, magic.transform.childCount);
        Step(0.1f);
        Transform first = magic.transform.GetChild(3);
        // The copy takes the first piece's position and scale and shares the very same mesh and
        // material instances.
        AssertNear(magic.transform.GetChild(0).position, first.position);
        AssertNear(new Vector3(2, 2, 2), first.localScale);
        Assert.Same(magic.transform.GetChild(0).GetComponent<MeshFilter>().mesh, first.GetComponent<MeshFilter>().mesh);
        Assert.Same(magic.transform.GetChild(0).GetComponent<MeshRenderer>().material, first.GetComponent<MeshRenderer>().material);
        Step(1.1f);
        // By 1.6 s after the contact three copies exist, with the last over the third piece. The
        // source has shrunk to zero and the camera is back on.
        Assert.Equal(6, magic.transform.childCount);
        AssertNear(magic.transform.GetChild(2).position, magic.transform.GetChild(5).position);
        Assert.Equal(Vector3.zero, source.transform.localScale);
        Assert.True(cam.enabled);
        // Car controls are expected on 4.4 s after the contact and off 0.2 s later.
        Step(2.8f);
        Assert.True(ai.rcc_ControlButtons.activeSelf);
        Step(0.2f);
        Assert.False(ai.rcc_ControlButtons.activeSelf);
    }

    [Fact]
    public void GrassPatchesTakeTheMaterialAndCompleteMission10()
    {
        MissionScene(Mission.Mission10, "percentage");
        // Five patches are tagged Grass, and the mower's progress is expected to read 20.0% on
        // start.
        MeshRenderer[] patches = new MeshRenderer[5];
        for (int i = 0; i < 5; i++)
        {
            patches[i] = Add<MeshRenderer>("Grass");
            With<BoxCollider>(patches[i]);
        }
        BoxCollider mower = Add<BoxCollider>();
        GrassGrow grass = With<GrassGrow>(mower);
        grass.workPercentValue = Add<Text>();
        grass.workPercentFillImg = Add<Image>();
        grass.grassMat = new Material();
        Step(0.02f);
        Assert.Equal("20.0%", grass.workPercentValue.text);
        // A counted patch is expected to lose its Grass tag, so the repeat touch of patches[0]
        // adds nothing: 20.0% plus two patches gives 60.0%.
        Touch(mower, patches[0]);
        Touch(mower, patches[0]);
        Touch(mower, patches[1]);
        Assert.Equal("60.0%", grass.workPercentValue.text);
        Assert.Same(grass.grassMat, patches[1].material);
        Assert.Equal("Untagged", patches[1].tag);
        Assert.False(Completed);
        // The third distinct patch completes Mission10.
        Touch(mower, patches[2]);
        Assert.True(Completed);
    }
}
