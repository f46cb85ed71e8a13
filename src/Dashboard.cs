/*
 * Shows the running time and points on a dashboard mesh through two coroutines that poll
 * Controller.sharedController until it is gone: time every 0.1 s and points every 0.5 s. Text is
 * refreshed only while the construction renderer is visible. For an already passed level, the
 * points line also shows the difference from the stored points, such as (+12) or (-5).
 */
using UnityEngine;
using System.Collections;


public class Dashboard : MonoBehaviour
{
	public float time = 0;
	public float points = 0;
	public Renderer construction;
	public TextMesh timeValueText;
	public TextMesh pointsValueText;
	public TextMesh deltaText;	
	
	protected void Start()
    {
        useGUILayout = false;
		
		StartCoroutine(updateValues());
		StartCoroutine(updatePoints());

    }
	
	IEnumerator updateValues() {
	    while (Controller.sharedController) {
			if (construction.isVisible) {
				timeValueText.text = string.Format("{0:0.0}", Controller.sharedController.distanceTime);
			}

            yield return new WaitForSeconds(0.1f);
	    }
	}
	
	IEnumerator updatePoints() {
		// The stored points and passed flag are read once when the coroutine starts, so saves made
		// during play do not move the baseline.
		int oldPoints = App.CurrentLevel.Points;       
        bool passed = App.CurrentLevel.Passed;       
		deltaText.text = string.Empty;
		
	    while (Controller.sharedController) {
			if (construction.isVisible) {
				float points = Controller.sharedController.Points;
				pointsValueText.text = string.Format("{0:0}", points);
				
                if (passed)
	            {
					float delta = points - oldPoints;
					string sign = "+";
					if (delta < 0)
	                {
						sign = "-";
					}

					// The sign is written separately and the magnitude rounded, so a delta of -4.6
					// prints as (-5).
					delta = Mathf.Abs(delta);
					deltaText.text = string.Format("({0}{1:0})", sign, delta);
				}
			}

			yield return new WaitForSeconds(0.5f);
        }
	}	
}
