/*
 * Runs the level-finish screen. StartFinish logs the finish with the death count, plays crowd and
 * music, takes the Dashboard as the camera target, decides whether to show a full-page ad and then
 * bumps the finished-level counter. Update glides the camera behind that target each frame and
 * treats Escape as Exit. Exit, Restart and Next each log their button, clear
 * Controller.checkpointInfo and then load the main menu, the same level or the next level.
 */
using UnityEngine;
using System;

public class ControllerFinish : MonoBehaviour {
    public UIPanel panel;
    public AudioClip music;
    public AudioClip[] crowd;
    private Camera mainCamera;
    private Transform target;

    public Bike bike;

    protected void Start() {
        useGUILayout = false;
    }

    public void StartFinish() {

		// Levels are reported one-based, so index 0 is logged as Level1.
		string levelString = "Level" + (App.CurrentLevelIndex + 1);
		GoogleAnaylitcs.pageView("/" + levelString + "/FinishMenu");
		GoogleAnaylitcs.trackEvent("Finish level " + (App.CurrentLevelIndex + 1), App.numberOfDeathInLevel + string.Empty);

        Time.timeScale = 1;
        mainCamera = Camera.main;
        // If no Dashboard exists, target stays null and Update leaves the camera where it is.
        Dashboard dashboard = (Dashboard) GameObject.FindObjectOfType(typeof(Dashboard));
        if (dashboard)
        {
            target = dashboard.transform;
        }

        Effects.PlayClipAtPoint(crowd[UnityEngine.Random.Range(0, crowd.Length)], bike.transform.position);
        Music.PlayMusic(music);
        // finishCount is bumped before the check below, so the first finish of a session yields 1.
        ++FullScreenAd.finishCount;

		// For the first three launches an ad shows on every second finish of the session (counts
		// 2, 4, 6); after that it shows whenever numberOfFinishedLevels is even before the
		// increment below.
		if (GSApp.LaunchCount <= 3)
		{
			if (FullScreenAd.finishCount > 1 && FullScreenAd.finishCount % 2 == 0) {
				print ("show full screen in finish");
				AndroidAdMob.showFullPageBanner ();
			}
		}
		else
		{
			if(App.numberOfFinishedLevels % 2 == 0)
			{
				print ("show full screen in finish");
				AndroidAdMob.showFullPageBanner ();
			}
		}

        App.numberOfFinishedLevels++;

        CheckAchivments();
    }

    protected void Update() {
        if (target) {
            Transform t = mainCamera.transform; 
            // Each frame the camera slerps by deltaTime toward a point 5 units behind the target's
            // forward, so it keeps closing in without a fixed end time.
            t.position = Vector3.Slerp(t.position, target.position - target.forward * 5, Time.deltaTime);
            t.rotation = Quaternion.Slerp(t.rotation, target.rotation, Time.deltaTime);
        }

        // GetKey is true on every frame the key is held, not only the first.
        if (Input.GetKey(KeyCode.Escape))
        {
            Exit();
        }
    }

    public void Exit()
    {
        Controller.checkpointInfo = null;
		GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1) + " FinishMenu exit level", App.numberOfDeathInLevel + string.Empty);
        AndroidAdMob.showFullPageBanner();
        App.LoadMainMenu();
    }

    public void Restart()
    {
		GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1) + " FinishMenu restart level", App.numberOfDeathInLevel + string.Empty);
        Controller.checkpointInfo = null;
        App.ReloadLevel();
    }

    public void Next()
    {
		GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1) + " FinishMenu next level", App.numberOfDeathInLevel + string.Empty);
        Controller.checkpointInfo = null;
        App.LoadNextLevel();
    }

    public void CheckAchivments(){
    }


    /// <summary>
    /// Counts levels from index 0 through PassedLevel whose collected bonus count is at least 3;
    /// with PassedLevel 2 three levels are checked. PassedLevel + 1 must not exceed levels.Length.
    /// </summary>
    public int NumberOfPassedLevelsWithFullBonus()
    {
        int numberOfpassedLevels = App.CurrentPackage.PassedLevel + 1;

        print("!!!!!!!!!!!!!!! number of passed levels is: " + numberOfpassedLevels);

        int numberOfLevelsWithFullstar = 0; 
        for(int i = 0; i < numberOfpassedLevels; ++i){
            LevelInfo level = App.CurrentPackage.levels[i];

            print("!!!!!!!!!!!!!!! level " + i + " has stars " + level.TakedBonusCount);

            if(level.TakedBonusCount >= 3){
                numberOfLevelsWithFullstar++;
            }
        }


        return numberOfLevelsWithFullstar;
    }
}
