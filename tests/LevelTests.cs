/*
 * Exercises the level scripts through SceneTest. A test builds colliders and placeholder objects
 * with Add, Obj and With, and wires them into the script under test. It then advances fixed 0.02 s
 * steps with Step or Hold and fires trigger contacts with Touch. Assertions read the objects the
 * script switches, moves or spawns, and the Completed and Over flags. Tests that read those flags
 * call GameScene first, directly or through Trolley. Most timed outcomes are checked on both sides
 * of their threshold: one assertion just before it and one just after.
 */
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void OnlyACarInTheSeaEndsTheGame()
    {
        GameScene();
        BoxCollider sea = Add<BoxCollider>();
        With<GameOverInSea>(sea);
        // Both contacts go to the same sea collider, so only the tag of the entering object
        // differs between the two cases.
        Touch(Add<BoxCollider>("Boat"), sea);
        Assert.False(Over);
        Touch(Add<BoxCollider>("Car"), sea);
        Assert.True(Over);
    }

    [Fact]
    public void TheBulldozerClearsTreesAndCompletesAtTheFifth()
    {
        GameScene();
        // Ten trees are made but only the first five are touched, so completion comes with five of
        // the ten cleared.
        BoxCollider[] trees = Enumerable.Range(0, 10).Select(i => Add<BoxCollider>("Tree")).ToArray();
        Level1AI level = Add<Level1AI>();
        level.workPercentValue = Add<Text>();
        level.workPercentFillImg = Add<Image>();
        BoxCollider dozer = Add<BoxCollider>();
        CleanerBulldozer cleaner = With<CleanerBulldozer>(dozer);
        cleaner.levelAI = level;
        cleaner.particleOfPile = Obj("Pile");
        Step(0.02f);
        for (int i = 0; i < 5; i++)
        {
            Assert.False(Completed);
            // Each tree is touched twice. The pile count below is 6: the Pile template plus one
            // copy per tree. So the second touch of an already cleared tree spawns nothing more.
            Touch(dozer, trees[i]);
            Touch(dozer, trees[i]);
            if (i == 0)
            {
                Assert.Equal("27.0%", level.workPercentValue.text);
            }
        }
        Assert.True(Completed);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Pile").Length);
        // 1.1 s later the spawned piles are gone and only the template tagged Pile is left.
        Step(1.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Pile"));
        // A cleared tree is untagged, has its collider disabled and has its x scale set to zero,
        // which matches the second touch adding no pile.
        Assert.All(trees.Take(5), t => Assert.True(t.tag == "Untagged" && !t.enabled && t.transform.localScale.x == 0));
    }

    [Fact]
    public void TheConcreteMixerTakesTwoLooseLoadsAndThePileSpreads()
    {
        GameScene();
        BoxCollider truck = Add<BoxCollider>();
        ConcreteMixer mixer = With<ConcreteMixer>(truck);
        mixer.throwingPipe = Obj(active: false);
        Hold(KeyCode.B, 0.02f);
        Assert.True(mixer.throwingPipe.activeSelf);
        // This load has a parent, so it is not one of the two loose loads. Completion waits for
        // the third touch, which is the second unparented load.
        Touch(truck, Add<BoxCollider>("roadMat", Obj().transform));
        Touch(truck, Add<BoxCollider>("roadMat"));
        Assert.False(Completed);
        Touch(truck, Add<BoxCollider>("roadMat"));
        Assert.True(Completed);
        Step(0.02f);
        Assert.Single(GameObject.FindGameObjectsWithTag("roadMat"));
        CapsuleCollider pile = Add<CapsuleCollider>("Concrete");
        spreadConcrete spread = With<spreadConcrete>(pile);
        spread.p1 = Obj(active: false);
        spread.p2 = Obj(active: false);
        // Touching a level4 collider starts the spread: both particle objects come on and the
        // pile's own collider goes off.
        Touch(pile, Add<BoxCollider>("level4"));
        Assert.True(spread.p1.activeSelf && spread.p2.activeSelf && !pile.enabled);
        // Within 1.5 s the pile has shrunk to zero scale, its particles are off again and no
        // object is found under the Concrete name.
        Step(1.5f);
        Assert.Equal(Vector3.zero, pile.transform.localScale);
        Assert.False(spread.p1.activeSelf || spread.p2.activeSelf);
        Assert.Null(GameObject.Find("Concrete"));
    }

    /// <summary>
    /// Builds a LoaderTroley in a game scene with empty placeholders for the trailer, gate,
    /// particles and road material, plus a Rigidbody vehicle whose drag and constraints the tests
    /// read.
    /// </summary>
    LoaderTroley Trolley()
    {
        GameScene();
        LoaderTroley trolley = With<LoaderTroley>(Add<BoxCollider>());
        trolley.troley = Obj();
        trolley.troleyGate = Obj();
        trolley.roadParticles = Obj();
        trolley.roadMaterial = Obj();
        trolley.vehicle = Add<Rigidbody>().gameObject;
        return trolley;
    }

    [Fact]
    public void TheTrolleyDumpsItsLoadAndTheParticlesWidenTheRoad()
    {
        LoaderTroley trolley = Trolley();
        Rigidbody vehicle = trolley.vehicle.GetComponent<Rigidbody>();
        // The trailer tips on the vehicle, which is turned away from the default heading.
        trolley.troley.transform.SetParent(vehicle.transform);
        vehicle.transform.localEulerAngles = new Vector3(0, 90, 0);
        // A particle hit from a MainPlayer object is what widens the road: 2.02 s later the road
        // material's x scale reads 8.5.
        With<ParticleCollision>(trolley).gameObject.SendMessage("OnParticleCollision", Obj("MainPlayer"));
        Step(2.02f);
        Assert.Equal(8.5f, trolley.roadMaterial.transform.localScale.x);
        BoxCollider unload = Add<BoxCollider>("unLoad");
        GameObject pile = Obj(parent: unload.transform);
        // Unloading pins the vehicle with drag 100 and all constraints frozen, and it disables the
        // unLoad collider.
        Touch(trolley, unload);
        Assert.Equal(100f, vehicle.drag);
        Assert.Equal(RigidbodyConstraints.FreezeAll, vehicle.constraints);
        Assert.False(unload.enabled);
        Step(5.02f);
        // 330 on z is a tilt of -30 degrees, read back in the 0 to 360 range of eulerAngles. The y
        // value keeps the vehicle's 90 degree heading.
        AssertNear(new Vector3(0, 90, 330), trolley.troley.transform.localEulerAngles);
        Assert.True(trolley.roadParticles.activeSelf);
        // Counting from the unload: at 5.02 + 2.9 = 7.92 s the level is still open, and at 8.12 s
        // it is complete. By then the pile child is grown to (0.4, 0.8, 0.4) and the vehicle is
        // released with drag 0.15 and no constraints.
        Step(2.9f);
        Assert.False(Completed);
        Step(0.2f);
        Assert.Equal(new Vector3(0.4f, 0.8f, 0.4f), pile.transform.localScale);
        Assert.Equal(0.15f, vehicle.drag);
        Assert.Equal(RigidbodyConstraints.None, vehicle.constraints);
        Assert.True(Completed);
    }

    [Fact]
    public void LaterDropOffsCompleteOnlyAtTheThirdStageAfterTheGateCloses()
    {
        LoaderTroley trolley = Trolley();
        Step(0.02f);
        for (int stage = 1; stage <= 3; stage++)
        {
            // The completion panel is cleared at the start of every stage, so Completed reflects
            // only what happened since.
            game.levelCompletePanel.SetActive(false);
            BoxCollider unload = Add<BoxCollider>("unLoad");
            Obj(parent: unload.transform);
            Touch(trolley, unload);
            Step(8.1f);
            // Per stage, stage 1 completes by 8.1 s, stage 2 never does, and stage 3 only between
            // 8.1 s and 13.1 s.
            Assert.Equal(stage == 1, Completed);
            Step(5f);
            // No particle hit comes in this test, and the road material's x scale reads 0 at the
            // end of every stage.
            Assert.Equal(0f, trolley.roadMaterial.transform.localScale.x);
            Assert.Equal(stage != 2, Completed);
        }
    }

    [Fact]
    public void WallsGrowRowByRowAndColumnByColumn()
    {
        GameScene();
        MakingWalls walls = Add<MakingWalls>();
        walls.wallPrefab = Obj();
        walls.wallArrows = Obj();
        Transform[] panels = Enumerable.Range(0, 4).Select(i => Obj(parent: walls.transform).transform).ToArray();
        foreach (Transform panel in panels)
        {
            Obj(parent: panel);
        }
        Step(0.02f);
        Assert.False(walls.wallArrows.activeSelf);
        // After one step, panel 0 holds 3 children: its own brick plus two new ones.
        Assert.Equal(3, panels[0].childCount);
        Step(0.5f);
        // By 0.52 s the first new brick sits one column to the left (x -1) and the second one row
        // up (y 1). By 0.82 s the panel holds 6 children.
        AssertNear(new Vector3(-1, 0, 0), panels[0].GetChild(1).localPosition);
        AssertNear(new Vector3(0, 1, 0), panels[0].GetChild(2).localPosition);
        Step(0.3f);
        Assert.Equal(6, panels[0].childCount);
        // Counting from the start, completion comes between 17.92 s and 18.02 s.
        Step(17.1f);
        Assert.False(Completed);
        Step(0.1f);
        Assert.True(Completed);
        // Panels alternate 84 and 112 bricks. 112 fits 16 columns (x 0 down to -15) times 7 rows
        // (y 0 up to 6), which the min and max checks below confirm for panel 1.
        Assert.Equal(new[] { 84, 112, 84, 112 }, panels.Select(p => p.childCount));
        Transform[] bricks = Enumerable.Range(0, 112).Select(i => panels[1].GetChild(i)).ToArray();
        AssertNear(-15f, bricks.Min(b => b.localPosition.x));
        AssertNear(6f, bricks.Max(b => b.localPosition.y));
    }

    [Fact]
    public void TheBombBlastsTheHouseAndAHitBombEndsTheGame()
    {
        GameScene();
        FreeLookCam cam = Add<FreeLookCam>();
        GameObject target = Obj("lv_cam_tg");
        BoxCollider house = Add<BoxCollider>();
        MeshRenderer renderer = With<MeshRenderer>(house);
        BlastingHouse blasting = With<BlastingHouse>(house);
        blasting.blastParticle = Obj("Blast");
        blasting.bombInsideHouse = Obj();
        blasting.indicatorPlace = Obj();
        blasting.bombBtn = Obj().transform;
        Step(0.02f);
        // B does nothing before a bomb is inside.
        Hold(KeyCode.B, 0.02f);
        Assert.True(renderer.enabled);
        Assert.False(blasting.bombInsideHouse.activeSelf || blasting.bombBtn.gameObject.activeSelf);
        // Touching a Bomb-tagged object shows both the bomb inside the house and the bomb button.
        Touch(Add<BoxCollider>("Bomb"), house);
        Assert.True(blasting.bombInsideHouse.activeSelf && blasting.bombBtn.gameObject.activeSelf);
        // B now blasts. Besides hiding the house renderer and both controls, it points the
        // FreeLookCam at the object named lv_cam_tg.
        Hold(KeyCode.B, 0.02f);
        Assert.Null(GameObject.Find("Bomb"));
        Assert.False(renderer.enabled || blasting.bombBtn.gameObject.activeSelf || blasting.bombInsideHouse.activeSelf);
        Assert.Same(target.transform, cam.Target);
        // Holding B on blasts no more.
        Hold(KeyCode.B, 0.04f);
        // There are two Blast objects, the template and a single spawned copy, even though B
        // stayed held for two more steps.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Blast").Length);
        // Counting from the blasting step, completion lands between 4.94 s and 5.14 s.
        Step(4.9f);
        Assert.False(Completed);
        Step(0.2f);
        Assert.True(Completed);
        BoxCollider bomb = Add<BoxCollider>();
        BombBlast blast = With<BombBlast>(bomb);
        blast.bombParticle = Obj(active: false);
        // BombBlast is driven through EngineHost.Collide with a vehicleBody object. The bomb
        // particle comes on at once, and Over follows between 1.4 s and 1.6 s after the hit.
        EngineHost.Collide(Add<BoxCollider>("vehicleBody"), bomb);
        Assert.True(blast.bombParticle.activeSelf);
        Step(1.4f);
        Assert.False(Over);
        Step(0.2f);
        Assert.True(Over);
    }

    [Fact]
    public void IslandHousesAppearSwapAndAreShipped()
    {
        Preferences.Instance.Level = 4;
        AutoHousing[] houses = new AutoHousing[2];
        for (int i = 0; i < 2; i++)
        {
            houses[i] = With<AutoHousing>(Add<BoxCollider>());
            houses[i].particle = Obj();
            houses[i].paintParticle = Obj();
            Add<MeshRenderer>(parent: houses[i].transform);
            Add<MeshRenderer>(parent: houses[i].transform);
        }
        // Each house's first child is the bare structure and the second is the finished house.
        GameObject structure = houses[0].transform.GetChild(0).gameObject, complete = houses[0].transform.GetChild(1).gameObject;
        Step(0.02f);
        // A Rope contact shows only the structure; a Paint contact then shows the finished house.
        Touch(houses[0], Add<BoxCollider>("Rope"));
        Assert.True(structure.activeSelf && !complete.activeSelf);
        Touch(houses[0], Add<BoxCollider>("Paint"));
        Assert.True(complete.activeSelf);
        // The second house's structure appears between 1.9 s and 2.0 s after the paint.
        Step(1.9f);
        Assert.False(houses[1].transform.GetChild(0).gameObject.activeSelf);
        Step(0.1f);
        Assert.True(houses[1].transform.GetChild(0).gameObject.activeSelf);

        BoxCollider rope = Add<BoxCollider>();
        AutoRope auto = With<AutoRope>(rope);
        auto.ropeHouse = Obj();
        auto.shipAutoHouse = Obj(active: false);
        // An IslandAutoHouse contact shows both the ship house and the rope house. About 1 s later
        // the rope house hides, and a ShipAutoHouse contact swaps the two back.
        Touch(rope, Add<BoxCollider>("IslandAutoHouse"));
        Assert.True(auto.shipAutoHouse.activeSelf && auto.ropeHouse.activeSelf);
        Step(1f);
        Assert.False(auto.ropeHouse.activeSelf);
        Touch(rope, Add<BoxCollider>("ShipAutoHouse"));
        Assert.True(auto.ropeHouse.activeSelf && !auto.shipAutoHouse.activeSelf);

        HouseMakingShip ship = Add<HouseMakingShip>();
        ship.rccCam = Obj();
        ship.myCam = Obj(active: false);
        Transform arm = Obj(parent: ship.transform).transform;
        GameObject label = Obj(parent: Obj("HousePlacerBtn").transform);
        // Placer switches from rccCam to the ship's own camera and hides the child under
        // HousePlacerBtn. The cameras switch back at 3.0 s but not at 2.98 s, with the ship turned
        // to y 218.
        ship.Placer();
        Assert.True(ship.myCam.activeSelf && !ship.rccCam.activeSelf && !label.activeSelf);
        Step(2.98f);
        Assert.True(ship.myCam.activeSelf);
        Step(0.02f);
        Assert.Equal(218f, ship.transform.localEulerAngles.y);
        Assert.True(!ship.myCam.activeSelf && ship.rccCam.activeSelf);
        // Five seconds on, the arm child has reached y 25, the ship's scale is 1 and its heading
        // is 270.
        Step(5f);
        Assert.Equal(25f, arm.localPosition.y);
        Assert.Equal(1f, ship.transform.localScale.x);
        Assert.Equal(270f, ship.transform.localEulerAngles.y);
    }

    [Fact]
    public void TheFinalViewShowsAt30SecondsAndCompletesAbout8Later()
    {
        GameScene();
        Preferences.Instance.Level = 2;
        GameObject carControl = Obj("CarControl");
        AutoCompleteView view = Add<AutoCompleteView>();
        view.myWork = Obj();
        view.friendsWork = Obj(active: false);
        view.finalViewWork = Obj(active: false);
        view.cam = Obj(active: false);
        view.blackScreen = Add<Image>().transform;
        // The first step hides CarControl and the player's work, and it shows the friends' work
        // through the view camera.
        Step(0.02f);
        Assert.False(carControl.activeSelf || view.myWork.activeSelf);
        Assert.True(view.cam.activeSelf && view.friendsWork.activeSelf);
        // Counting from the start, the final view is off at 29.92 s and on at 30.02 s. The black
        // screen is gone with alpha 0 by 33.12 s. Completion falls between 37.82 s and 38.22 s,
        // about 8 s after the final view.
        Step(29.9f);
        Assert.False(view.finalViewWork.activeSelf);
        Step(0.1f);
        Assert.True(view.finalViewWork.activeSelf && view.blackScreen.gameObject.activeSelf && !view.friendsWork.activeSelf);
        Step(3.1f);
        Assert.False(view.blackScreen.gameObject.activeSelf);
        Assert.Equal(0f, view.blackScreen.GetComponent<Image>().color.a);
        Step(4.7f);
        Assert.False(Completed);
        Step(0.4f);
        Assert.True(Completed);
    }

    [Fact]
    public void TheWateringButtonTurnsTheWaterOnAndReturns()
    {
        watering water = Add<watering>();
        water.waterParticles = Obj();
        water.pivot = Add<BoxCollider>().gameObject;
        // The first step turns the water particles and the pivot collider off, and WateringP then
        // turns both on.
        Step(0.02f);
        Assert.False(water.waterParticles.activeSelf || water.pivot.GetComponent<BoxCollider>().enabled);
        water.WateringP();
        Assert.True(water.waterParticles.activeSelf && water.pivot.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void SceneHelpersHideLightSlideAndFollow()
    {
        BoxCollider cube = Add<BoxCollider>();
        With<HideCubeAnim>(cube).cubeAnimation = Obj();
        // A Hook contact hides the cube's animation object.
        Touch(cube, Add<BoxCollider>("Hook"));
        Assert.False(cube.GetComponent<HideCubeAnim>().cubeAnimation.activeSelf);

        BoxCollider lamp = Add<BoxCollider>();
        With<LampOnCrane>(lamp);
        GameObject[] lights = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Each crane's second child is its light. Only the first crane's light comes on, the
            // lamp object deactivates, and the second crane's light stays off.
            BoxCollider crane = Add<BoxCollider>("Crane");
            Obj(parent: crane.transform);
            lights[i] = Obj(active: false, parent: crane.transform);
            Touch(lamp, crane);
        }
        Assert.True(lights[0].activeSelf && !lights[1].activeSelf && !lamp.gameObject.activeSelf);

        helpingFriendsPanel panel = Add<helpingFriendsPanel>();
        panel.transform.position = new Vector3(10, 20, 0);
        CamControll cam = Add<CamControll>();
        cam.player = Obj().transform;
        // CamControll takes only the player's z: from (1, 2, 3), with the player at (7, 8, 9), it
        // ends at (1, 2, 9).
        cam.transform.position = new Vector3(1, 2, 3);
        cam.player.position = new Vector3(7, 8, 9);
        // The helping-friends panel sits at the origin by 5.02 s and is back at (10, 20, 0) by
        // 11.02 s.
        Step(5.02f);
        Assert.Equal(Vector3.zero, panel.transform.position);
        Assert.Equal(new Vector3(1, 2, 9), cam.transform.position);
        Step(6f);
        Assert.Equal(new Vector3(10, 20, 0), panel.transform.position);
    }
}
