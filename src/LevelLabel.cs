/*
 * Sets this object's SpriteText to white and to the localised word for Level plus the one-based
 * level number, then removes this component.
 */
using UnityEngine;

public class LevelLabel : MonoBehaviour {
    protected void Start() {
        useGUILayout = false;
        SpriteText text = GetComponent<SpriteText>();
        text.SetColor(Color.white);
		GetComponent<SpriteText>().Text = string.Format("{0} {1}", Strings.Get("Level"), App.CurrentLevelIndex + 1);
		
        Destroy(this);
    }
}
