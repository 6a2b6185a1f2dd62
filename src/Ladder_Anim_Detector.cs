/*
 * The first InDistress-tagged civilian to touch the ladder starts climbing. It stops tracking the
 * player and its body is frozen. One second later the ladder and civilian disappear, the
 * helicopter is unfrozen and a return objective is shown.
 */
using UnityEngine;
using System.Collections;

public class Ladder_Anim_Detector : MonoBehaviour {
	
	public Gameplay_Script_Handler gsh;
	/// <summary>
	/// Makes sure only the first civilian contact runs the climb sequence.
	/// </summary>
	bool once;

	void OnTriggerEnter(Collider col){
		if (col.transform.CompareTag ("InDistress") && !once) {
			once = true;
			gsh = GameObject.Find ("Gameplay_Script").GetComponent<Gameplay_Script_Handler> ();

			col.transform.GetComponent<Animator> ().SetBool ("climb", true);
			col.transform.GetComponent<InDestress_NPC_Enabler> ().enabled = false;
			col.transform.GetComponent<Rigidbody> ().isKinematic = true;
			StartCoroutine (delayed_Caller (col.transform.gameObject));
		}
	}

	IEnumerator delayed_Caller(GameObject civilian){
		yield return new WaitForSeconds (1);
		gsh.ladder.SetActive (false);
		civilian.SetActive (false);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody> ().isKinematic = false;
		gsh.secondaryObjective ("Return to base.");
	}
}
