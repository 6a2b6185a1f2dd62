/*
 * When an object tagged "Heli" enters this trigger, the script freezes that object's Rigidbody,
 * hides this object and plays a timed firefighting sequence. The sequence swaps controls for a
 * cutscene camera, shows the hose, puts out both fires, hides the hose and then reports the level
 * as complete, about 5.2 seconds after contact.
 */
using System.Collections;
using UnityEngine;

public class FireBrigade : MonoBehaviour {

    public  GameObject Hose;
    public GameObject _Camera;
    public GameObject Controls;
    public  GameObject GamePlayScript;
    public  GameObject Fire1;
    public  GameObject Fire2; 
    public  bool      isLastLevel;
   

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Heli")
        {
            StartCoroutine(Delay_Explosion_Fire(other.GetComponent<Rigidbody>()));
            other.GetComponent<Rigidbody>().constraints        = RigidbodyConstraints.FreezeAll;
            // Turning off the collider stops a second entry from starting the sequence again,
            // while the object stays active so its coroutine keeps running.
            gameObject.GetComponent<BoxCollider>().enabled     = false;
            gameObject.GetComponent<MeshRenderer>().enabled    = false;            
        }
    }


    IEnumerator   Delay_Explosion_Fire(Rigidbody rigid) {        
        
        yield return new WaitForSeconds(0.2f);       

        Controls.SetActive  (false);
        _Camera.SetActive   (true);
        yield return new WaitForSeconds(1f);

        Hose.SetActive(true); 
        yield return new WaitForSeconds(3f);

        Fire1.SetActive(false);
        Fire2.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        Hose.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        // Runs after the 0.2 + 1 + 3 + 0.5 + 0.5 second waits.
        GamePlayScript.GetComponent<Gameplay_Script_Handler>().level_complete_dailoug();
    }

}
