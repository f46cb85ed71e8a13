/*
 * A full-screen house-ad panel. Show hides the AdMob banner, marks a full ad as showing, fills in
 * the item's title and image, and brings the panel in. Each exit clears that mark, restores the
 * banner and moves the panel back. Open marks the item clicked and opens its link, NoThanks just
 * marks it clicked, and Cancel marks it clicked only after repeated cancels.
 */
using UnityEngine;

public class UIAd : MonoBehaviour {
	
	public UIPanelBase panel;
	
	public AdItem item;
	
	public SpriteText title;
	
	public Renderer image;
	
	public void Show(AdItem item) {
        AndroidAdMob.HideAds(true);
        AndroidAdMob.isFullAdShowing = true;
		this.item = item;
		title.Text = item.title;
		// Assigning through material gives this renderer its own material instance, so other
		// renderers sharing the material keep their texture.
		image.material.mainTexture = item.image;
		UIPanelManager.instance.BringIn(panel);
	}
	void Start() {
	}
	
	private void Open() {
        AndroidAdMob.isFullAdShowing = false;
		item.Clicked = true;
		Application.OpenURL(item.linkUrl);
        AndroidAdMob.HideAds(false);
		UIPanelManager.instance.MoveBack();
	}
	
	private void NoThanks() {
        AndroidAdMob.isFullAdShowing = false;
        AndroidAdMob.HideAds(false);
		item.Clicked = true;
	    UIPanelManager.instance.MoveBack();
	}
	
	private void Cancel() {
        AndroidAdMob.isFullAdShowing = false;
        AndroidAdMob.HideAds(false);
        // Cancels are counted per item id in PlayerPrefs: counts 0 to 2 are incremented and
        // stored, and a stored 3 marks the item clicked instead, so the fourth cancel retires it.
        int noClick = PlayerPrefs.GetInt("AdNoClick" + item.id, 0);
        print("cancel no. = " + noClick);
        if (noClick == 3)
        {
            print("change adNoCLick");
            item.Clicked = true;
        }
        else
        {
            noClick++;
            PlayerPrefs.SetInt("AdNoClick" + item.id, noClick);
        }
	    UIPanelManager.instance.MoveBack();
	}
	
}
