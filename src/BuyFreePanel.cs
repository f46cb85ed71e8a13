/*
 * Yes/no dialog flow: Quest sets the text and callback and brings the panel in. Yes and No move
 * back and then report true or false. Disabling the panel drops the callback.
 */
using UnityEngine;
using System;

public class BuyFreePanel : MonoBehaviour
{
    public SpriteText text;
    public UIPanel panel;

    private System.Action<bool> action;

    public static BuyFreePanel Find()
    {
        return (BuyFreePanel)FindObjectOfType(typeof(BuyFreePanel));
    }

    protected void Start()
    {
        useGUILayout = false;
    }

    public void Quest(string text, System.Action<bool> action)
    {
        this.text.Text = text;
        this.action = action;
        UIPanelManager.instance.BringIn(this.panel);
    }

    protected void OnDisable()
    {
        action = null;
    }
    public void Yes()
    {
        UIPanelManager.instance.MoveBack();
        if (action != null)
        {
            action(true);
        }
    }
    public void No()
    {
        UIPanelManager.instance.MoveBack();
        if (action != null)
        {
            action(false);
        }
    }

    public void Execute()
    {
        // Closes the panel without calling the callback.
        UIPanelManager.instance.MoveBack();
    }
}
