/*
 * Bridges Unity to the Java class com.directtap.UnityWrapper through static AndroidJavaClass
 * calls, with nested builder classes as the public entry points. Each builder collects options in
 * its own Config or flags, and on Show or Start hands them to a private static method that
 * serializes the Config and calls the matching Java method. Results come back as string arguments
 * to this component's public listener methods, which parse them and raise the static events. Awake
 * registers this GameObject's name with the wrapper so those callbacks have a target.
 */
using UnityEngine;
using System.Linq;

public class DirectTapPluginAndroid : MonoBehaviour {

	/// <summary>
	/// Optional hook that receives the parsed cause after a finish-context show failure and decides
	/// whether the app quits; when it is null the app always quits.
	/// </summary>
	public static System.Func<int,bool> isQuitOnShowNotPossible = null;

	// Environnement

	public static event System.Action onStartWaiting;

	public static event System.Action onShow;

	public static event System.Action<int> onShowNotPossible;

	public static event System.Action<int> onDismiss;

	// FullScreen

	public const int FullScreenOrientationAuto = 1;
	public const int FullScreenOrientationPortrait = 2;
	public const int FullScreenOrientationLandscape = 3;

	// Icon

	public const string IconOrientationHorizontal = "'horizontal'";
	public const string IconOrientationVertical = "'vertical'";
	
	public const string IconPositionTop = "'top'";
	public const string IconPositionBottom = "'bottom'";
	public const string IconPositionLeft = "'left'";
	public const string IconPositionRight = "'right'";
	public const string IconPositionTopLeft = "'top-left'";
	public const string IconPositionTopRight = "'top-right'";
	public const string IconPositionBottomLeft = "'bottom-left'";
	public const string IconPositionBottomRight = "'bottom-right'";

	// Banner

	public const string BannerPositionTop = "'top'";
	public const string BannerPositionBottom = "'bottom'";

	// Dismiss

	public const int ShowErrorNoApplication = 0;
	public const int ShowErrorGUI = 1;
	
	public const int ShowNoticeAppliAllInstalled = 2;
	public const int ShowNoticeNotLoaded = 3;

	/// <summary>
	/// Cause codes passed to onDismiss; 1 is also the fallback for a cause that cannot be parsed.
	/// </summary>
	public const int DismissBackButton = 0;
	public const int DismissCloseButton = 1;
	public const int DismissFinishButton = 2;
	public const int DismissOutside = 3;
	public const int DismissOpenUrl = 4;
	public const int DismissDownload = 5;

	/// <summary>
	/// Banner type codes sent to the Java side; each banner subclass fixes one, and its static
	/// Dismiss and MakeVisible reuse it.
	/// </summary>
	private const int TypeBanner = 3;
	private const int TypeLargeBanner = 4;
	private const int TypeLandscapeBanner = 5;

	// Wrapper management

	private static AndroidJavaClass directTap;
	/// <summary>
	/// Creates the Java class handle on first access and caches it in the static field, so every
	/// SDK call below shares one handle.
	/// </summary>
	private static AndroidJavaClass DirectTap {
		get {
			if(directTap == null){
				Debug.Log("DIRECTTAP_UNITY Loading DirectTap Unity wrapper");
				directTap = new AndroidJavaClass("com.directtap.UnityWrapper");
			}
			return directTap;
		}
	}

	void Awake () {
		// Registration happens only on an Android device; in the editor or on other platforms no
		// handler name is set and the object is not kept across scenes.
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			// Renaming to the type name makes the name passed to setHandlerName match this
			// GameObject.
			this.gameObject.name = this.GetType().ToString();
			SetCallbackHandler (this.gameObject.name);
			Debug.Log("DIRECTTAP_UNITY Wrapper sends message to " + this.gameObject.name);
			DontDestroyOnLoad(this);
		}
	}

	private static void SetCallbackHandler(string handlerName){
		DirectTap.CallStatic("setHandlerName", handlerName);
	}

 	// SDK services

 	private static void Start(string applicationCode, Config config, bool testMode) {
		// A null config sends null, while a Config whose fields are all at their defaults sends
		// the empty string that ConvertToJSON returns; testMode goes as a separate argument, not
		// inside the JSON.
		string jsonConfig = null;
		if (config != null) {
			jsonConfig = config.ConvertToJSON(); 
		}
		DirectTap.CallStatic("start", applicationCode, jsonConfig, testMode);
 	}

 	private static void ShowFullScreen(bool useListener, bool noWait) {
 		DirectTap.CallStatic("showFullScreen", useListener, noWait);
 	}

 	private static void ShowFinishScreen(bool useListener, bool noWait) {
 		DirectTap.CallStatic("showFinishScreen", useListener, noWait);
 	}

 	/// <summary>
 	/// FullScreen.Dismiss passes false and FinishScreen.Dismiss passes true, so the same Java
 	/// method closes either screen.
 	/// </summary>
 	private static void DismissFullScreen(bool onFinish) {
 		DirectTap.CallStatic("dismissFullScreen", onFinish);
 	}

 	private static void ShowIcon (Config config) {
		string jsonConfig = null;
		if (config != null) {
			jsonConfig = config.ConvertToJSON(); 
		}
 		DirectTap.CallStatic("showIcon", jsonConfig);
 	}

 	private static void DismissIcon () {
 		DirectTap.CallStatic("dismissIcon");
 	}

 	private static void MakeIconVisible (bool visible) {
 		DirectTap.CallStatic("makeIconVisible", visible);
 	}

 	private static void ShowBanner(int typeBanner, Config config) {
		string jsonConfig = null;
		if (config != null) {
			jsonConfig = config.ConvertToJSON(); 
		}
		DirectTap.CallStatic("showBanner", typeBanner, jsonConfig);
 	}

	private static void DismissBanner(int typeBanner) {
		DirectTap.CallStatic("dismissBanner", typeBanner);
	}
	
	private static void MakeBannerVisible (int typeBanner, bool visible) {
		DirectTap.CallStatic("makeBannerVisible", typeBanner, visible);
	}

 	// Listeners interface
 	public void DirectTapListenerOnStartWaiting() {
 		// The event is raised only when it has subscribers; with none, this callback does nothing.
 		if (onStartWaiting != null){
 			onStartWaiting();
 		}
 	}

 	public void DirectTapListenerOnShow() {
 		if (onShow != null){
 			onShow();
 		}
 	}

	/// <summary>
	/// Reports the failure the same way as DirectTapListenerOnShowNotPossible, then quits unless
	/// isQuitOnShowNotPossible returns false. Example: for cause "2" with a hook that returns false
	/// for 2, onShowNotPossible(2) is raised and the app keeps running; with no hook set, the same
	/// cause quits.
	/// </summary>
	public void DirectTapListenerOnShowNotPossibleOnFinish(string cause) {
		Debug.Log("DIRECTTAP_UNITY Wrapper called onShowNotPossible in finish context : cause [" + cause + "]");
		if (onShowNotPossible != null){
			try {
				// Convert.ToInt32 turns a null string into 0; a non-numeric or out-of-range cause
				// lands in the catch and is reported as ShowErrorNoApplication.
				onShowNotPossible(System.Convert.ToInt32(cause));
			} catch (System.Exception e) when (e is System.FormatException || e is System.OverflowException) {
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
				onShowNotPossible(ShowErrorNoApplication);
			}
		}
		// Quitting is the default: isQuit stays true when no hook is set, when the cause fails to
		// parse, or when the hook throws, because the catch below swallows every exception.
		bool isQuit = true;
		if (isQuitOnShowNotPossible != null)
		{
			try
			{
				isQuit = isQuitOnShowNotPossible(System.Convert.ToInt32(cause));
			}catch
			{
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
			}
		}
		if(isQuit)
		{
			Application.Quit();
		}
 	}

	/// <summary>
	/// Parses the cause and raises onShowNotPossible, falling back to ShowErrorNoApplication;
	/// unlike the finish variant, it never quits.
	/// </summary>
	public void DirectTapListenerOnShowNotPossible(string cause) {
		if (onShowNotPossible != null){
			try {
				onShowNotPossible(System.Convert.ToInt32(cause));
			} catch (System.Exception e) when (e is System.FormatException || e is System.OverflowException) {
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
				onShowNotPossible(ShowErrorNoApplication);
			}
		}
 	}

	/// <summary>
	/// For a cause such as "abc", or a number beyond int range, subscribers receive
	/// DismissCloseButton.
	/// </summary>
	public void DirectTapListenerOnDismiss(string cause) {
		if (onDismiss != null){
			try {
				onDismiss(System.Convert.ToInt32(cause));
			} catch (System.Exception e) when (e is System.FormatException || e is System.OverflowException) {
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
				onDismiss(DismissCloseButton);
			}
		}
 	}

	// SDK components as internal classes
	
	public class Starter {
		private string						applicationCode = null;

 		/// <summary>
 		/// Each Starter owns a fresh Config, so options set on one instance never reach another;
 		/// every setter returns this so that calls chain up to Start.
 		/// </summary>
 		private Config configuration 	= new Config();
 		private bool testMode			= false;
		
		public Starter (string applicationCode) {
			this.applicationCode = applicationCode;
		}

		/// <summary>
		/// Values other than 1, 2 or 3 are stored but left out of the JSON; if such a value is the
		/// only one set, ConvertToJSON yields {}.
		/// </summary>
		public Starter SetFullScreenOrientation(int fullScreenOrientation) {
			this.configuration.fullScreenOrientation = fullScreenOrientation;
			return this;
		}

		public Starter SetIconOrientation(string iconOrientation) {
			this.configuration.iconOrientation = iconOrientation;
			return this;
		}

		public Starter SetIconPosition(string iconPosition) {
			this.configuration.iconPosition = iconPosition;
			return this;
		}

		public Starter SetIconSize(int iconSize) {
			this.configuration.iconSize = iconSize;
			return this;
		}

		public Starter SetIconNumber(int iconNumber) {
			this.configuration.iconNumber = iconNumber;
			return this;
		}

 		public Starter SetTestMode(bool testMode) {
 			this.testMode = testMode;
 			return this;
 		}

		/// <summary>
		/// The Config is never null here, so an untouched Starter sends an empty config string
		/// rather than null.
		/// </summary>
		public void Start() {
			DirectTapPluginAndroid.Start(this.applicationCode, this.configuration, this.testMode);
		}
	}

	/// <summary>
	/// Builder for the full-screen ad; both flags default to false and go straight to
	/// showFullScreen, and Dismiss is static, so it needs no instance.
	/// </summary>
	public class FullScreen {

 		private bool useListener	= false;
 		private bool noWait 		= false;
		
		public FullScreen () {}

		public FullScreen SetUseListener (bool useListener) {
			this.useListener = useListener;
			return this;
		}

		public FullScreen SetNoWait (bool noWait) {
			this.noWait = noWait;
			return this;
		}

		public void Show() {
			DirectTapPluginAndroid.ShowFullScreen(this.useListener, this.noWait);
		}

		public static void Dismiss () {
			DirectTapPluginAndroid.DismissFullScreen(false);
		}

	}

	/// <summary>
	/// Mirrors FullScreen but calls showFinishScreen; its Dismiss uses the shared dismiss method
	/// with onFinish true.
	/// </summary>
	public class FinishScreen {

 		private bool useListener	= false;
 		private bool noWait 		= false;

		public FinishScreen () {}

		public FinishScreen SetUseListener (bool useListener) {
			this.useListener = useListener;
			return this;
		}

		public FinishScreen SetNoWait (bool noWait) {
			this.noWait = noWait;
			return this;
		}

		public void Show() {
			DirectTapPluginAndroid.ShowFinishScreen(this.useListener, this.noWait);
		}

		public static void Dismiss () {
			DirectTapPluginAndroid.DismissFullScreen(true);
		}
	}
	
	/// <summary>
	/// Only icon options can be set on this Config, so the JSON sent to showIcon carries no
	/// full-screen or banner keys; Dismiss and MakeVisible are static and act without an instance.
	/// </summary>
	public class Icon {

 		private Config configuration = new Config();

		public Icon() {}

		public Icon SetIconOrientation(string iconOrientation) {
			this.configuration.iconOrientation = iconOrientation;
			return this;
		}

		public Icon SetIconPosition(string iconPosition) {
			this.configuration.iconPosition = iconPosition;
			return this;
		}

		public Icon SetIconSize(int iconSize) {
			this.configuration.iconSize = iconSize;
			return this;
		}

		public Icon SetIconNumber(int iconNumber) {
			this.configuration.iconNumber = iconNumber;
			return this;
		}

 		public void Show() {
 			DirectTapPluginAndroid.ShowIcon(this.configuration);
 		}

 		public static void Dismiss () {
 			DirectTapPluginAndroid.DismissIcon();
 		}

 		public static void MakeVisible(bool visible) {
 			DirectTapPluginAndroid.MakeIconVisible(visible);
		}
	}
	
	/// <summary>
	/// The subclass constructor overwrites the field's TypeBanner initializer; setters return
	/// BannerBase, so a chain ends on the base type, where Show is defined.
	/// </summary>
	public abstract class BannerBase {

 		private Config configuration 	= new Config();
 		private int typeBanner			= DirectTapPluginAndroid.TypeBanner;

		public BannerBase(int typeBanner) {
			this.typeBanner = typeBanner;
		}

		public BannerBase SetBannerFitScreenWidth(bool bannerFitScreenWidth) {
			this.configuration.bannerFitScreenWidth = bannerFitScreenWidth;
			return this;
		}

		/// <summary>
		/// The position is not checked against the BannerPosition constants; any non-null string is
		/// written verbatim.
		/// </summary>
		public BannerBase SetBannerPosition(string bannerPosition) {
			this.configuration.bannerPosition = bannerPosition;
			return this;
		}

		public void Show() {
			DirectTapPluginAndroid.ShowBanner(this.typeBanner, this.configuration);
		}
	}

	/// <summary>
	/// Standard banner, type 3; its static Dismiss and MakeVisible target that type whether or not
	/// an instance was shown.
	/// </summary>
	public class Banner : BannerBase {
		public Banner() : base(DirectTapPluginAndroid.TypeBanner) {}

 		public static void Dismiss () {
 			DirectTapPluginAndroid.DismissBanner(DirectTapPluginAndroid.TypeBanner);
 		}

 		public static void MakeVisible(bool visible) {
 			DirectTapPluginAndroid.MakeBannerVisible(DirectTapPluginAndroid.TypeBanner, visible);
		}
	}

	public class LargeBanner : BannerBase {
		public LargeBanner() : base(DirectTapPluginAndroid.TypeLargeBanner) {}
		
 		public static void Dismiss () {
 			DirectTapPluginAndroid.DismissBanner(DirectTapPluginAndroid.TypeLargeBanner);
 		}
		
		public static void MakeVisible(bool visible) {
 			DirectTapPluginAndroid.MakeBannerVisible(DirectTapPluginAndroid.TypeLargeBanner, visible);
		}
	}

	public class LandscapeBanner : BannerBase {
		public LandscapeBanner() : base(DirectTapPluginAndroid.TypeLandscapeBanner) {}
		
 		public static void Dismiss () {
 			DirectTapPluginAndroid.DismissBanner(DirectTapPluginAndroid.TypeLandscapeBanner);
 		}
		
		public static void MakeVisible(bool visible) {
 			DirectTapPluginAndroid.MakeBannerVisible(DirectTapPluginAndroid.TypeLandscapeBanner, visible);
		}
	}

	// Configuration
	protected class Config {
		protected const string JsonKeyFullScreenOrientation = "'fullscreenOrientation'";
		protected const string JsonKeyIconOrientation = "'iconOrientation'";
		protected const string JsonKeyIconPosition = "'iconPosition'";
		protected const string JsonKeyIconSize = "'iconSize'";
		protected const string JsonKeyIconNumber = "'iconNumber'";
		protected const string JsonKeyBannerPosition = "'bannerPosition'";
		protected const string JsonKeyBannerFitScreenWidth = "'bannerFitScreenWidth'";

		/// <summary>
		/// Zero, null and false mean unset, and ConvertToJSON leaves any such field out.
		/// </summary>
		public int fullScreenOrientation 	= 0;
		public string iconOrientation 		= null;
		public string iconPosition 			= null;
		public int iconNumber 				= 0;
		public int iconSize 				= 0;
		public string bannerPosition		= null;
		public bool bannerFitScreenWidth 	= false;

		/// <summary>
		/// Builds a brace-wrapped key:value list from the fields that are set. Example:
		/// iconPosition 'top' with iconSize 50 gives {'iconPosition':'top', 'iconSize':50}; the
		/// position follows the brace directly, and the size is added after a comma.
		/// </summary>
		public string ConvertToJSON() {
			string jsonConfig = string.Empty;
			// When every field is unset, the result is an empty string, not {}.
			if (this.fullScreenOrientation != 0 || iconOrientation != null || iconPosition != null ||
			    iconNumber != 0 || iconSize != 0 || bannerPosition != null || bannerFitScreenWidth) {
				jsonConfig += "{";
				if (this.fullScreenOrientation == FullScreenOrientationAuto ||
				    this.fullScreenOrientation == FullScreenOrientationPortrait ||
				    this.fullScreenOrientation == FullScreenOrientationLandscape) {
					jsonConfig += JsonKeyFullScreenOrientation + ":" + this.fullScreenOrientation;
				}
				if (this.iconOrientation != null) {
					if (this.iconOrientation.Equals(IconOrientationHorizontal) ||
					    this.iconOrientation.Equals(IconOrientationVertical)) {
						// A length above 1 means something already follows the opening brace, so a
						// comma is needed; the first entry accepted gets none.
						jsonConfig += (jsonConfig.Length > 1? ", " : string.Empty) +
							JsonKeyIconOrientation + ":" + this.iconOrientation;
					}
				}
				if (this.iconPosition != null) {
					string[] iconPositions = { IconPositionTop,
						IconPositionBottom,
						IconPositionLeft,
						IconPositionRight,
						IconPositionTopLeft,
						IconPositionTopRight,
						IconPositionBottomLeft,
						IconPositionBottomRight};
					// Contains is the LINQ extension on the array; a position that is not listed
					// is skipped silently.
					if (iconPositions.Contains(this.iconPosition)) {
						jsonConfig += (jsonConfig.Length > 1? ", " : string.Empty) +
							JsonKeyIconPosition + ":" + this.iconPosition;
					}
				}
				if (this.iconNumber != 0) {
					jsonConfig += (jsonConfig.Length > 1? ", " : string.Empty) +
						JsonKeyIconNumber + ":" + this.iconNumber;
				}
				if (this.iconSize != 0) {
					jsonConfig += (jsonConfig.Length > 1? ", " : string.Empty) +
						JsonKeyIconSize + ":" + this.iconSize;
				}

				if (this.bannerPosition != null) {
					jsonConfig += (jsonConfig.Length > 1? ", " : string.Empty) +
						JsonKeyBannerPosition + ":" + this.bannerPosition;
				}
				if (this.bannerFitScreenWidth) {
					// The flag is written as the quoted string 'true' rather than a bare boolean,
					// and only when it is set.
					jsonConfig += (jsonConfig.Length > 1? ", " : string.Empty) +
						JsonKeyBannerFitScreenWidth + ":'true'";
				}
				jsonConfig += "}";
			}
			return jsonConfig;
		}
	}
}
