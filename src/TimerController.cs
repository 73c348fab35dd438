using UnityEngine;

public class TimerController : MonoBehaviour {
	private double time				= 0;
	private bool isRun				= false;

	// Start counting from zero
	public void StartTimer() {
		time						= 0;
		isRun						= true;
	}

	// Stop counting, return the whole seconds
	public int StopTimer() {
		isRun						= false;
		return (int)time;
	}

	private void Update() {
		// Time.deltaTime is zero while paused, so a pause freezes the timer.
		if (isRun) {
			time					+= Time.deltaTime;
		}
	}
}
