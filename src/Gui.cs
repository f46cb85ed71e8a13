/*
 * Keeps one persistent GUI root across scene loads and turns messenger broadcasts into panel
 * changes. A controller start shows the game panel, and a fail or finish passes its target to the
 * matching controller and brings that panel in. The main-scene message returns to the menu, and
 * notifications spawn text copies.
 */
using UnityEngine;

public class Gui : MonoBehaviour {
	public static Gui instance;
	
	public Camera guiCamera;
	
	public GuiGame guiGame;
	public ControllerFail fail;
	public ControllerFinish finish;
	
	public SpriteText textSource;
	
	/// <summary>
	/// The first instance survives scene loads; any later copy is destroyed at once, so the static
	/// reference keeps pointing at the first.
	/// </summary>
	protected void Awake() {
		if (!instance) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(this);
		} else { 
			DestroyImmediate(gameObject); 
		}
	}
	
	protected void Start() {
	}
	
	/// <summary>
	/// Listeners are added on enable and removed on disable with the same delegates, so a disabled
	/// GUI ignores these broadcasts.
	/// </summary>
	protected void OnEnable() {
		Messenger<Controller>.AddListener("ControllerStart", controllerStart);
		Messenger<Transform>.AddListener("Fail", onFail);
		Messenger<Bike>.AddListener("Finished", onFinished);
		Messenger.AddListener("MainScene", onMainScene);
		Messenger<string>.AddListener("Notification", showNotification);
	}
	
	protected void OnDisable() {
		Messenger<Controller>.RemoveListener("ControllerStart", controllerStart);
		Messenger<Transform>.RemoveListener("Fail", onFail);
		Messenger<Bike>.RemoveListener("Finished", onFinished);
		Messenger.RemoveListener("MainScene", onMainScene);
		Messenger<string>.RemoveListener("Notification", showNotification);
	}
	
	void controllerStart(Controller controller){
		guiGame.controller = controller;
		UIPanelManager.instance.BringInImmediate("Game");		
	}
	
	void onFail(Transform target) {
		fail.target = target;
		UIPanelManager.instance.BringInImmediate(fail.panel);
		fail.StartFail();
	}
	
	void onFinished(Bike bike) {
		finish.bike = bike;
		UIPanelManager.instance.BringInImmediate(finish.panel);
		finish.StartFinish();
	}
	
	void onMainScene() {
		UIPanelManager.instance.BringIn("MainMenu");
	}
	
	void showNotification(string message) {
		// Each notification clones the template text and parents it under this object.
		SpriteText text = (SpriteText)Instantiate(textSource);
		text.Text = message;
		text.transform.parent = transform;
		text.transform.localPosition = text.transform.position;
	}
}
