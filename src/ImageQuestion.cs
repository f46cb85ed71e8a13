using UnityEngine;

/// <summary>
/// Shows a modal yes/no question with an image and freezes time until it is answered. Yes and No
/// restore timeScale and pass true or false to the stored callback, which is cleared when the panel
/// is disabled.
/// </summary>
public class ImageQuestion : MonoBehaviour {
	public SpriteText text;

	public UIPanel panel;
	public Renderer image;
	
	System.Action<bool> action;
	
	public static ImageQuestion Find() {
		return (ImageQuestion) GameObject.FindObjectOfType(typeof(ImageQuestion));
	}
	
	protected void Start() {
		useGUILayout = false;
	}
	
	public void Quest(string text, Texture texture, System.Action<bool> action) {
		print ("image question");
		this.text.Text = text;
		this.action = action;
		
		image.material.mainTexture = texture;

		UIPanelManager.instance.BringInImmediate(panel);
		Time.timeScale = 0;
	}
	
	protected void OnDisable() {
		action = null;
	}
	
	public void Yes() {
		Time.timeScale = 1;
		
		if (action != null) {
			action.Invoke(true);
		}
		print ("Was Yes");
	}
	
	public void No() {
		Time.timeScale = 1;
		
		if (action != null) {
			action.Invoke(false);
		}
		print ("Was No");
	}
}
