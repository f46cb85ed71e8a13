/*
 * A single-button modal dialog found in the scene by type. Show sets the message and button label,
 * stores the callback, brings the panel in and freezes time. ButtonPressed unfreezes time, moves
 * the panel back and only then runs the callback.
 */
using System;
using UnityEngine;

public class MessageBox : MonoBehaviour {
	
	public SpriteText text;
	public UIButton button;
	public UIPanel panel;
	
	private Action action;
	
	public static MessageBox Find() {
		return (MessageBox)FindObjectOfType(typeof(MessageBox));
	}
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
	}
	
	public void Show(string text, string buttonTitle, Action handler) {
        this.text.Text = text;
        button.Text = buttonTitle;
        action = handler;
		UIPanelManager.instance.BringInImmediate(panel);
		// A time scale of 0 pauses time-driven gameplay until ButtonPressed sets it back to 1.
		Time.timeScale = 0;	
	}
	
	protected void OnDisable() {
		action = null;
	}
	
	public void ButtonPressed() {
		Time.timeScale = 1;	
		UIPanelManager.instance.MoveBack();
		// Time and the panel are restored before the handler runs, so the handler can open another
		// dialog.
		if(action != null)
			action();
	}
}
