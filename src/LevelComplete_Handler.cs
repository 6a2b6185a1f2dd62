/*
 * On Player contact, removes this target from the radar and asks the gameplay handler to complete
 * the level.
 */
using UnityEngine;

public class LevelComplete_Handler : MonoBehaviour {

	public Gameplay_Script_Handler gsh;
	void Start(){
		gsh = GameObject.Find ("Gameplay_Script").GetComponent<Gameplay_Script_Handler> ();
	}
	void OnTriggerEnter(Collider col){
		if (col.transform.CompareTag ("Player")) {
			BelvaLia.Radar.RadarSystem.runtime.OnEnemyDestroy (GetComponent<AdventureBehaviour> ());
			gsh.level_complete_dailoug ();
		}
	}
}
