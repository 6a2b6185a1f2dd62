/*
 * When the player enters this trigger on a non-final stop, the script removes this marker from the
 * radar and hides a few level objects, then fades the screen. After the fade it sets a new
 * secondary objective, turns on the next location and turns off its own parent. Level-specific
 * children are reached through the handler's level list by child index, so the order of children
 * in those level objects matters.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelScript : MonoBehaviour {

    public  Image                 FadeImage;
    public  Gameplay_Script_Handler GSH;
    public  GameObject            NextLocation;    
    public  bool                  isFinal;
    
    void    Start  () {
        // Looks up the handler by object name at start, replacing any value assigned in the
        // Inspector; the object must exist in the scene.
        GSH  =  GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>();
    }


    void    OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && !isFinal)
        {
            BelvaLia.Radar.RadarSystem.runtime.OnEnemyDestroy(this.GetComponent<AdventureBehaviour>());

            // Levels 4 and 9 hide children 7 to 10 of the current level object, and level 12 hides
            // children 11 to 14. Any other level hides nothing here.
            if (GSH.selectedLevel_Prefs == 4 || GSH.selectedLevel_Prefs == 9) {
                GSH.totalLevels[GSH.selectedLevel_Prefs].transform.GetChild(7).gameObject.SetActive(false);
                GSH.totalLevels[GSH.selectedLevel_Prefs].transform.GetChild(8).gameObject.SetActive(false);
                GSH.totalLevels[GSH.selectedLevel_Prefs].transform.GetChild(9).gameObject.SetActive(false);
                GSH.totalLevels[GSH.selectedLevel_Prefs].transform.GetChild(10).gameObject.SetActive(false);
            } else if (GSH.selectedLevel_Prefs == 12) {
                GSH.totalLevels[GSH.selectedLevel_Prefs].transform.GetChild(11).gameObject.SetActive(false);
                GSH.totalLevels[GSH.selectedLevel_Prefs].transform.GetChild(12).gameObject.SetActive(false);
                GSH.totalLevels[GSH.selectedLevel_Prefs].transform.GetChild(13).gameObject.SetActive(false);
                GSH.totalLevels[GSH.selectedLevel_Prefs].transform.GetChild(14).gameObject.SetActive(false);
            }
            
            StartCoroutine(Going_to_Next());
        }
    }

    IEnumerator Going_to_Next() {

        // Sets Fade_in, waits one second, then sets Fade_out and waits another second, so the swap
        // below happens after about two seconds.
        GSH.fade_in_outEffect.SetActive(true);
        GSH.fade_in_outEffect.GetComponent<Animator>().SetBool("Fade_in", true);
        yield return new WaitForSeconds(1);

        GSH.fade_in_outEffect.GetComponent<Animator>().SetBool("Fade_out", true);
        yield return new WaitForSeconds(1);
        GSH.fade_in_outEffect.SetActive(false);


        GSH.secondaryObjective          ("Go to the hospital and save the lives");
        NextLocation.SetActive          (true);
        // This object sits under that parent, so this step also turns off this trigger.
        transform.parent.gameObject.SetActive(false);  
    }

}
