/*
 * Marks a full-screen overlay as showing, then opens the all-time leaderboard if the player is
 * signed in to Play Games; otherwise it only starts sign-in.
 */
using UnityEngine;

public class ShowLeaderBoard : MonoBehaviour {
    public void Execute()
    {
        FullScreenAd.isShowingFullScreenAd = true;
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.GPGLeaderboardTimeScopeAllTime);
        }
        else
        {
            PlayGameServices.authenticate();
        }
    }

}
