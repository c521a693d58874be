/*
 * Drives the machine control scripts through SceneTest. Keys are held for a span with Hold, and
 * analog inputs are set by name with CF2Input.SetAxis. Fixed 0.02 s steps then run, and the test
 * reads the resulting angles, positions, parents and physics flags. Several limit checks allow a
 * band about one step's movement wide above the limit, so a part may pass its limit by one step.
 * The tests that read Completed or Over call GameScene first.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MachineTests : SceneTest
{
    [Fact]
    public void BulldozerBladeStepsUpToMaxThenDownToMin()
    {
        Bulldozer blade = Add<Bulldozer>();
        blade.maxRotate = 30;
        blade.rotateRate = 5;
        Hold(KeyCode.U, 0.1f);
        Assert.Equal(25f, blade.transform.localEulerAngles.x);
        Hold(KeyCode.U, 1f);
        Assert.Equal(30f, blade.transform.localEulerAngles.x);
        Hold(KeyCode.I, 1f);
        Assert.Equal(0f, blade.transform.localEulerAngles.x);
    }

    [Fact]
    public void ExcavatorBodyTurnsOnFullAxisWithinItsLimits()
    {
        ExcavatorControl excavator = Add<ExcavatorControl>();
        excavator.body = Obj().transform;
        excavator.maxBody = 3;
        excavator.minBody = -3;
        CF2Input.SetAxis("ExcvatorBody", 1);
        // Five steps at full axis give 1.5 degrees, so 0.3 per step. The limit of 3 may be passed
        // by one such step, hence the 3 to 3.3 band.
        Step(0.1f);
        AssertNear(1.5f, excavator.body.localEulerAngles.y);
        Step(1f);
        Assert.InRange(excavator.body.localEulerAngles.y, 3f, 3.3f);
        // At an axis value of 0.7 the angle stays inside that same band.
        CF2Input.SetAxis("ExcvatorBody", 0.7f);
        Step(0.1f);
        Assert.InRange(excavator.body.localEulerAngles.y, 3f, 3.3f);
        // Below zero the angle reads back near 360 and is folded to a negative one.
        CF2Input.SetAxis("ExcvatorBody", -1);
        // -3 reads back as 357, and one step past it as 356.7.
        Step(2f);
        Assert.InRange(excavator.body.localEulerAngles.y, 356.7f, 357f);
    }

    [Fact]
    public void ExcavatorHandPicksWithPAndDropsWithL()
    {
        BoxCollider hand = Add<BoxCollider>();
        ExcavatorHandPick pick = With<ExcavatorHandPick>(hand);
        pick.pickableObjects = new[] { "Sand" };
        pick.pickBtn = Obj().transform;
        pick.dropBtn = Obj().transform;
        pick.pickingPosition = Obj(parent: hand.transform).transform;
        pick.pickingPosition.localPosition = new Vector3(0, -1, 2);
        pick.sandThrowingParticle = Obj("SandEffect");
        BoxCollider load = Add<BoxCollider>("Sand");
        Rigidbody body = With<Rigidbody>(load);
        Step(0.02f);
        Assert.False(pick.pickBtn.gameObject.activeSelf);
        // Touching a Sand-tagged object shows the pick button.
        Touch(hand, load);
        Assert.True(pick.pickBtn.gameObject.activeSelf);
        // After P and 0.1 s more, the load is a child of the hand at pickingPosition's local
        // offset, kinematic and without gravity, and the pick and drop buttons have swapped.
        Hold(KeyCode.P, 0.02f);
        Step(0.1f);
        Assert.Same(hand.transform, load.transform.parent);
        AssertNear(new Vector3(0, -1, 2), load.transform.localPosition);
        Assert.True(body.isKinematic && !body.useGravity);
        Assert.True(pick.dropBtn.gameObject.activeSelf && !pick.pickBtn.gameObject.activeSelf);
        // L hands the load back to physics and spawns one SandEffect copy beside the template; the
        // copy is gone within 1 s.
        Hold(KeyCode.L, 0.02f);
        Assert.Null(load.transform.parent);
        Assert.True(!body.isKinematic && body.useGravity);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("SandEffect").Length);
        Step(1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("SandEffect"));
    }

    [Fact]
    public void ThreeWellRoundsDigTheWellAndCompleteTheLevel()
    {
        GameScene();
        RCC_CarControllerV3 excavator = Add<RCC_CarControllerV3>();
        // The hand sits under the RCC_CarControllerV3 whose canControl the final assertions read.
        BoxCollider hand = Add<BoxCollider>(parent: excavator.transform);
        PickDropHandExcavator dig = With<PickDropHandExcavator>(hand);
        With<ExcavatorHand>(hand);
        dig.sandInHand = Obj(parent: hand.transform);
        dig.dropParticle = Obj();
        dig.greenWell = Obj();
        dig.OrgWell = Obj();
        dig.fillPercentage = Add<Image>();
        dig.textPercent = Add<Text>();
        // The marker's material shows the phase: green while sand is in the hand, red again after
        // each round's drop.
        AutoMaterials marker = With<AutoMaterials>(Add<MeshRenderer>());
        marker.red = new Material();
        marker.green = new Material();
        BoxCollider well = Add<BoxCollider>("Well");
        BoxCollider box = Add<BoxCollider>("GarbageBox");
        Step(0.02f);
        // Each round scoops at the well and drops into the garbage box. 3.92 s after the drop the
        // level is still open, and 5.12 s after it the text shows the new share, 33 points higher
        // each round, up to 99%.
        foreach (string percent in new[] { "33%", "66%", "99%" })
        {
            Touch(hand, well);
            Step(0.02f);
            Assert.True(dig.sandInHand.activeSelf);
            Assert.Same(marker.green, marker.GetComponent<MeshRenderer>().material);
            Touch(hand, box);
            Step(3.9f);
            Assert.False(Completed);
            Step(1.2f);
            Assert.Equal(percent, dig.textPercent.text);
            Assert.Same(marker.red, marker.GetComponent<MeshRenderer>().material);
        }
        // After the third round the fill image is full even though the text reads 99%. The well is
        // flattened to y scale 0, the excavator loses control and the well collider is off.
        Assert.Equal(1f, dig.fillPercentage.fillAmount);
        Assert.Equal(0f, dig.OrgWell.transform.localScale.y);
        Assert.True(Completed);
        Assert.False(excavator.canControl);
        Assert.False(well.enabled);
    }

    [Fact]
    public void CraneTurnsSlidesAndLowersItsRope()
    {
        CranController crane = Add<CranController>();
        crane.rotatPart = Obj().transform;
        crane.scrollPart = Obj().transform;
        crane.maxRotatePart = 8;
        crane.maxScroll = 1;
        crane.rope = Obj();
        crane.hook = Obj();
        crane.hookPosition = Obj().transform;
        crane.hookPosition.position = new Vector3(1, 2, 3);
        // Full CraneTurn gives 0.8 degrees per step. The limit of 8 may be passed by one step,
        // hence the 8 to 8.8 band.
        CF2Input.SetAxis("CraneTurn", 1);
        Step(0.02f);
        AssertNear(0.8f, crane.rotatPart.localEulerAngles.y);
        Step(1f);
        Assert.InRange(crane.rotatPart.localEulerAngles.y, 8f, 8.8f);
        CF2Input.SetAxis("CraneTurn", 0);
        // With ScrollPivot at 1 for a second, the part slides to between 1 and 1.1 on x against
        // maxScroll 1.
        CF2Input.SetAxis("ScrollPivot", 1);
        Step(1f);
        Assert.InRange(crane.scrollPart.localPosition.x, 1f, 1.1f);
        CF2Input.SetAxis("ScrollPivot", 0);
        // Key 9 lowers the rope: about 0.15 y scale after five steps and about 2.6 after six
        // seconds more. The hook ends at hookPosition's world position.
        Hold(KeyCode.Alpha9, 0.1f);
        AssertNear(0.15f, crane.rope.transform.localScale.y);
        Hold(KeyCode.Alpha9, 6f);
        AssertNear(2.6f, crane.rope.transform.localScale.y, 0.011f);
        AssertNear(new Vector3(1, 2, 3), crane.hook.transform.position);
    }

    [Fact]
    public void TelescopicCraneSlidesTheMediumPartThenTheSmallOne()
    {
        CraneControl crane = Add<CraneControl>();
        crane.bigScrollPart = Obj(parent: Obj().transform).transform;
        crane.medScrollPart = Obj(parent: crane.bigScrollPart).transform;
        crane.smallScrollPart = Obj(parent: crane.medScrollPart).transform;
        // The parts face back along the boom, so their -forward slides them out.
        crane.medScrollPart.localEulerAngles = new Vector3(0, 180, 0);
        crane.smallScrollPart.localEulerAngles = crane.medScrollPart.localEulerAngles;
        crane.medMaxScroll = 1;
        crane.smallMaxScroll = 1;
        // The crane stands away from the origin; the limits are local.
        crane.bigScrollPart.parent.position = new Vector3(-10, 0, 0);
        CF2Input.SetAxis("ScrollPivot", 1);
        // Two steps move only the medium part, 0.3 each, to 0.6 on z. The small part is still at
        // 0, and after a second both are out at 1 to 1.3.
        Step(0.04f);
        AssertNear(0.6f, crane.medScrollPart.localPosition.z);
        Assert.Equal(0f, crane.smallScrollPart.localPosition.z);
        Step(1f);
        Assert.InRange(crane.medScrollPart.localPosition.z, 1f, 1.3f);
        Assert.InRange(crane.smallScrollPart.localPosition.z, 1f, 1.3f);
        // The big part stays at local x 0 while extending, even though its parent sits at world x
        // -10.
        Assert.Equal(0f, crane.bigScrollPart.localPosition.x);
        // Retracting pulls the big part in to its minimum first; extending pushes it out again.
        crane.bigMinScroll = -3;
        // Retracting for 2 s brings the big part to -3 and the medium part to 0 or below.
        // Extending for 2 s then returns the big part to 0 and the medium part to its limit.
        CF2Input.SetAxis("ScrollPivot", -1);
        Step(2f);
        Assert.Equal(-3f, crane.bigScrollPart.localPosition.x);
        Assert.True(crane.medScrollPart.localPosition.z <= 0f);
        CF2Input.SetAxis("ScrollPivot", 1);
        Step(2f);
        Assert.Equal(0f, crane.bigScrollPart.localPosition.x);
        Assert.InRange(crane.medScrollPart.localPosition.z, 1f, 1.3f);
    }

    [Fact]
    public void MobileCraneTurnsExtendsAndEndsInTheDestroyer()
    {
        GameScene();
        Preferences.Instance.Level = 6;
        BoxCollider body = Add<BoxCollider>();
        MobileTowerCrane1 crane = With<MobileTowerCrane1>(body);
        RCC_CarControllerV3 car = With<RCC_CarControllerV3>(body);
        crane.body = Obj().transform;
        crane.maxBody = 2;
        crane.extendPart1 = Obj();
        crane.extendPart2 = Obj();
        crane.rainParitcles = Obj(active: false);
        // The states are set directly on the crane: StateBody 1 turns the body, and
        // StateExtexShrink 1 extends the parts.
        crane.StateBody = 1;
        crane.StateExtexShrink = 1;
        Step(0.02f);
        // The body turns 0.4 degrees per step toward maxBody 2, and the car's control is off while
        // the crane works.
        AssertNear(0.4f, crane.body.localEulerAngles.y);
        Assert.False(car.canControl);
        Step(1f);
        Assert.InRange(crane.body.localEulerAngles.y, 2f, 2.4f);
        // After a second the first extension part is between -0.93 and -0.9 on z. Shrinking for 2
        // s brings the second part back to about 0.
        Assert.InRange(crane.extendPart1.transform.localPosition.z, -0.93f, -0.9f);
        crane.StateExtexShrink = -1;
        Step(2f);
        Assert.InRange(crane.extendPart2.transform.localPosition.z, 0f, 0.021f);
        Assert.False(Over);
        Touch(body, Add<BoxCollider>("Destroyer"));
        Assert.True(Over);
        // The rain comes on at one Start in three.
        Preferences.Instance.Level = 0;
        // If each Start turns the rain on with one chance in three, all forty extra Starts missing
        // has probability (2/3)^40, under one in ten million.
        for (int i = 0; i < 40; i++)
        {
            Add<MobileTowerCrane1>().rainParitcles = crane.rainParitcles;
        }
        Step(0.02f);
        Assert.True(crane.rainParitcles.activeSelf);
    }

    [Fact]
    public void ForkLifterCarriesRaisesAndDropsALoad()
    {
        BoxCollider forks = Add<BoxCollider>();
        ForkLifter lifter = With<ForkLifter>(forks);
        lifter.maxUp = 0.5f;
        lifter.minDown = -0.24f;
        lifter.pickableObjects = new[] { "Bomb" };
        CapsuleCollider bomb = Add<CapsuleCollider>("Bomb");
        Rigidbody body = With<Rigidbody>(bomb);
        GameObject fire = Obj("Fire", false, bomb.transform);
        Step(0.02f);
        // With no load on the empty forks, P picks nothing.
        Hold(KeyCode.P, 0.02f);
        // Contact alone loads the forks: the bomb becomes their child at local zero and turns
        // kinematic.
        Touch(forks, bomb);
        Assert.Same(forks.transform, bomb.transform.parent);
        AssertNear(Vector3.zero, bomb.transform.localPosition);
        Assert.True(body.isKinematic);
        // Ten steps of U plus 0.1 s more leave the forks at y -0.14, inside minDown -0.24 and
        // maxUp 0.5.
        Hold(KeyCode.U, 0.2f);
        Step(0.1f);
        AssertNear(-0.14f, forks.transform.localPosition.y);
        // L drops the load as a trigger under gravity and turns on its Fire child.
        Hold(KeyCode.L, 0.02f);
        Assert.Null(bomb.transform.parent);
        Assert.True(bomb.isTrigger && !body.isKinematic && body.useGravity);
        Assert.True(fire.activeSelf);
        // The dropped load stays where it fell when P is pressed later.
        Hold(KeyCode.P, 0.04f);
        Assert.Null(bomb.transform.parent);
    }

    [Fact]
    public void AutoLiftRaisesThenLowersTheBaseWithoutControl()
    {
        RCC_CarControllerV3 player = Add<RCC_CarControllerV3>("MainPlayer");
        BoxCollider lift = Add<BoxCollider>();
        AutoLift auto = With<AutoLift>(lift);
        auto.frontUp = Obj();
        auto.frontDown = Obj();
        auto.baseLifter = Obj();
        BoxCollider lifter = Add<BoxCollider>("Lifter");
        Step(0.02f);
        Assert.False(auto.frontDown.activeSelf);
        // A Lifter contact raises the base for about 8 s with the player's control off. It is
        // still below 0.06349 at 7.92 s and exactly there by 8.12 s, when control returns and the
        // front arrows swap.
        Touch(lift, lifter);
        Step(7.9f);
        Assert.False(player.canControl);
        Assert.InRange(auto.baseLifter.transform.localPosition.y, 0.06f, 0.06349f);
        Step(0.2f);
        Assert.Equal(0.06349f, auto.baseLifter.transform.localPosition.y);
        Assert.True(player.canControl);
        Assert.False(auto.frontUp.activeSelf);
        Assert.True(auto.frontDown.activeSelf);
        // A second contact takes control away again and lowers the base to 0.05316 within 8.1 s,
        // after which control returns and the down arrow hides.
        Touch(lift, lifter);
        Assert.False(player.canControl);
        Step(8.1f);
        Assert.Equal(0.05316f, auto.baseLifter.transform.localPosition.y);
        Assert.True(player.canControl);
        Assert.False(auto.frontDown.activeSelf);
    }
}
