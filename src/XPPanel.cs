/*
 * Provides keyboard and gamepad focus for the controls under this object, and destroys itself
 * unless the device model contains R800 or Z1i. It collects every enabled, interactive control,
 * sorts them top to bottom then left to right, and moves one highlight forward or back with the
 * arrow keys, wrapping at the ends. Return or joystick button 0 sends a press to the highlighted
 * control. OnEnable and OnButtonChanged, which a panel sends after rebuilding its buttons, re-run
 * selection so the highlight sits on a live control.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XPPanel : MonoBehaviour {
	
	/// <summary>
	/// The highlighted control, or null; selectButton gives the previous control its normal colour
	/// back before replacing it.
	/// </summary>
	public AutoSpriteControlBase current;
	public AudioClip selectClip;
	
	// Use this for initialization
	protected void Start () {
        if(!SystemInfo.deviceModel.Contains("R800")&&!SystemInfo.deviceModel.Contains("Z1i")){
            Destroy(this);
            return;
        }
        focusNext(compareTransformXY);
	}
	
	protected void OnEnable() {
		 // After half a second the current control is reselected: selectCurrent nulls current
		 // first, so selectButton only reapplies the red highlight, with no recolouring and no
		 // sound.
		 Invoke("selectCurrent", .5f);
	}
	
	protected void OnButtonChanged() {
		// With current cleared, focusNext picks the first control in sort order, and the old
		// buttons, which are being destroyed, are not recoloured.
		current = null;
		focusNext(compareTransformXY);
	}
	
	private void selectCurrent() {
		var temp = current;
		current = null;
		selectButton(temp);
	}
	
	protected void Update() {
		// Right and Down both step forward, and Left and Up both step back; each key is checked
		// separately, so two keys in one frame move twice.
		if(Input.GetKeyDown(KeyCode.RightArrow)) {
			focusNext(compareTransformXY);
		}
		
		if(Input.GetKeyDown(KeyCode.DownArrow)) {
			focusNext(compareTransformXY);
		}
		
		if(Input.GetKeyDown(KeyCode.LeftArrow)) {
			focusNext(compareTransformXYMinus);
		}
		
		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			focusNext(compareTransformXYMinus);
		}
		
		if(current) {
		
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0")) {
				print("activate");
				current.OnInput(new POINTER_INFO() { evt = POINTER_INFO.INPUT_EVENT.PRESS });
			}
		}
	}
	
	private int compareTransformXY(Transform a, Transform b) {
		var xy1 = a.position;
		var xy2 = b.position;
		
		// Negated so that higher y sorts first; equal y falls back to smaller x first. E.g. (-50,
		// 30), (50, 30), (-50, -30) sort in that order.
		int diff = -xy1.y.CompareTo(xy2.y);
		
		// A row is decided by exact float equality, so controls in one visual row need identical y
		// to be ordered left to right.
		if(diff == 0) {
			diff = xy1.x.CompareTo(xy2.x);
		}
	
		return diff;
	}
	
	private int compareTransformXYMinus(Transform a, Transform b) {
		// Reversing the sort makes getItemAfter step backward, including the wrap from the first
		// control to the last.
		return -compareTransformXY(a, b);
	}
	
	protected void focusNext(Comparison<Transform> comparison) {

        List<Transform> arr = new List<Transform>();
		foreach(var button in GetComponentsInChildren<AutoSpriteControlBase>()) {
			// Controls that are disabled, or whose controlIsEnabled is false such as a greyed
			// paging button, are never focused.
			if(button.enabled && button.controlIsEnabled)
				arr.Add(button.transform);
        }
        
        arr.Sort(comparison);

		Transform item = null;
		// Unity's bool test on objects also treats a destroyed current as absent, which restarts
		// focus at the first control.
		if(current)
			item = current.transform;

        Transform next = getItemAfter(arr, item);
        if(next)
            selectButton(next.GetComponent<AutoSpriteControlBase>());
    }
	
	private Transform getItemAfter(List<Transform> list, Transform item) {
		if(list.Count == 0)
			return null;
		
		if(item == null)
			return list[0];
		
		int index = list.IndexOf(item);
		
		// A current control missing from the list, such as one just disabled, or the last control
		// both wrap to the first.
		if(index == -1 || index == list.Count - 1)
			return list[0];
		
		return list[index + 1];
	}
	
	private void selectButton(AutoSpriteControlBase button) {

        bool wasCurrent = false;
        if (current)
        {
            wasCurrent = true;
            // The normal, unselected colour, built from byte components scaled to the 0..1 range.
            Color normal = new Color(0xd3/(float)0xff, 0x81/(float)0xff, 0x28/(float)0xff);
            current.SetColor(normal);
            if (current.spriteText)
                current.spriteText.SetColor(normal);
        }
        current = button;
        if (current)
        {
            print("select" + button.gameObject.name);
            current.SetColor(Color.red);
            if (current.spriteText)
                current.spriteText.SetColor(Color.red);
            // The select sound plays only when focus passes from one control to another, not on a
            // first selection.
            if(wasCurrent)
                Effects.PlayClipAtPoint(selectClip, Vector3.zero);
        }
	}
}
