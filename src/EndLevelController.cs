using UnityEngine;

public class EndLevelController : MonoBehaviour {
	private Vector3 defaultScale;
	private LevelController levelController;

	private void Awake() {
		defaultScale				= transform.localScale;
		levelController				= GameObject.Find("LevelController").GetComponent<LevelController>();
	}

	// Player reached the goal
	private void OnTriggerEnter(Collider other) {
		if (other.name == "Player") {
			// Scale zero hides the goal but keeps it active, so GameObject.Find still finds it.
			transform.localScale	= Vector3.zero;
			levelController.EndLevel();
		}
	}

	// Give the goal its size back
	public void ResetScale() {
		transform.localScale		= defaultScale;
	}
}
