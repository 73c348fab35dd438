/*
 * Runs the level sequence for the player. StartOnLevel either hands over to the menu through
 * EndGame when the level index reaches endGameLevel, or clears all platforms, restores control,
 * places the player on a new platform at the level's position and starts the timer. EndLevel keeps
 * the best time, advances level, shows the finished level's final camera and freezes control.
 * Update then waits out printLevelTime before calling StartOnLevel again. The isRestart and
 * isEndLevel flags, set in Update and EndLevel, make StartOnLevel keep the current level instead
 * of taking its argument.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {
	[System.NonSerialized]
	public int level		= 0;
	[System.NonSerialized]
	public int maxLevel		= 0;
	[System.NonSerialized]
	public int currentMaxLevel = 0;
	private bool isRunGame					= false;
	private bool isEndLevel				= false;
	private bool isRestart				= false;
	private GameObject player;
	private CharacterMotor characterController;
	private MouseLook mouseLook;
	private PlatformsContorller platformsController;
	private GameObject existingPlatform;
	[System.NonSerialized]
	public int endGameLevel				= 2;
	/// <summary>
	/// Level whose final camera is showing; StartOnLevel hides it and EndLevel sets it to the
	/// finished level before showing it.
	/// </summary>
	private int prevLevel					= 1;
	
	public GameObject mainCamera;
	public List<GameObject> levels				= new List<GameObject>();
	/// <summary>
	/// Indexed by level, so it needs an entry for each level index that EndLevel and StartOnLevel
	/// use.
	/// </summary>
	public List<GameObject> finalCamers			= new List<GameObject>();
	public float printLevelTime 						= 2f;
	private float printLevelTimer						= 0;
	public GameObject menu;


	[System.NonSerialized]
	public List<int> timerLevels					= new List<int>();
	private TimerController timer;

	
	
	private void Awake() {
		player						= GameObject.Find("Player");
		characterController			= player.GetComponent<CharacterMotor>();
		platformsController			= player.GetComponent<PlatformsContorller>();
		mouseLook					= mainCamera.GetComponent<MouseLook>();
		timer						= GameObject.Find("Timer").GetComponent<TimerController>();
		
		maxLevel					= levels.Count;
		endGameLevel				= maxLevel;
		for (int i = 0; i < maxLevel; i++) {
			timerLevels.Add(0);
		}
	}
	

	// Change player controller state
	private void ChangePlayerController(bool state) {
		mainCamera.gameObject.SetActive(state);

		characterController.SetControllable(state);
		player.GetComponent<MouseLook>().enabled = state;
		mouseLook.enabled = state;
		// Clearing the obstacle flag keeps Update from triggering another restart from the same
		// collision.
		characterController.isObstacleCollider = false;

		characterController.SetVelocity(Vector3.down);
	}

	// Start end game
	public void EndGame() {
		timer.StopTimer();
		ClearPlatform();
		ChangePlayerController(false);
		
		// Clearing both flags stops Update from calling StartOnLevel while the menu is shown, and
		// lets the menu's StartOnLevel(0) take its argument.
		isRestart				= false;
		isEndLevel				= false;
		
		Screen.lockCursor		= false;
		Screen.showCursor		= true;		
		menu.SetActive(true);
		
	}
	
	// Start on level
	public void StartOnLevel(int setLevel) {
		// During a restart or after EndLevel, level already holds the index to play, so the
		// argument is ignored.
		if (!isEndLevel && !isRestart) {
			level					= setLevel;
		}
		
		// Hide final camera
		finalCamers[prevLevel].gameObject.SetActive(false);
		
		// If game is end, start menu
		if (level == endGameLevel) {
			EndGame();

		// Start game
		} else {
			// Finds the level's EndLevel child by a path built from the level object's name.
			GameObject.Find(levels[level].name + "/EndLevel").GetComponent<EndLevelController>().ResetScale();
			platformsController.FirstPlatform();
			
			// Clear every platform
			ClearPlatform();
			
			// Change player controller state
			ChangePlayerController(true);

			SetupLevel();
			
			// Level 3 lets the camera look straight down at -90 degrees; every other level stops
			// at -60.
			if (level == 3) {
				mouseLook.minimumY		= -90;
			} else {
				mouseLook.minimumY		= -60;
			}

			// Hide cursor
			isRestart				= false;
			isEndLevel				= false;

			Screen.lockCursor		= true;
			Screen.showCursor		= false;

			timer.StartTimer();
		}
		
	}
	
	// End level
	public void EndLevel() {
		// Fix timer
		if (timerLevels[level] == 0) {
			timerLevels[level] = timer.StopTimer();
		} else {
			timerLevels[level] = Mathf.Min(timerLevels[level], timer.StopTimer());
		}

		isEndLevel				= true;
		prevLevel				= level;
		
		// Set current level
		level += 1;
		currentMaxLevel			= Mathf.Max(currentMaxLevel, level);
		
		
		// Run final camera
		finalCamers[prevLevel].gameObject.SetActive(true);
		
		// Starts the pause that Update counts down before loading the next level.
		printLevelTimer 			= printLevelTime;
		
		// Change player controller state
		ChangePlayerController(false);

		// Align platforms
		foreach (var element in platformsController.listPlatforms) {
			Instantiate(platformsController.platform, element.position, element.rotation);
		}
		platformsController.listPlatforms.Clear();
	}
	
	// Setup level
	private void SetupLevel() {
		SetupLevel(levels[level].transform.position, new Vector3(0, 90, 0), new Vector3(0, 270, 0));
	}
	
	// Setup specific level
	private void SetupLevel(Vector3 platformPosition, Vector3 platformRotation, Vector3 playerRotation) {
		// The player stands two units above the platform, facing 270 degrees on Y while the
		// platform is turned 90.
		player.transform.position				= platformPosition + Vector3.up * 2;
		player.transform.rotation				= Quaternion.Euler(playerRotation);

		platformsController.listPlatforms.Clear();
		existingPlatform						= (GameObject)Instantiate(platformsController.platform, platformPosition, Quaternion.Euler(platformRotation));
		
		platformsController.existingPlatform			= existingPlatform;
		platformsController.listPlatforms.Add(new PlatformsContorller.PlatformSettings(platformPosition, Quaternion.Euler(platformRotation)));

	}
	
	// Clear platform
	private void ClearPlatform() {
		// Scans every GameObject in the scene and destroys any named Platform or Platform(Clone),
		// whatever created it.
		GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject element in allObjects) {
			if (element.name == "Platform(Clone)" || element.name == "Platform") {
				Destroy (element);
			}
		}
	}
	
	private void Update () {
		if (Input.GetButtonUp("Restart") || characterController.isObstacleCollider) {
			// Restart is only armed while the player has control, so it does nothing during the
			// end-level pause or the menu.
			if (characterController.canControl) {
				isRestart			= true;
			}
		}

		if (isRestart) {
			StartOnLevel(level);
		}
		
		if (isEndLevel) {
			// Holding Jump puts the timer just below zero, so the next level starts this same
			// frame.
			if (Input.GetButton("Jump")) {
				printLevelTimer			= -0.01f;	
			}
			
			printLevelTimer				-= Time.deltaTime;
		}
		
		if(isEndLevel && printLevelTimer < 0) {
			StartOnLevel(level);	
		}
		
	}
}
