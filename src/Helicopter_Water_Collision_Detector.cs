/*
 * Fails the level when anything whose root is tagged Player enters this trigger.
 */
using UnityEngine;

public class Helicopter_Water_Collision_Detector : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		if (col.transform.root.CompareTag ("Player")) {
			Gameplay_Script_Handler._Gameplay_Script_Handler.level_fail_dailoug ();
		}
	}
}
