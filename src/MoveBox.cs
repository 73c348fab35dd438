/*
 * Once endLevel is active, waits timeStart seconds, then moves up at 100 units per second until
 * length away from its start. It then moves back down and repeats.
 */
using UnityEngine;

public class MoveBox : MonoBehaviour {
	private Vector3 returnPosition;
	public GameObject endLevel;
	
	private string state 					= "up";
	public float timeStart					= 1f;
	public float length						= 10f;
	
	private void Awake() {
		returnPosition			= transform.position;	
	}
	
	private void Update () {
		if (endLevel.activeSelf) {
			if (timeStart < 0) {
				if (state == "up") {
					float currentLength	= (transform.position - returnPosition).magnitude;
				
					if (currentLength < length) {
						transform.Translate(Vector3.up * Time.deltaTime * 100);
					} else {
						state			= "down";
					}
				
				} else if (state == "down") {
					// The descent ends within 10 units of the start position, after which it
					// climbs again.
					if ((transform.position - returnPosition).magnitude > 10) {
						transform.Translate(Vector3.down * Time.deltaTime * 100);
					} else {
						state			= "up";
					}
				
				}
			} else {
				timeStart				-= Time.deltaTime;
			}
		 
		}
		
	}
}
