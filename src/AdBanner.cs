/// <summary>
/// Base for ad banners; show and hide do nothing unless overridden.
/// </summary>
public class AdBanner {

	protected string bannerID = string.Empty;
	protected bool isShown = false;
	
	public virtual void show() {}
	
	public virtual void hide() {}
}
