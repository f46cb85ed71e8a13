// Stand-in for the EZ GUI library: sprites, text and controls. Nothing is drawn; the state the game reads and
// sets is kept, and a tapped or pressed control calls its method the way EZ GUI does.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG, RELEASE_OFF }

	public INPUT_EVENT evt;
}

public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD { }

	public Color color = Color.white;

	public virtual void SetColor(Color c)
	{
		color = c;
	}
}

public class SpriteFont
{
	public readonly TextAsset fontDef;

	public SpriteFont(TextAsset fntFile)
	{
		fontDef = fntFile;
	}
}

public class SpriteText : SpriteRoot
{
	public SpriteFont spriteFont;
	public Material fontMaterial;

	[SerializeField] string m_text = "";

	public string Text
	{
		get { return m_text; }
		set { m_text = value ?? ""; }
	}

	public void SetFont(SpriteFont font, Material fontMat)
	{
		spriteFont = font;
		fontMaterial = fontMat;
	}
}

public class AutoSpriteControlBase : SpriteRoot
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public SpriteText spriteText;

	[SerializeField] string m_text = "";
	[SerializeField] bool m_controlIsEnabled = true;

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : m_text; }
		set
		{
			m_text = value ?? "";
			if (spriteText != null)
				spriteText.Text = m_text;
		}
	}

	public bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
	}

	public virtual void OnInput(POINTER_INFO ptr)
	{
		if (Accepts(ptr) && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
	}

	/// A tap or press on the enabled, live control.
	protected bool Accepts(POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP && ptr.evt != POINTER_INFO.INPUT_EVENT.PRESS)
			return false;
		return enabled && gameObject.activeInHierarchy && m_controlIsEnabled;
	}
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public void SetControlState(CONTROL_STATE s)
	{
		controlIsEnabled = s != CONTROL_STATE.DISABLED;
	}
}

/// A button that changes the page of the panel manager when tapped, after calling its method like any button (the
/// change hides the button's own panel).
public class UIBtnChangePanel : UIButton
{
	public enum CHANGE_TYPE { BRING_IN, MOVE_BACK }

	public CHANGE_TYPE changeType;
	public string panel = "";

	public override void OnInput(POINTER_INFO ptr)
	{
		if (!Accepts(ptr))
			return;
		base.OnInput(ptr);
		Invoke("ChangePanel", 0f);
	}

	void ChangePanel()
	{
		if (changeType == CHANGE_TYPE.MOVE_BACK)
			UIPanelManager.instance.MoveBack();
		else
			UIPanelManager.instance.BringIn(panel);
	}
}

public class UIProgressBar : AutoSpriteControlBase
{
	[SerializeField] float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}
