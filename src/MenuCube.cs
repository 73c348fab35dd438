/*
 * Spins about the up axis at 300 degrees per second while isEnable is set, and otherwise snaps
 * back to its starting rotation.
 */
using UnityEngine;

public class MenuCube : MonoBehaviour {

	private Quaternion defaultRotation;
	public bool isEnable;

	private void Start() {
		defaultRotation		= transform.rotation;
	}

	private void Update() {
		if (isEnable) {
			transform.Rotate(Vector3.up * Time.deltaTime * 300);
		} else {
			transform.rotation	= defaultRotation;
		}
	}
}
