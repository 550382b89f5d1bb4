/*
 * Coordinates the game's UI panels: at wake it shows only the startup panel, hides the rest and
 * gives each panel except the event panel the shared GUI camera. It also starts an endless
 * ping-pong colour tween that tints the shared panel material. CloseAllPanel hides every panel,
 * startup included, so callers must re-enable whichever one should show next.
 */
using UnityEngine;

public class ElevatorController : MonoBehaviour {
	public Camera _camera;
	public StartupPanel Startup;
	public ControllerPanel Controller;
	public SettingPanel Setting;
	public MessageDialog MessageBox;
	public ResultPanel Result;
	public ShopPanel Shop;
	public HelpPanel Help;
	public SharePanel Share;
	public GameObject TopLeft;
	public GameObject TopRight;
	
	public Material PanelMaterial;
	public Color PanelColorFrom;
	public Color PanelColorTo;

	public EventPanel Event;
	
	// Use this for initialization
	void Awake () {
		Startup.gameObject.SetActive (true);
		Startup.GUICamera = _camera;
		Controller.gameObject.SetActive (false);
		Controller.GUICamera = _camera;
		Event.gameObject.SetActive(false);
		Setting.gameObject.SetActive (false);
		Setting.GUICamera = _camera;
		MessageBox.gameObject.SetActive (false);
		MessageBox.GUICamera = _camera;
		Result.gameObject.SetActive (false);
		Result.GUICamera = _camera;
		Shop.gameObject.SetActive (false);
		Shop.GUICamera = _camera;
		Help.gameObject.SetActive (false);
		Help.GUICamera = _camera;
		Share.gameObject.SetActive (false);
		Share.GUICamera = _camera;
		
		// Each 0.1 s leg runs linearly between PanelColorFrom and PanelColorTo and back again;
		// iTween calls UpdateColor by name, so renaming that method stops the tint.
		iTween.ValueTo (gameObject, iTween.Hash (
		"from",PanelColorFrom,
		"to",PanelColorTo,
		"easetype", iTween.EaseType.linear,
		"looptype", iTween.LoopType.pingPong,
		"time",0.1,
		"onupdate","UpdateColor"));
	}
	
	void UpdateColor (Color value)
	{
		PanelMaterial.SetColor ("_TintColor", value);
	}
	
	public void CloseAllPanel(){
		Startup.gameObject.SetActive (false);
		Controller.gameObject.SetActive (false);
		Event.gameObject.SetActive(false);
		Setting.gameObject.SetActive (false);
		MessageBox.gameObject.SetActive (false);
		Result.gameObject.SetActive (false);
		Shop.gameObject.SetActive (false);
		Help.gameObject.SetActive (false);
		Share.gameObject.SetActive (false);
	}
}
