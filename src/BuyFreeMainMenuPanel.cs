/*
 * Yes/no dialog: Quest sets the text and a callback and brings the panel in. Yes and No move the
 * panel manager back, then pass true or false to the callback.
 */
using System;
using UnityEngine;

public class BuyFreeMainMenuPanel : MonoBehaviour
{
    public SpriteText text;
    public UIPanel panel;

    private System.Action<bool> action;

    public static BuyFreeMainMenuPanel Find()
    {
        return (BuyFreeMainMenuPanel)FindObjectOfType(typeof(BuyFreeMainMenuPanel));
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
        // A disabled panel forgets its callback, so Yes or No without a new Quest calls nothing.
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
        UIPanelManager.instance.MoveBack();
        // Leaves without calling the callback and opens the remove-ads offer instead.
        AarkiManager.showRemoveAdsWall();
    }
}
