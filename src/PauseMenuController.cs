/*
 * Toggles a pause state. Escape while the main camera is active, or either on-screen button, flips
 * isPause. Pausing stops time, frees the cursor and disables looking and movement. Unpausing with
 * Escape or Return restores them, while Main menu unpauses and hands over to
 * LevelController.EndGame.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour {
	private LevelController levelController;
	
	private GameObject player;
	private CharacterMotor characterController;

	private MouseLook mouseLook;
	
	public GameObject mainCamera;
	
	private bool isPause					= false;
	private bool isReturn					= false;
	private bool isMenu					= false;

	public GUISkin skin;

	private Rect PauseMenu;
	private Rect RBMenu;
	private Rect MBMenu;
	
	private void Awake() {
		player								= GameObject.Find("Player");
		characterController					= player.GetComponent<CharacterMotor>();
		mouseLook							= mainCamera.GetComponent<MouseLook>();
		levelController						= GameObject.Find("LevelController").GetComponent<LevelController>();
		
		
		int midScreenWidth					= Screen.width / 2;
		int midScreenHeight					= Screen.height / 2;
		int buttonWidth						= 300;
		int buttonHeight					= 100;
		// Both buttons are centred horizontally; Return's top sits 75 pixels above mid-screen and
		// Main menu's 75 below, e.g. at 465 and 615 on a 1080-pixel-high screen.
		RBMenu								= new Rect(midScreenWidth - (buttonWidth / 2), midScreenHeight - buttonHeight + buttonHeight / 4, buttonWidth, buttonHeight);
		MBMenu								= new Rect(midScreenWidth - (buttonWidth / 2), midScreenHeight + buttonHeight - buttonHeight / 4, buttonWidth, buttonHeight);


	}
	
	private void OnGUI() {
		GUI.skin = skin;
		if (isPause) {
			if (GUI.Button(RBMenu, "Return")) {
				isReturn				= true;
			}
			
			if (GUI.Button(MBMenu, "Main menu")) {
				isMenu					= true;
			}
			
		}
	}
	
	private void Update() {
		
		// Because && binds tighter than ||, the button flags toggle even while the camera is
		// hidden; buttons only appear while paused, so a click always unpauses.
		if (Input.GetKeyDown(KeyCode.Escape) && mainCamera.activeInHierarchy || isReturn || isMenu) {
			isPause							= !isPause;
			if (isPause) {
				Time.timeScale				= 0;
				Screen.lockCursor 			= false;
				Screen.showCursor 			= true;
				mouseLook.enabled			= false;
				characterController.SetControllable(false);
				player.GetComponent<MouseLook>().enabled = false;

				
			} else {
				if (!isMenu) {
					Screen.lockCursor 			= true;
					Screen.showCursor 			= false;
					mouseLook.enabled			= true;
					characterController.SetControllable(true);
					player.GetComponent<MouseLook>().enabled = true;

					
				} else {
					levelController.EndGame();
				}
				Time.timeScale				= 1;
			}
			
			// Resetting both flags makes each button click cause a single toggle.
			isMenu							= false;
			isReturn						= false;
		}
	}
}
