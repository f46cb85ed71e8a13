/*
 * Drives the failure screen. StartFail counts the death, resets time scale, plays the music and a
 * random crowd clip at the target, hides the restart button when no checkpoint exists, and starts
 * a coroutine that eases the main camera toward the target. Each button handler logs a click
 * event. Restart and StartOver then reload the level, StartOver clearing Controller.checkpointInfo
 * first, while Exit clears it and returns to the main menu after a full-page ad. Disabling the
 * component stops the camera coroutine.
 */
using UnityEngine;
using System.Collections;
using System;

public class ControllerFail : MonoBehaviour
{
    public AudioClip music;
    public AudioClip[] crowd;
    public UIButton restartButton;

    public Transform target;
    public UIPanel panel;

    private void Start()
    {
        useGUILayout = false;
    }


    public void StartFail()
    {
        App.numberOfDeath++;
        App.numberOfDeathInLevel++;

        // Time scale is set back to 1 so physics steps run and the camera coroutine's fixed-update
        // waits keep advancing.
        Time.timeScale = 1;
        Music.PlayMusic(music);
		// The integer Random.Range excludes its upper bound, so the index stays inside crowd;
		// crowd must hold at least one clip.
		Effects.PlayClipAtPoint(crowd[UnityEngine.Random.Range(0, crowd.Length)], target.transform.position);

        // Restart reloads while keeping the checkpoint, so without one its button and all its
        // children are hidden.
        if (Controller.checkpointInfo == null)
        {
            restartButton.gameObject.SetActiveRecursively(false);
        }

        StartCoroutine(updateCamera(target));
    }

    protected void OnDisable()
    {
		StopAllCoroutines();
    }

    public void Restart()
    {
        GoogleAnaylitcs.TrackEvent("Clicks", "Fail menu", "Continue", null);
		// Restart leaves Controller.checkpointInfo as it is, unlike StartOver below, which nulls
		// it before the same reload.
		App.isRestart = true;
        App.ReloadLevel();
    }

    public void StartOver()
    {        
		GoogleAnaylitcs.TrackEvent("Clicks", "Fail menu", "Restart", null);

		App.isRestart = true;
        Controller.checkpointInfo = null;
        App.ReloadLevel();
    }

    public void Exit()
    {
		// Exit also sends the number of deaths in this level as the event label.
		GoogleAnaylitcs.TrackEvent("Clicks", "Fail menu", "Exit", "" + App.numberOfDeathInLevel);

        Controller.checkpointInfo = null;
        AndroidAdMob.showFullPageBanner();
        App.LoadMainMenu();
    }

    IEnumerator updateCamera(Transform target)
    {
        Vector3 offset = new Vector3(5, 3, 0);
        Camera mainCamera = Camera.main;
        Transform cameraTransform = mainCamera.transform;

        Quaternion rot = Quaternion.AngleAxis(25, Vector3.up);
        // The loop ends once either the camera or the target is destroyed, using Unity's object
        // truthiness.
        while (cameraTransform && target)
        {
            Vector3 newPos = target.position + offset;
            // Each fixed step covers 3 * fixedDeltaTime of the remaining distance to a point 5
            // along x and 3 up from the target; at a 0.02 s step that is 6% per step, so the
            // camera eases in rather than snapping.
            cameraTransform.position = Vector3.Lerp(cameraTransform.position, newPos, Time.fixedDeltaTime * 3);
            // The look rotation toward the target is turned a further 25 degrees about the local
            // up axis, so the target sits off-centre in view.
            Quaternion newRot = Quaternion.LookRotation(target.position - cameraTransform.position)* rot;
            cameraTransform.rotation = Quaternion.Lerp(cameraTransform.rotation, newRot, Time.fixedDeltaTime);
            yield return new WaitForFixedUpdate();
        }
    }
    
    public void QUARORIO()
    {
		GoogleAnaylitcs.TrackEvent("Clicks", "Fail menu", "free games", null);
        FullScreenAd.openQUARORIOLink();
    }	
}
