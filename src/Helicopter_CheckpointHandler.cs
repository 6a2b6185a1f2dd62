/*
 * Walks the helicopter through the selected level's checkpoints. Each Enemy-tagged trigger hides
 * the current checkpoint, removes it from the radar and shows the next one.
 */
using UnityEngine;

public class Helicopter_CheckpointHandler : MonoBehaviour {
	public Gameplay_Script_Handler gsh;
	public int counter;
	
	void Start(){
		gsh = GameObject.Find ("Gameplay_Script").GetComponent<Gameplay_Script_Handler> ();
		gsh.heliCheckpoints_level = gsh.totalLevels [gsh.selectedLevel_Prefs].transform.GetChild (4).gameObject;
		counter = 0;
	}

	void OnTriggerEnter(Collider col){
		if (col.transform.CompareTag ("Enemy")) {
			gsh.sprite_nextDisplay (false, counter);
			BelvaLia.Radar.RadarSystem.runtime.OnEnemyDestroy (gsh.heliCheckpoints_level.transform.GetChild (counter).GetComponent<AdventureBehaviour> ());
			// When counter steps from childCount - 1 to childCount, sprite_nextDisplay takes its
			// end-of-route branch instead of showing a checkpoint.
			if (counter < gsh.heliCheckpoints_level.transform.childCount) {
				counter = counter + 1;
				gsh.sprite_nextDisplay (true, counter);
			}
		}
	}
}
