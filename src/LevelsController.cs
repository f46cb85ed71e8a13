using UnityEngine;

/// <summary>
/// Lays out the current package's levels as pages of 4 by 3 buttons, rebuilding on enable, on
/// paging and after regaining focus. Button colour and state follow the passed-level progress.
/// Presses arrive through LevelButtonPressed, which offers unlocking, shows a call-to-action panel
/// or loads the level.
/// </summary>
public class LevelsController : MonoBehaviour {
	private const int cols = 4;
	private const int rows = 3;
	private const int cells = cols * rows;
	
	public UIButton nextButton;
	public UIButton prevButton;
	
	private int pagesCount {
		get {
			// For example, 30 levels give ceil(30 / 12) = 3 pages, and zero levels give 0.
			return Mathf.CeilToInt((float) App.CurrentPackage.levels.Length / cells);
		}
	}
	
	
	private int page;
	
	public UIButton levelButtonSource;
	
	
	protected void Start() {
		useGUILayout = false;
	}
	
	protected void Update() {
		
	}
	
	protected void OnEnable() {
		Invoke("updateLevelButtons", 0.1f);
	}
	
	protected void OnDisable() {
	
	}
	
	void updateLevelButtons() {
		foreach (LevelButton button in GetComponentsInChildren<LevelButton>()) {
			Destroy(button.gameObject);
		}
		
		// Clamps the page into range; with zero pages, pagesCount - 1 is -1, so Max settles on
		// page 0.
		page = Mathf.Max(0, Mathf.Min(page, pagesCount - 1));
		prevButton.controlIsEnabled = page > 0;
		nextButton.controlIsEnabled = page < pagesCount-1;

		
		int n = 0;
		Vector2 gridSize = new Vector2(60, 40);
		print ("Passed level = " + App.CurrentPackage.PassedLevel );
		// Stops at the end of the levels or after 12 cells; on the third page of 30 levels, n runs
		// from 0 to 5 for indices 24 to 29.
		for (; page * cells + n < App.CurrentPackage.levels.Length && n < cells; n++) {
			int col = n % cols;
			int row = n / cols;
			UIButton button = (UIButton)Instantiate(levelButtonSource);
			button.transform.parent = transform;
			
			// Centres the grid: x runs -90, -30, 30, 90 and y runs 40, 0, -40, so cell 5 (col 1,
			// row 1) sits at (-30, 0).
			button.transform.localPosition = new Vector3 (gridSize.x * (-(cols-1)/2f) + col * gridSize.x, 
			                                              gridSize.y * ((rows-1)/2f) - row * gridSize.y, 0);
			LevelButton levelButton = button.GetComponent<LevelButton>();
			// Setting levelIndex also runs the lock and star refresh in LevelButton.
			levelButton.levelIndex = page * cells + n;
			button.Text = (levelButton.levelIndex + 1).ToString();
			
			
			// The next unplayed level (PassedLevel + 1) is shown red; later ones are gray and,
			// outside demo mode, disabled with no method to invoke.
			if (App.CurrentPackage.PassedLevel + 1 == levelButton.levelIndex) {
				button.spriteText.SetColor(Color.red);
			}
			
			else if (App.CurrentPackage.PassedLevel < levelButton.levelIndex) 
			{
				button.spriteText.SetColor(Color.gray);
				if(ProductInfo.Instance.isDemo == false){
				button.methodToInvoke = null;
				button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}		
			}
		}

		// Notifies other components on this object that the buttons changed; a receiver is not
		// required.
		gameObject.SendMessage("OnButtonChanged", SendMessageOptions.DontRequireReceiver);
	}
	
	protected void LevelButtonPressed(LevelButton button) {
		print ("Level button pressed " + button.levelIndex);
		GoogleAnaylitcs.trackButtonEvent("level " + (button.levelIndex+1) + " pressed", "0");

			// Levels past the downloaded count, up to maxLevels, ask whether to unlock. Yes opens
			// the offer wall; no flags a full-screen ad and opens the full game's store page.
			if (button.levelIndex > App.CurrentPackage.DownloadCount && button.levelIndex <= App.maxLevels){
				// Ask quest for level lock button
				
				GoogleAnaylitcs.pageView("/UnlockLevelsLockedButton");
				BuyFreePanel.Find().Quest(Strings.Get("Unlock levels?"), delegate(bool res) {
					if (res) {
						
						// Free game
						GoogleAnaylitcs.trackButtonEvent("Aarki lockedLevelButton button", "0");
						AarkiManager.showOfferWall();
					} else {
						FullScreenAd.isShowingFullScreenAd = true;
						GoogleAnaylitcs.trackButtonEvent("FullGame link lockedLevelButton button", "0");
						Application.OpenURL ("market://details?id=com.prilelor.trialx2_gl2");
					}
				});
			}
		else 
		if (ProductInfo.Instance.isDemo && button.levelIndex >= App.maxLevels + 1) {
			// Call for action panel
			UIPanelManager.instance.BringIn("CallForAction");
		}
		else if (App.CurrentPackage.PassedLevel + 1 >= button.levelIndex){
			// Loads only levels up to one past the last passed level; any other press does
			// nothing.
			App.LoadLevel(button.levelIndex);
		}
	}
	
	protected void Next() {
		if (page < pagesCount - 1) {
			page++;
			updateLevelButtons();
		}
	}
	
	protected void Prev() {
		if (page > 0) {
			page--;
			updateLevelButtons();
		}
	}
	
	protected void OnApplicationFocus(bool focus) {
		if (focus) {
			// Rebuilds the grid five seconds after the app regains focus.
			Invoke("updateLevelButtons", 5);
		}
	}
}
