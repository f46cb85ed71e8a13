/*
 * Shows the product's packages as pages of four buttons in a 2×2 grid, with previous and next
 * paging. Each enable and page change destroys the old buttons, clones the template into the grid,
 * sets each button's index and label, and updates the paging buttons. It then sends
 * OnButtonChanged so a listener such as XPPanel can refocus. A pressed package becomes App's
 * current package, and the levels panel is brought in.
 */
using UnityEngine;

public class PackagesController : MonoBehaviour {
	
	public UIButton nextButton;
	public UIButton prevButton;
	
	public UIButton packageButtonSource;
	
	private int page;
	
	const int cols = 2;
	const int rows = 2;
	const int cells = cols*rows;
	
	private int pagesCount {
		get {
			// Multiplying by 1f forces float division before rounding up; e.g. 5 packages give
			// 1.25, so 2 pages, and 0 packages give 0 pages.
			return Mathf.CeilToInt(1f*ProductInfo.Instance.packages.Length/cells);
		}
	}
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
	}
	
	// Update is called once per frame
	protected void Update () {
	
	}
	
	protected void OnEnable() {
		Invoke("updatePackagesButtons", .1f);
	}
	
	protected void OnDisable() {

	}
	
	private void updatePackagesButtons() {
		foreach(var previous in GetComponentsInChildren<PackageButton>()) {
			// Destroy is deferred to the end of the frame, so the old buttons still exist while
			// the new ones are created.
			Destroy(previous.gameObject);
		}
	
		prevButton.controlIsEnabled = (page > 0);
		
		// With 0 packages pagesCount is 0, so next stays disabled on page 0.
		nextButton.controlIsEnabled = (page < pagesCount - 1);
		
		// The loop stops at the last package or after four cells; e.g. page 1 with 6 packages
		// creates only indices 4 and 5.
		for(int i = 0; page*cells + i < ProductInfo.Instance.packages.Length && i < cells; i++) {
			int col = i%cols;
			int row = i/cols;
			var packageButton = (UIButton)Instantiate(packageButtonSource);
			packageButton.transform.parent = transform;
			// Cells land at x = -50 or 50 and y = 30 or -30, centred on this object; e.g. i = 3
			// gives col 1, row 1, so position (50, -30).
			packageButton.transform.localPosition = new Vector3(-100f/2 + col*100, 60f/2 - row*60, 0);
			var packageButtonController = packageButton.GetComponent<PackageButton>();
			packageButtonController.packageIndex = page*cells + i;
			// Labels are 1-based: index 0 shows as Pack 1.
			packageButton.Text = "Pack " + (packageButtonController.packageIndex + 1);
		}
		gameObject.SendMessage("OnButtonChanged", SendMessageOptions.DontRequireReceiver);
	}
	
	protected void PackageButtonPressed(PackageButton button) {
		print("Package button pressed " + button.packageIndex);
		
        App.CurrentPackageIndex = button.packageIndex;
        UIPanelManager.instance.BringIn("Levels");
	}
	
	protected void Next() {
		// Next and Prev keep page within 0 to pagesCount - 1 and rebuild only when the page
		// actually changes.
		if(page < pagesCount - 1) {
			page++;
			updatePackagesButtons();
		}
	}
	
	protected void Prev() {
		if(page > 0) {
			page--;
			updatePackagesButtons();
		}
	}
}
