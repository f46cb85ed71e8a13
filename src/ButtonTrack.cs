/*
 * Reports a button press to analytics under the GameObject's name, plus page views for known menu
 * names.
 */
using UnityEngine;

public class ButtonTrack : MonoBehaviour 
{

    public void Execute()
    {
		string name = this.gameObject.name;
        print("name is  " + name);

        GoogleAnaylitcs.trackButtonEvent(name + " button", "0");
		// The checks are independent, case-sensitive substring tests, so a name containing both
		// "Options" and "Info" sends two page views.
		if(name.Contains("Options"))
		{
			GoogleAnaylitcs.pageView("/MainMenu/Options");
			print("pageTrack Options");
		}
		
		if(name.Contains("GetMoreGames"))
		{
			GoogleAnaylitcs.pageView("/MainMenu/QUARORIO");
			print("pageTrack QUARORIO");
		}
		
		if (name.Contains("Scores"))
		{
			GoogleAnaylitcs.pageView("/MainMenu/Scores");
			print("pageTrack Scores");
		}       
		
		if (name.Contains("Info"))
		{
			GoogleAnaylitcs.pageView("/MainMenu/Info");
			print("pageTrack Info");
		}
    }
}
