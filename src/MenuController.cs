/*
 * Carries out the action a Menu item posts: starts level 0, opens the level chooser or quits. It
 * then clears the action and hides this menu.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {
	
	[System.NonSerialized]
	public string action				= string.Empty;

	public GameObject chooseMenu;
	private LevelController levelController;

	
	private void Awake() {
		levelController 		= GameObject.Find("LevelController").GetComponent<LevelController>();
	}

	private void Update() {
		if (action != string.Empty) {
			if (action == "Start game") {
				levelController.StartOnLevel(0);
				
			} else if (action == "Choose level") {
				chooseMenu.SetActive(true);
				
			} else if (action == "Exit") {
				Application.Quit();
				
			}
		    
			// Any non-empty action, even an unknown one, is cleared and hides the menu.
			action			= string.Empty;
			gameObject.SetActive(false);
		}
	}
}
