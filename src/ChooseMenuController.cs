/*
 * Draws a button for each level from the first up to index currentMaxLevel, capped at the last
 * level, and adds the best time when one is kept. Clicking a button hides the chooser and starts
 * that level.
 */
using UnityEngine;

public class ChooseMenuController : MonoBehaviour {
	private LevelController levelController;

	public GUISkin skin;

	private void Awake() {
		levelController					= GameObject.Find("LevelController").GetComponent<LevelController>();
	}

	private void OnGUI() {
		GUI.skin = skin;
		int buttonWidth					= 300;
		int buttonHeight				= 100;
		// One button for each level reached so far, placed as the pause menu's, one under another.
		for (int i = 0; i <= Mathf.Min(levelController.currentMaxLevel, levelController.maxLevel - 1); i++) {
			string text					= "Level " + (i + 1);
			if (levelController.timerLevels[i] != 0) {
				text					+= ": " + levelController.timerLevels[i] + " s";
			}
			// On a 1920 by 1080 screen the buttons span x 810 to 1110 and y 465 + 150i to 565 +
			// 150i, so a tap at (900, 650) picks index 1.
			Rect button					= new Rect(Screen.width / 2 - (buttonWidth / 2), Screen.height / 2 - buttonHeight + buttonHeight / 4 + i * (buttonHeight + buttonHeight / 2), buttonWidth, buttonHeight);
			if (GUI.Button(button, text)) {
				gameObject.SetActive(false);
				levelController.StartOnLevel(i);
			}
		}
	}
}
