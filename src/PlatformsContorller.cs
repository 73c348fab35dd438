/*
 * While the player has control, each Fire1 press moves the one existing platform 2 units under the
 * player and appends that place to listPlatforms. FirstPlatform empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformsContorller : MonoBehaviour {
	public GameObject platform;
	[System.NonSerialized]
	public GameObject existingPlatform;
	[System.NonSerialized]
	public List<PlatformSettings> listPlatforms		= new List<PlatformSettings>();
	private CharacterMotor characterController;

	// Place of a platform
	public class PlatformSettings {
		public Vector3 position;
		public Quaternion rotation;

		public PlatformSettings(Vector3 position, Quaternion rotation) {
			this.position			= position;
			this.rotation			= rotation;
		}
	}

	private void Awake() {
		characterController			= GetComponent<CharacterMotor>();
	}

	// Forget the placed platforms
	public void FirstPlatform() {
		listPlatforms.Clear();
	}

	private void Update() {
		// Moves the existing platform 2 units below the player and records the place.
		if (characterController.canControl && Input.GetButtonDown("Fire1")) {
			// For example, a player at (105, 12, 3) puts the platform at (105, 10, 3).
			existingPlatform.transform.position	= transform.position + Vector3.down * 2;
			listPlatforms.Add(new PlatformSettings(existingPlatform.transform.position, existingPlatform.transform.rotation));
		}
	}
}
