// Stand-in for the EZ GUI library: the panel manager and its panels. No transitions are drawn; bringing in a
// panel dismisses (deactivates) the current one, remembers it, and activates the new one.
using System.Collections.Generic;
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
}

public class UIPanel : UIPanelBase
{
}

public class UIPanelManager : MonoBehaviour
{
	public static UIPanelManager instance;

	UIPanelBase curPanel;
	readonly List<UIPanelBase> history = new List<UIPanelBase>();

	public UIPanelBase CurrentPanel
	{
		get { return curPanel; }
	}

	void Awake()
	{
		instance = this;
	}

	public void BringIn(string panelName)
	{
		UIPanelBase panel = FindPanel(panelName);
		if (panel != null)
			BringIn(panel);
	}

	public void BringIn(UIPanelBase panel)
	{
		if (panel == null || panel == curPanel)
			return;
		if (curPanel != null)
		{
			curPanel.gameObject.SetActiveRecursively(false);
			history.Add(curPanel);
		}
		curPanel = panel;
		panel.gameObject.SetActiveRecursively(true);
	}

	public void BringInImmediate(string panelName)
	{
		BringIn(panelName);
	}

	public void BringInImmediate(UIPanelBase panel)
	{
		BringIn(panel);
	}

	public void MoveBack()
	{
		// Panels destroyed since they were remembered are skipped.
		while (history.Count > 0 && history[history.Count - 1] == null)
			history.RemoveAt(history.Count - 1);
		if (history.Count == 0)
			return;
		UIPanelBase previous = history[history.Count - 1];
		history.RemoveAt(history.Count - 1);
		if (curPanel != null)
			curPanel.gameObject.SetActiveRecursively(false);
		curPanel = previous;
		previous.gameObject.SetActiveRecursively(true);
	}

	UIPanelBase FindPanel(string panelName)
	{
		foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>(true))
			if (panel.gameObject.name == panelName)
				return panel;
		Debug.Log("UIPanelManager: no panel named " + panelName);
		return null;
	}
}
