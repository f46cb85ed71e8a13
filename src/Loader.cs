using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads the level asset bundle through Unity's cache while showing its progress, then loads
/// the main scene asynchronously as a slow filler advances the bar. A help message appears after
/// five seconds unless the download finishes first. Escape quits at any time.
/// </summary>
public class Loader : MonoBehaviour {
	private const int downloadVersion = 31;
	
	public UIProgressBar bar;
	public SpriteText text;
	public SpriteText message;
	
	protected void Start() {
		Screen.sleepTimeout = 0;
		string url = ProductInfo.Instance.assetBundleUrl;
		
		StartCoroutine(loadAssets(url));
		StartCoroutine("showMessage");
		
	}

	public void QuitApp(){
		Application.Quit ();
	}
			
	
	IEnumerator showMessage() {
		message.gameObject.SetActiveRecursively(false);
		yield return new WaitForSeconds(5);
		message.gameObject.SetActiveRecursively(true);
	}
	
	IEnumerator loadAssets(string url) {
		text.Text = "Download levels...";
		// The version number keys the cache, so the stored bundle is reused only while the version
		// matches; raising downloadVersion forces a fresh download.
		var download = WWW.LoadFromCacheOrDownload (url, downloadVersion);
		
		StartCoroutine(updateUI(download));
		
		text.Text = "Download levels...";
		
		yield return download;
		// On error the coroutine stops here, leaving the error text that updateUI shows.
		if (download.error != null)
			yield break;
		
		text.Text = "Done!";
		message.gameObject.SetActiveRecursively(false);
		StopCoroutine("showMessage");
		
		AssetBundle bundle = download.assetBundle;
		AsyncOperation async = Application.LoadLevelAsync(ProductInfo.Instance.mainScene);

		StartCoroutine(openMenu(async));
		yield return async;
		
	
	}
	
	IEnumerator openMenu(AsyncOperation oper) {
		bar.Value = 0;
		text.Text = "Wait a moment, please...";
		while (!oper.isDone) {
			// Adds about 1/600 every 0.2 seconds, so the bar would take two minutes to fill; it
			// only signals activity.
			bar.Value += 0.001666667f;
			text.Text = "Wait a moment, please...";
			yield return new WaitForSeconds(0.2f);
		}
		
	}
	
	IEnumerator updateUI(WWW www) {
		// Ends silently once the download is done; if an error appears, the loop exits and the
		// error text replaces the status.
		while (www.error == null) {
			if (www.isDone)
			{
				yield break;
			}
			
			bar.Value = www.progress;
			yield return new WaitForSeconds(0.5f);
		}
		
		if (www.error != null) {
			text.Text = www.error;
		}
	}
	
	void Update(){
		if (Input.GetKey (KeyCode.Escape)) {					
			Application.Quit();	
		}
	}
}
