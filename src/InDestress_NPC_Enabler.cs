/*
 * Starts the walk animation on enable, then faces a nested child of the player every frame.
 */
using UnityEngine;

public class InDestress_NPC_Enabler : MonoBehaviour {
	public GameObject player;
	void OnEnable(){
		player = GameObject.FindGameObjectWithTag ("Player");
		GetComponent<Animator> ().SetBool ("walking", true);
	}
	void Update () {
		transform.LookAt (player.transform.GetChild (5).GetChild (4));
	}
}
