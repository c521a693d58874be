/*
 * Checks two rules. The first is the Level1AI tree bar, which completes only on a second fill
 * after five seconds. The second is how Mission5 and Mission6 hand over controls and cameras as
 * MissionDone steps them on. That test builds two scenes in turn and clears the engine between
 * them, since SceneTest clears it only in its constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class RuleTests : SceneTest
{
    [Fact]
    public void TreeBarSnapsTo100PercentOnceFiveSecondsHavePassed()
    {
        // Only the game manager is built, because Level1AI needs no MissionAI. Five objects tagged
        // Tree are created for it.
        GameScene();
        for (int i = 0; i < 5; i++)
        {
            Obj("Tree");
        }
        Level1AI level = Add<Level1AI>();
        level.workPercentValue = Add<Text>();
        level.workPercentFillImg = Add<Image>();
        level.completeWork = Obj();
        Step(5.02f);
        // The first fill after 5.02 s reads 54.0% and does not complete. The second fill snaps to
        // 100% and shows the level-complete panel.
        level.FillBar();
        Assert.Equal("54.0%", level.workPercentValue.text);
        Assert.False(Completed);
        level.FillBar();
        Assert.Equal("100%", level.workPercentValue.text);
        Assert.True(Completed);
        Step(0.2f);
        // 0.2 s after completion the completeWork object is expected at zero scale.
        Assert.Equal(Vector3.zero, level.completeWork.transform.localScale);
    }

    [Fact]
    public void CraneMissionsHandOverTheirControlsStepByStep()
    {
        MissionScene(Mission.Mission5, "forkLifter", "forkLifterControls", "mobileCraneControls", "arrowsTowardsBuilding", "wallPlacingPlace", "wallArrow");
        RCC_CarControllerV3 crane = Add<RCC_CarControllerV3>();
        // Mission5 is expected to keep the crane hidden until its first step.
        ai.mobileCrane = crane.gameObject;
        // wallArrow is turned on so the test can see the second step hide it.
        ai.wallArrow.SetActive(true);
        Step(0.02f);
        Assert.True(ai.forkLifter.activeSelf && ai.forkLifterControls.activeSelf && !crane.gameObject.activeSelf);
        ai.MissionDone();
        // The first step starts the crane's engine, shows the crane with its controls and aims the
        // free camera at it, while the car controls stay off.
        Assert.True(crane.engineRunning && crane.gameObject.activeSelf && ai.mobileCraneControls.activeSelf && ai.wallPlacingPlace.activeSelf);
        Assert.False(ai.forkLifter.activeSelf || ai.rcc_ControlButtons.activeSelf || MissionAI.isCarControlsActive);
        Assert.Same(crane.transform, ai.free_cam.GetComponent<FreeLookCam>().Target);
        ai.MissionDone();
        // The second step goes back to the car camera and car controls.
        Assert.True(ai.car_cam.activeSelf && ai.rcc_ControlButtons.activeSelf && MissionAI.isCarControlsActive);
        Assert.False(ai.wallArrow.activeSelf || Completed);
        ai.MissionDone();
        Assert.True(Completed);

        EngineHost.Clear();
        MissionScene(Mission.Mission6, "towerCraneControls", "chairPlacing");
        // Mission6 is expected to aim the free camera at the object tagged Hook.
        GameObject hook = Obj("Hook");
        Step(0.02f);
        ai.MissionDone();
        Assert.True(ai.towerCraneControls.activeSelf && ai.free_cam.activeSelf);
        Assert.Same(hook.transform, ai.free_cam.GetComponent<FreeLookCam>().Target);
        ai.MissionDone();
        Assert.True(ai.chairPlacing.activeSelf);
        ai.MissionDone();
        Assert.True(Completed);
        Assert.False(ai.towerCraneControls.activeSelf);
    }
}
