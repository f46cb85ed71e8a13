/*
 * A two-choice dialog found in the scene by type. Quest shows the question, stores the callback
 * and brings the panel in. Yes or No moves the panel back, then calls the callback with true or
 * false. Disabling the component drops the callback, so an answer after that calls nothing.
 */
using UnityEngine;

public class YesNoPanel : MonoBehaviour {
	
	public SpriteText text;
	public UIPanel panel;
	
	private System.Action<bool> action;
	
	public static YesNoPanel Find() {
		return (YesNoPanel)FindObjectOfType(typeof(YesNoPanel));
	}
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
	}
	
	public void Quest(string text, System.Action<bool> action) {
        this.text.Text = text;
        this.action = action;
		UIPanelManager.instance.BringIn(panel);
	}
	
	protected void OnDisable() {
		action = null;
	}
	
	public void Yes() {
		UIPanelManager.instance.MoveBack();
		if(action != null)
			action(true);
	}
	
	public void No() {
		UIPanelManager.instance.MoveBack();
		if(action != null)
			action(false);
	}
}
