/*
 * Drives one mission level chosen by the mission field. Start sets the camera, control panels,
 * car-control flag and opening briefing. Each MissionDone call then advances a per-mission stage
 * counter that swaps controls, cameras and briefings until a final stage calls
 * GameManager.LevelComplete. Both camera helpers turn one camera off before turning the other on,
 * so after either call only one of car_cam and free_cam is active. The player is looked up by the
 * "MainPlayer" tag each time, so whichever object carries that tag when a step runs becomes the
 * camera target.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using DG.Tweening;

public class MissionAI : MonoBehaviour {

    public Mission mission;
    public GameObject car_cam, free_cam, rcc_ControlButtons, percentage;
    /// <summary>
    /// Static, so it is shared by every MissionAI and outlives the scene. Every case in Start
    /// writes it, so each mission begins with its own value rather than the previous one's.
    /// </summary>
    public static bool isCarControlsActive = true;
    [Header("Only for Mission 2")]
    public GameObject towerCraneControls, pillerPlacing, wallPLacing, wall;
    /// <summary>
    /// Starts at 0 and is incremented before each stage switch, so the first MissionDone call runs
    /// case 1; it is never reset within an instance.
    /// </summary>
    private int currentcount;

    [Header("Only for Mission 3")]
    public GameObject arrowsTillStadium,praking1, arrowsTill2ndFilling, parking2;

    [Header("Only for Mission 5")]
    public GameObject forkLifter, mobileCrane, forkLifterControls, mobileCraneControls, arrowsTowardsBuilding, wallPlacingPlace, wallArrow;

    [Header("Only for Mission 6")]
    public GameObject chairPlacing,parking;

    [Header("Only for Mission 7")]
    public GameObject excavatorControls;

    [Header("Only for Mission 8")]
    public GameObject rightButton;
    public GameObject leftButton, raceButton;

    // Use this for initialization
    void Start () {
        // Mission2 and Mission4 hide the driving buttons, show the tower crane controls and clear
        // isCarControlsActive; every other mission sets it true.
        switch (mission)
        {
            case Mission.Mission1:
                isCarControlsActive = true;
                percentage.SetActive(true);
                // The third argument becomes TPSHeight, so here the car camera uses TPSDistance 10
                // and TPSHeight 6.
                SwitchToRCC_Camera(GameObject.FindGameObjectWithTag("MainPlayer").transform, 10f, 6f);
                ShowMissionBriefing("Clean and level the area");
                break;
            case Mission.Mission2:
                towerCraneControls.SetActive(true);
                rcc_ControlButtons.SetActive(false);
                isCarControlsActive = false;
                SwitchToFreeLookCam(GameObject.FindGameObjectWithTag("MainPlayer").transform, 15f, -1.84f);
                ShowMissionBriefing("Pick Pillars of stadium");
                break;
            case Mission.Mission3:
                isCarControlsActive = true;
                SwitchToRCC_Camera(GameObject.FindGameObjectWithTag("MainPlayer").transform, 10f, 5f);
                ShowMissionBriefing("Drive concrete mixer to stadium.");
                break;
            case Mission.Mission4:
                towerCraneControls.SetActive(true);
                rcc_ControlButtons.SetActive(false);
                isCarControlsActive = false;
                SwitchToFreeLookCam(GameObject.FindGameObjectWithTag("MainPlayer").transform, 15f, -1.84f);
                ShowMissionBriefing("Pick slabs");
                break;
            case Mission.Mission5:
                forkLifter.SetActive(true);
                forkLifterControls.SetActive(true);
                mobileCrane.SetActive(false);
                mobileCraneControls.SetActive(false);
                // The crane, its drop zone and the arrows stay hidden until stage 1 of Mission5 in
                // MissionDone switches vehicles.
                wallPlacingPlace.SetActive(false);
                arrowsTowardsBuilding.SetActive(false);
                isCarControlsActive = true;
                SwitchToRCC_Camera(GameObject.FindGameObjectWithTag("MainPlayer").transform, 12f, 5f);
                ShowMissionBriefing("Pick pillars");
                break;
            case Mission.Mission6:
                isCarControlsActive = true;
                SwitchToRCC_Camera(GameObject.FindGameObjectWithTag("MainPlayer").transform, 10f, 5f);
                ShowMissionBriefing("Steer loader to stadium");
                break;
            case Mission.Mission7:
                excavatorControls.SetActive(true);
                percentage.SetActive(true);
                isCarControlsActive = true;
                SwitchToFreeLookCam(GameObject.FindGameObjectWithTag("MainPlayer").transform, 25f, -105f);
                ShowMissionBriefing("Dig the pitch");
                break;
            case Mission.Mission8:
                SwitchToFreeLookCam(GameObject.FindGameObjectWithTag("MainPlayer").transform, 20f, -1.84f);
                percentage.SetActive(true);
                isCarControlsActive = true;
                // The three buttons are tweened over one second to world position (5000, 5000,
                // 5000) rather than deactivated, moving them far from their place.
                leftButton.transform.DOMove(new Vector3(5000f, 5000f, 5000f), 1f);
                rightButton.transform.DOMove(new Vector3(5000f, 5000f, 5000f), 1f);
                raceButton.transform.DOMove(new Vector3(5000f, 5000f, 5000f), 1f);
                ShowMissionBriefing("Fill the hole of pitch");
                break;
            case Mission.Mission9:
                SwitchToRCC_Camera(GameObject.FindGameObjectWithTag("MainPlayer").transform, 10f, 7f);
                percentage.SetActive(true);
                isCarControlsActive = true;
                ShowMissionBriefing("Now roll on pitch to make it equal");
                break;
            case Mission.Mission10:
                SwitchToRCC_Camera(GameObject.FindGameObjectWithTag("MainPlayer").transform, 10f, 7f);
                percentage.SetActive(true);
                isCarControlsActive = true;
                ShowMissionBriefing("Grow grass with grass growing machine");
                break;
        }
	}
	
	public void MissionDone()
    {
        // Mission8 and Mission9 have no case, so calls for them do nothing. In the staged
        // missions, a call past the last stage number still increments currentcount and prints,
        // but runs no stage.
        switch (mission)
        {
            case Mission.Mission1:
                // Mission1 needs two calls: the first only logs, the second completes the level.
                currentcount++;
                switch (currentcount)
                {
                    case 1:
                        print("Infinfty done :)");
                        break;
                    case 2:
                        Object.FindObjectOfType<GameManager>().LevelComplete();
                        print("Mission Done Called...............");
                        break;
                }
                print("Mission 1 Done ");
                break;
            case Mission.Mission2:
                currentcount++;
                // Runs before every Mission2 stage, retargeting the free camera on the current
                // MainPlayer at distance 15 while leaving its look angle unchanged.
                free_cam.GetComponent<FreeLookCam>().SetTarget(GameObject.FindGameObjectWithTag("MainPlayer").transform);
                free_cam.GetComponent<ProtectCameraFromWallClip>().closestDistance=15f;
                
                switch (currentcount)
                {
                    case 1:                       
                        ShowMissionBriefing("place pillars on highlighted area");
                        pillerPlacing.SetActive(true);
                        break;
                    case 2:
                        ShowMissionBriefing("pick walls of stadium");
                        // Sets HookPick's static once and picked flags back to true and false
                        // before the wall is shown for the second pick of this mission.
                        HookPick.once = true;
                        HookPick.picked = false;
                        wall.SetActive(true);
                        break;
                    case 3:
                        ShowMissionBriefing("place walls on highlighted area");
                        wallPLacing.SetActive(true);
                        break;
                    case 4:
                        // The crane controls are hidden before the level completes.
                        towerCraneControls.SetActive(false);
                        Object.FindObjectOfType<GameManager>().LevelComplete();
                        break;
             
                }
                print("Mission Done ");
                break;
            case Mission.Mission3:
                currentcount++;
                switch (currentcount)
                {
                    case 1:
                        ShowMissionBriefing("Press button to unload concrete");
                        rcc_ControlButtons.SetActive(false);
                        break;
                    case 2:
                        ShowMissionBriefing("Drive to next filling place");
                        rcc_ControlButtons.SetActive(true);
                        parking2.SetActive(true);
                        arrowsTill2ndFilling.SetActive(true);
                        SwitchToRCC_Camera(GameObject.FindGameObjectWithTag("MainPlayer").transform, 10f, 5f);
                        break;
                    case 3:
                        ShowMissionBriefing("Drive to next filling place");
                        break;
                    case 4:
                        ShowMissionBriefing("Press button to unload concrete");
                        rcc_ControlButtons.SetActive(false);
                        break;
                    case 5:
                        Object.FindObjectOfType<GameManager>().LevelComplete();
                        break;
                }
                print("Mission Done ");
                break;
            case Mission.Mission4:
                currentcount++;
                // Mission4 needs two calls, pick then place, before the level completes.
                switch (currentcount)
                {
                    case 1:
                        ShowMissionBriefing("Place slabs on highlighted area");
                        break;
                    case 2:
                        Object.FindObjectOfType<GameManager>().LevelComplete();
                        break;
                 }
                print("Mission Done");
                break;
            case Mission.Mission5:
                currentcount++;
                switch (currentcount)
                {
                    case 1:
                        // Stage 1 hands play from the fork lifter to the mobile crane. The free
                        // camera follows the crane itself, the crane's engineRunning is set, and
                        // car controls stay off until stage 2 restores them.
                        SwitchToFreeLookCam(mobileCrane.transform, 20f, -1.84f);
                        forkLifter.SetActive(false);
                        forkLifterControls.SetActive(false);
                        mobileCrane.SetActive(true);
                        mobileCraneControls.SetActive(true);
                        wallPlacingPlace.SetActive(true);
                        arrowsTowardsBuilding.SetActive(true);
                        mobileCrane.GetComponent<RCC_CarControllerV3>().engineRunning = true;
                        rcc_ControlButtons.SetActive(false);
                        isCarControlsActive = false;
                        ShowMissionBriefing("Pick walls and steer to stadium");
                        break;
                    case 2:
                        ShowMissionBriefing("Steer to stadium");
                        // MainPlayer is looked up again here, so the car camera follows whichever
                        // object carries that tag at this moment.
                        SwitchToRCC_Camera(GameObject.FindGameObjectWithTag("MainPlayer").transform, 10f, 5f);
                        rcc_ControlButtons.SetActive(true);
                        isCarControlsActive = true;
                        wallArrow.SetActive(false);
                        break;
                    case 3:
                        Object.FindObjectOfType<GameManager>().LevelComplete();
                        break;
                }
                print("Current Count " + currentcount);
                break;
            case Mission.Mission6:
                currentcount++;
                switch (currentcount)
                {
                    case 1:
                        rcc_ControlButtons.SetActive(false);
                        towerCraneControls.SetActive(true);
                        // The free camera targets the object tagged "Hook", not MainPlayer, for
                        // the crane part of this mission.
                        SwitchToFreeLookCam(GameObject.FindGameObjectWithTag("Hook").transform, 15f, -1.84f);
                        isCarControlsActive = false;
                        ShowMissionBriefing("pick chairs");
                        break;
                    case 2:
                        chairPlacing.SetActive(true);
                        ShowMissionBriefing("Place chairs on highlighted area");
                        break;
                    case 3:                        
                        towerCraneControls.SetActive(false);
                        Object.FindObjectOfType<GameManager>().LevelComplete();
                        break;
                
                }
                print("Mission Done ");
                break;
            case Mission.Mission7:
                // Mission7 only counts calls; it never completes the level here.
                currentcount++;
                print("Mission Done ");
                break;
            case Mission.Mission10:
                currentcount++;
                switch (currentcount)
                {
                    case 1:
                        print("Infinfty done :)");
                        break;
                    case 2:
                        Object.FindObjectOfType<GameManager>().LevelComplete();
                        print("Mission Done Called...............");
                        break;
                }
                print("Mission 10 Done ");
                break;
        }
    }
    public void ShowMissionBriefing(string t)
    {
        // Finds the LevelManager again on every call. FindObjectOfType returns null when none
        // exists, and the MissionBrf call would then throw.
        Object.FindObjectOfType<LevelManager>().MissionBrf(t);
    }

    public void SwitchToRCC_Camera(Transform player, float dis, float angle)
    {
        // free_cam is turned off first, then car_cam is turned on and its RCC_Camera fields are
        // set: dis goes to TPSDistance and angle to TPSHeight.
        free_cam.SetActive(false);
        car_cam.SetActive(true);
        car_cam.GetComponent<RCC_Camera>()._playerCar = player;
        car_cam.GetComponent<RCC_Camera>().TPSDistance = dis;
        car_cam.GetComponent<RCC_Camera>().TPSHeight = angle;     
    }

    public void SwitchToFreeLookCam(Transform player, float dis, float angle)
    {
        // dis becomes ProtectCameraFromWallClip.closestDistance and angle becomes
        // FreeLookCam.m_LookAngle; for example, Mission7 passes 25 and -105.
        car_cam.SetActive(false);
        free_cam.SetActive(true);
        free_cam.GetComponent<FreeLookCam>().SetTarget(player);
        free_cam.GetComponent<ProtectCameraFromWallClip>().closestDistance = dis;
        free_cam.GetComponent<FreeLookCam>().m_LookAngle = angle;
    }
}
