/*
 * Shows DirectTap Android icon ads: the constructor starts the plugin with six icons at the top,
 * and show and hide toggle them.
 */
using UnityEngine;


public class DirectTapBanner : AdBanner
{
	
	public DirectTapBanner()
	{
		new DirectTapPluginAndroid.Starter("YOUR_DIRECTTAP_APP_KEY").SetIconPosition(DirectTapPluginAndroid.IconPositionTop)
			.SetIconNumber(6).Start();
	}
	
	public override void show()
	{
		new DirectTapPluginAndroid.Icon().Show();
	}
	
	public override void hide()
	{
		DirectTapPluginAndroid.Icon.Dismiss();
	}
}
