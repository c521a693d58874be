using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

public class MissionTests : SceneTest
{
    [Fact]
    public void J1_Mission2StartsTheTowerCraneAndTypesTheBriefing()
    {
        MissionScene(Mission.Mission2, "towerCraneControls");
        Step(0.02f);
        Assert.True(ai.towerCraneControls.activeSelf);
        Assert.False(ai.rcc_ControlButtons.activeSelf);
        Assert.False(MissionAI.isCarControlsActive);
        Assert.True(ai.free_cam.activeSelf);
        Assert.False(ai.car_cam.activeSelf);
        Assert.Same(player.transform, ai.free_cam.GetComponent<FreeLookCam>().Target);
        Assert.Equal(15f, ai.free_cam.GetComponent<ProtectCameraFromWallClip>().closestDistance);
        Assert.Equal(-1.84f, ai.free_cam.GetComponent<FreeLookCam>().m_LookAngle);
        Step(3f);
        Assert.Equal("Pick Pillars of stadium", briefing.text);
    }

    [Fact]
    public void J2_Mission2StepsThroughItsBriefingsToLevelComplete()
    {
        MissionScene(Mission.Mission2, "towerCraneControls", "pillerPlacing", "wall", "wallPLacing");
        Step(3f);
        string[] next = { "place pillars on highlighted area", "pick walls of stadium", "place walls on highlighted area" };
        for (int i = 0; i < 3; i++)
        {
            ai.MissionDone();
            Step(4f);
            Assert.Equal(next[i], briefing.text);
            Assert.False(Completed);
        }
        Assert.True(HookPick.once);
        Assert.False(HookPick.picked);
        Assert.True(ai.pillerPlacing.activeSelf && ai.wall.activeSelf && ai.wallPLacing.activeSelf);
        ai.MissionDone();
        Assert.True(Completed);
        Assert.False(ai.towerCraneControls.activeSelf);
    }

    [Theory]
    [InlineData(Mission.Mission1)]
    [InlineData(Mission.Mission10)]
    public void J2_Missions1And10CompleteOnTheSecondCall(Mission mission)
    {
        MissionScene(mission, "percentage");
        Step(0.02f);
        ai.MissionDone();
        Assert.False(Completed);
        ai.MissionDone();
        Assert.True(Completed);
    }
}
