/*
 * Keeps one App object alive across scene loads and holds static state for the current package and
 * level, so every scene change goes through LoadMainMenu or LoadLevel. SharedApp creates the
 * object from the App resource on first access. Awake keeps the first instance and destroys any
 * later duplicate. LoadLevel chooses the main menu, a purchase prompt or the level scene from the
 * index and the package's DownloadCount. FinishCurrentLevel records the result, raises PassedLevel
 * and submits the total points of all levels as a score.
 */
using System;
using UnityEngine;
using System.Collections;

public class App : MonoBehaviour
{
	#region statics
	static public App SharedApp
	{
		get
		{
			
			// Instantiate runs Awake on the new copy, which assigns _sharedApp, so this same call
			// can return it.
			if (!_sharedApp)
			{
				Instantiate(Resources.Load ("App", typeof(App)));
			}
			return _sharedApp;
		}
	}
	#endregion
	
	#region members
	const string openFeintAppName = "Trial Xtreme 2";
	const string openFeintKey = "YOUR_OPENFEINT_KEY";
	const string openFeintSecret = "YOUR_OPENFEINT_SECRET";
	const string openFeintId = "YOUR_OPENFEINT_APP_ID";
	const string openFeintLeaderboard = "YOUR_OPENFEINT_LEADERBOARD_ID";
	
	/// <summary>
	/// numberOfDeathInLevel is reset by LoadLevel, except when the load comes through ReloadLevel.
	/// </summary>
	public static int numberOfDeath = 0,numberOfDeathInLevel=0;
	static bool reLoadLevel=false;
	public static App _sharedApp;
	public UIButton mainUnlockForFree,levelsUnlockForFree;
    static public int maxLevels = 41;
    #endregion
    
    #region behaviour
    protected void Awake()
    {
        // Only the first instance survives, so the launch count, analytics session and Play Games
        // init run once per process.
        if (_sharedApp == null)
        {
            
            _sharedApp = this;
            DontDestroyOnLoad(this);
            GSApp.LaunchCount++;
			GoogleAnaylitcs.StartSession();
			AndroidAdMob.isFullAdShowing = true;
			PlayGameServices.init("YOUR_GOOGLE_PLAY_CLIENT_ID.apps.googleusercontent.com", true, true, true);
        }
        else
        {
            Destroy(gameObject);
        }
	}
	#endregion
	
	#region overrides
	
	protected void Start() {
		useGUILayout = false;

		StartCoroutine (checkFps ());
		Screen.sleepTimeout = 180;
		Application.targetFrameRate = 60;

   
		iPhoneKeyboard.autorotateToPortrait						= false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown 			= false;
		Screen.autorotateToLandscapeLeft   						= true;
		Screen.autorotateToLandscapeRight  						= true; 

		Screen.autorotateToPortrait   							= false;
		Screen.autorotateToPortraitUpsideDown  					= false;

		GoogleAnaylitcs.pageView ("/MainMenu");
		print ("currect count is :"+CurrentPackage.DownloadCount);
		// currentPackage starts at 0, so before any selection this reads the first package; with
		// 41 or more levels downloaded both unlock buttons are removed.
		if (CurrentPackage.DownloadCount >= maxLevels) {
			Destroy (mainUnlockForFree.gameObject);
			Destroy (levelsUnlockForFree.gameObject);
		}
		
		
	}
	
	protected void Update() {
		// Forces a full collection on every 33rd frame, for example frames 33, 66 and 99.
		if (Time.frameCount % 33 == 0) {
			GC.Collect();
		}
    }
	#endregion
	#region statics
	/// <summary>
	/// Both start at 0; -1 means "none", and the getters below return null for it.
	/// </summary>
	static int currentPackage,currentLevel;
    public static int numberOfFinishedLevels = 0;
	
	static public int CurrentPackageIndex {
		get {
			return currentPackage;
		}
		set {
			currentPackage = value;
		}
	}
	
	static public int CurrentLevelIndex {
		get {
			return currentLevel;
		}
	}
	
	static public PackageInfo CurrentPackage {
		get {
			if (currentPackage!=-1)
				return ProductInfo.Instance.packages[currentPackage];
			else return null;
		}
	}

	static public LevelInfo CurrentLevel {
		get {
			if (CurrentPackage!=null && currentLevel!=-1)
				return CurrentPackage.levels[currentLevel];
			else return null;
		}
	}

	static public void LoadMainMenu() {
		// Clearing the level index makes CurrentLevel null and turns LoadNextLevel into a no-op
		// until a level is loaded again.
		currentLevel = -1;
		Application.LoadLevel(ProductInfo.Instance.mainScene);
		GoogleAnaylitcs.pageView ("/MainMenu");
      
	}
	static public bool isRestart=false;
	static public void LoadLevel(int index) {
			GC.Collect();
			print ("Load level "+index);
			print ("download count is "+CurrentPackage.DownloadCount);
        // An out-of-range index goes to the menu. With DownloadCount 10, index 10 loads its scene
        // but index 11 sets showPurchase and returns to the menu. Fake levels also go to the menu.
        if (index>=0 && CurrentPackage!=null && index<CurrentPackage.levels.Length) {
            currentLevel = index;
			if (CurrentLevel.IsFake()) {
				print ("is fake");
				LoadMainMenu();
			}
            else if (index > CurrentPackage.DownloadCount)
            {
					print ("show purchase");
                showPurchase = true;
                LoadMainMenu();
            }
            else
            {
                // reLoadLevel is set only by ReloadLevel, so a restart keeps the per-level death
                // count; clearing it here limits the flag to one load.
                if (!reLoadLevel)
                {
                    numberOfDeathInLevel = 0;
                }
                reLoadLevel = false;
					print ("load level loaded level");
					GoogleAnaylitcs.trackEvent ("start level "+(currentLevel+1),"0");
					GoogleAnaylitcs.pageView ("/Level"+(currentLevel+1));
                Application.LoadLevel(CurrentLevel.name);
            }
		} else {
				LoadMainMenu();
		}
        GC.Collect();
	}
	static public bool showCallForAction=false;
	static public bool showPurchase = false;
	
	static public void ReloadLevel() {
		reLoadLevel = true;
		LoadLevel(currentLevel);
	}
	
	/// <summary>
	/// Past the last level, LoadLevel's range check sends the player to the main menu.
	/// </summary>
	static public void LoadNextLevel() {
		if (currentLevel!=-1)
			LoadLevel(currentLevel+1);

		
	}
	
	public void FinishCurrentLevel(int points, float time,int bonusCount,int takedBonusCount) {
		if (CurrentPackage!=null && CurrentLevel!=null) {
	
				CurrentLevel.Pass(time,points,bonusCount,takedBonusCount);

		
			// PassedLevel only grows: replaying index 3 while it is 7 leaves it at 7.
			CurrentPackage.PassedLevel = Mathf.Max(CurrentPackage.PassedLevel, CurrentLevelIndex);

			print ("passed level is = "+CurrentPackage.PassedLevel);
			// The submitted score is the sum of Points over every level of every package, not this
			// run's points.
			int scores = CalculateScores();
			print ("All scores = "+scores);
			int timeInt = (int)time;
			GoogleAnaylitcs.trackEvent ("Finish Level "+(CurrentLevelIndex+1),""+timeInt);

			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID",scores);

		}
    }
	static public int CalculateScores()
	{
		int score=0;
		foreach (PackageInfo package in  ProductInfo.Instance.packages)
		{
			foreach(LevelInfo level in package.levels)
			{
				score+=level.Points;
			}

		}
	
		return score;
	}
	

	public IEnumerator checkFps()
	{
				int shaderLOD = 500;
				// Wide screens under 300 dpi get a maximum shader LOD of 200 and all others get
				// 500; for example, 1280 px at 220 dpi gives 200.
				if (Screen.width >= 1024 && Screen.dpi < 300) {
						print ("shoderLOD 100");	
						shaderLOD = 200;
				}

				print (Screen.width);

				Shader.globalMaximumLOD = shaderLOD;
	
		// All the work happens before the first yield, so it finishes inside the StartCoroutine
		// call.
		yield break;
	
	}

	protected void OnApplicationPause(bool pause) {
		
	}
	
	protected void OnApplicationFocus(bool focus) {

		if (focus) {
						print ("got focus");
						// The balance is fetched on regaining focus only while
						// AarkiManager.checkBalanace is set.
						if (AarkiManager.checkBalanace) {
								AarkiManager.getUserBalance ();
			}
				} 
		else {
			print("lost focus");
		}
	}
	
	protected void OnApplicationQuit() {
		PlayerPrefs.Save ();
		GoogleAnaylitcs.trackEvent ("Quit Game "+CurrentLevelIndex,""+numberOfDeath);
		GoogleAnaylitcs.EndSession ();
	}
	#endregion
}
