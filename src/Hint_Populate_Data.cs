using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Hint_Populate_Data : MonoBehaviour {
	public string[] hint_data;
	public int display_hintNumber,previousHint;
	public static bool enableHints;
	void Start(){
		if (enableHints) {
			previousHint=-1;
			StartCoroutine(showHint());
		}
	}

	IEnumerator showHint(){

		// Range excludes the upper bound, so the index stays inside hint_data.
		display_hintNumber = Random.Range (0, hint_data.Length);
		// A repeat waits a frame and draws again; with one hint it draws every frame and the text stays.
		if(display_hintNumber!=previousHint){
			GetComponent<Text> ().text = "Hint: " + hint_data [display_hintNumber];
			previousHint=display_hintNumber;
			yield return new WaitForSeconds(2);
			StartCoroutine(showHint());
		}else{
			yield return null;
			StartCoroutine(showHint());
		}
	}
}
