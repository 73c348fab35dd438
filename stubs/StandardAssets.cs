// Stand-ins for Unity's Standard Assets scripts CharacterMotor and MouseLook: the members that
// the game's scripts call. The engine's collision (here the host) sets isObstacleCollider.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public bool canControl				= true;
	public bool isObstacleCollider		= false;

	public void SetControllable(bool controllable) {
		canControl						= controllable;
	}

	// The motor's movement is the host's part here
	public void SetVelocity(Vector3 velocity) {
	}
}

public class MouseLook : MonoBehaviour {
	public float minimumY				= -60F;
}
