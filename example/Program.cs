// The host: plays the Unity engine's part for the game's scripts (the scene, the frames, typed input).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Program holds no state of its own. The scene, the input and the frames all live in Engine's
/// statics, so BuildScene has to run once on an empty scene before Command, State or Get are used.
/// </summary>
public static class Program {
	/// <summary>
	/// Each label is used three ways: as the name of a menu item, as the only argument that hover,
	/// leave and click accept, and, with " cube" added, as the name of that item's cube.
	/// </summary>
	private static readonly string[] labels	= { "Start game", "Choose level", "Exit" };

	// Builds the scene as the inspector would set it, and runs its first frame
	public static void BuildScene() {
		GameObject mainCamera				= new GameObject("Main Camera");
		mainCamera.AddComponent<MouseLook>();
		// The camera starts hidden, so its MouseLook is not woken until the game shows it; the
		// tests expect it to be shown once a level starts.
		mainCamera.SetActive(false);
		GameObject player					= new GameObject("Player");
		player.AddComponent<CharacterMotor>().canControl	= false;
		player.AddComponent<MouseLook>();
		player.AddComponent<Collider>();
		// Prefab keeps the platform out of Engine.scene, so only copies of it are counted as
		// platforms in State and in the tests.
		player.AddComponent<PlatformsContorller>().platform	= Engine.Prefab("Platform");
		new GameObject("Timer").AddComponent<TimerController>();
		LevelController levelController		= new GameObject("LevelController").AddComponent<LevelController>();
		levelController.mainCamera			= mainCamera;
		levelController.menu				= new GameObject("Menu");
		for (int i = 1; i <= 4; i++) {
			GameObject level				= new GameObject("Level" + i);
			// For example, Level1 sits at (100, 10, 0); the tests expect a started level to put
			// the player at (100, 12, 0) and a platform at (100, 10, 0).
			level.transform.position		= new Vector3(i * 100, i * 10, 0);
			// The child's name matters: reach finds the goal by the path "LevelN/EndLevel".
			new GameObject("EndLevel").AddComponent<EndLevelController>().transform.parent	= level.transform;
			levelController.levels.Add(level);
			levelController.finalCamers.Add(new GameObject("Final Camera " + i));
			levelController.finalCamers[i - 1].SetActive(false);
		}
		MoveBox box							= new GameObject("Box").AddComponent<MoveBox>();
		box.length							= 50;
		// Find sees only active objects, so this works only because Level1 and its EndLevel are
		// still shown at this point.
		box.endLevel						= GameObject.Find("Level1/EndLevel");
		levelController.menu.AddComponent<MenuController>().chooseMenu	= new GameObject("ChooseMenu");
		// The chooser must be found before SetActive(false), or Find would return null; once
		// hidden, its Awake waits until the menu shows it.
		GameObject.Find("ChooseMenu").AddComponent<ChooseMenuController>().gameObject.SetActive(false);
		foreach (string label in labels) {
			Menu item						= new GameObject(label).AddComponent<Menu>();
			item.transform.parent			= levelController.menu.transform;
			item.label						= label;
			item.mainMenu					= levelController.menu;
			item.cube						= new GameObject(label + " cube");
			item.cube.AddComponent<MenuCube>().transform.parent	= item.transform;
		}
		new GameObject("PauseMenu").AddComponent<PauseMenuController>().mainCamera	= mainCamera;
		// A zero-second frame runs Awake and Start on the shown objects without letting any time
		// pass.
		Engine.Frame(0);
	}

	// A scene object by its name, shown or not
	public static GameObject Get(string name) {
		// Unlike GameObject.Find, this also matches hidden objects; First throws
		// InvalidOperationException when no object has that name.
		return Engine.scene.First(o => o.name == name);
	}

	public static LevelController Levels => Get("LevelController").GetComponent<LevelController>();

	// Runs one typed command and its frames; false for an unknown command
	public static bool Command(string line) {
		string[] words						= line.Trim().Split(' ');
		// For example, "click Start game" gives the word "click" and the rest "Start game".
		// Doubled spaces produce empty words, so "tap 1  2" fails the length check, and an empty
		// line matches no case.
		string rest							= line.Trim().Substring(words[0].Length).Trim();
		GameObject player					= Get("Player");
		CharacterMotor motor				= player.GetComponent<CharacterMotor>();
		int frames							= 1;
		switch (words[0]) {
			// The mouse reaches only a shown menu item, as Find sees only active objects
			case "hover" when labels.Contains(rest):
				GameObject.Find("Menu/" + rest)?.SendMessage("OnMouseEnter", null);
				break;
			case "leave" when labels.Contains(rest):
				GameObject.Find("Menu/" + rest)?.SendMessage("OnMouseExit", null);
				break;
			case "click" when labels.Contains(rest):
				GameObject.Find("Menu/" + rest)?.SendMessage("OnMouseDown", null);
				// Both messages reach the item before the frame runs.
				GameObject.Find("Menu/" + rest)?.SendMessage("OnMouseUp", null);
				break;
			case "tap" when words.Length == 3:
				// The pause menu acts on a click in the frame after it
				Engine.Click(Number(words[1]), Number(words[2]));
				// Frame clears the click at the end of the first of these two frames.
				frames						= 2;
				break;
			case "press" when words.Length == 2:
				// The pressed name is cleared after the frame, so one press lasts exactly one
				// frame.
				Engine.Press(words[1]);
				break;
			// The motor moves only a controllable player, into the goal only while it has a size
			case "move" when words.Length == 4:
				if (motor.canControl) {
					// Number throws FormatException on a word that is not a number, and Main turns
					// that into the usage line.
					player.transform.position	= new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				}
				break;
			case "reach":
				// The level is zero-based but the names are one-based, so level 0 looks for
				// "Level1/EndLevel".
				GameObject endLevel			= GameObject.Find("Level" + (Levels.level + 1) + "/EndLevel");
				// At full size the scale (1, 1, 1) has a magnitude of about 1.73. After a reach
				// the goal's scale is zero, so a second reach does nothing until ResetScale.
				if (motor.canControl && endLevel.transform.localScale.magnitude > 0) {
					endLevel.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
				}
				break;
			case "hit":
				// This sets the flag the engine's collision would set; the single frame that
				// follows runs the scripts' Update with it set.
				motor.isObstacleCollider	= true;
				break;
			case "wait" when words.Length == 2:
				// For example, "wait 3" runs 30 frames, while "wait 0.04" rounds to 0 and only
				// reprints the state; a negative wait runs no frames.
				frames						= (int)Math.Round(Number(words[1]) * 10);
				break;
			default:
				return false;
		}
		for (int i = 0; i < frames; i++) {
			// Frame multiplies the 0.1 s by Time.timeScale, so waiting while paused adds no time.
			Engine.Frame(0.1f);
		}
		return true;
	}

	private static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The game's state, printed after each command
	public static string State() {
		LevelController levels				= Levels;
		GameObject player					= Get("Player");
		// Each object is judged by its own flag, not by whether its parents are shown.
		var shown							= new[] { "Menu", "ChooseMenu", "Main Camera" }.Concat(levels.finalCamers.Select(c => c.name)).Where(n => Get(n).activeSelf);
		return $"level {levels.level} of {levels.maxLevel}, reached {levels.currentMaxLevel}, best times {string.Join(" ", levels.timerLevels)}\n"
			+ $"showing: {string.Join(", ", shown)}; time scale {Time.timeScale}; cursor locked {Screen.lockCursor}, shown {Screen.showCursor}\n"
			+ $"player: control {player.GetComponent<CharacterMotor>().canControl}, at {player.transform.position}; minimumY {Get("Main Camera").GetComponent<MouseLook>().minimumY}\n"
			+ $"platforms: {string.Join(" ", Engine.scene.Where(o => o.name.StartsWith("Platform")).Select(o => o.transform.position))}; box height {Get("Box").transform.position.y}\n"
			+ $"cubes turned: {string.Join(", ", labels.Select(l => l + " " + Get(l + " cube").transform.rotation.eulerAngles.y))}\n"
			+ $"buttons: {string.Join("; ", Engine.buttons.Select(b => b.text + " at " + b.rect))}";
	}

	public static void Main() {
		BuildScene();
		Console.WriteLine(State());
		string line;
		// The loop ends when the Exit item calls Application.Quit or when input runs out.
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null) {
			bool known;
			try {
				known						= Command(line);
			} catch (FormatException) {
				known						= false;
			}
			Console.WriteLine(known ? State() : "commands: hover LABEL, leave LABEL, click LABEL, tap X Y, press NAME, move X Y Z, reach, hit, wait SECONDS");
		}
	}
}
