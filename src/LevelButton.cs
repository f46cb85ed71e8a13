using UnityEngine;

/// <summary>
/// Represents one level cell. Setting its index refreshes the lock overlay and the stars from the
/// current package's level data, and pressing it reports the button to a parent handler.
/// </summary>
public class LevelButton : MonoBehaviour {
	
	private int _levelIndex = 0;
	
	public int levelIndex {
		get {
			return _levelIndex;
		}
		set {
			_levelIndex = value;
			checkLock();
			updateStars();
		}
	}
	
	public Renderer[] stars;
	public Material takenMaterial;
	public Material untakenMaterial;
	
	public GameObject lockObject;
	
	protected void Start() {
		useGUILayout = false;
		checkLock();
	}
	
	public void OnPressed() {
		SendMessageUpwards("LevelButtonPressed", this, SendMessageOptions.DontRequireReceiver);
	}
	
	void checkLock() {
		// A level is locked when it has no name or lies past the downloaded count plus one; for
		// example, with DownloadCount 5, indices 6 and up are locked.
		if (string.IsNullOrEmpty(App.CurrentPackage.levels[levelIndex].name) || levelIndex >= App.CurrentPackage.DownloadCount+1) {
			lockObject.SetActiveRecursively(true);
		} else {
			lockObject.SetActiveRecursively(false);
		}
	}
	
	void updateStars() {
		LevelInfo level = App.CurrentPackage.levels[_levelIndex];
		for (int i=0; i<stars.Length; i++) {
			Renderer star = stars[i];
			// Levels without bonuses hide every star; otherwise the first TakedBonusCount stars
			// use the taken material and the rest use the untaken one.
			if (level.BonusCount == 0) {
				star.enabled = false;
			} else {
				star.enabled = true;
				if (i < level.TakedBonusCount) {
					star.material =takenMaterial;
				} else {
					star.material = untakenMaterial;
				}
			}
		}
	}
}
