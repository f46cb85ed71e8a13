/*
 * At start, replaces the text of every SpriteText, UIButton and TextMesh under this object with
 * Strings' entry for that text, using the current text as the lookup key. SpriteTexts also get the
 * localized font and material. The component then removes itself.
 */
using UnityEngine;

public class Localized : MonoBehaviour {

	// Use this for initialization
	protected void Start () {
	    foreach(var sprite in gameObject.GetComponentsInChildren<SpriteText>()) {
			sprite.SetFont(Strings.GetFont(), Strings.GetFontMaterial());
			sprite.Text = Strings.Get(sprite.Text);	
        }
		
		foreach(var sprite in gameObject.GetComponentsInChildren<UIButton>())
			sprite.Text = Strings.Get(sprite.Text);
		
		foreach(var textMesh in gameObject.GetComponentsInChildren<TextMesh>())
			textMesh.text = Strings.Get(textMesh.text);
		
        Destroy(this); // don't need it anymore
	}
}
