/*
 * Records the press, then opens a fixed Facebook page through Application.OpenURL.
 */
using UnityEngine;

public class FaceBookButton : MonoBehaviour
{
    public void Execute()
    {
        GoogleAnaylitcs.trackButtonEvent("FB button", "0");
        Application.OpenURL("http://m.facebook.com/Quaravo?v=feed");
    }
}
