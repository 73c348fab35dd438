/*
 * Menu item on a clickable object. Hovering spins its linked MenuCube, and releasing the mouse
 * over it posts the item's label to MenuController, which acts on it in its own Update.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	
	public GameObject cube;
	private MenuCube menuCube;

	public string label;

	private Color mouseOverColor = Color.blue;
	private Color originalColor = Color.yellow;
	private bool dragging = false;
	private float distance;

	public GameObject mainMenu;
	private MenuController menuController;

	private void Awake() {
		menuCube			= cube.GetComponent<MenuCube>();
		menuController		= mainMenu.GetComponent<MenuController>();
	}

	private void OnMouseEnter() {
		menuCube.isEnable	= true;
	}

	private void OnMouseExit() {
		menuCube.isEnable	= false;
	}

	private void OnMouseDown() {
		
	}

	private void OnMouseUp() {
		// Only the three labels MenuController handles are posted; any other label is ignored.
		if (label == "Start game") {
			menuController.action 		= label;
		}

		if (label == "Choose level") {
			menuController.action 		= label;
		}
		
		if (label == "Exit") {
			menuController.action 		= label;
		}
	}

	private void Update() {
		
	}
}
