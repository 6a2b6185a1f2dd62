using UnityEngine;

public class Tutorial_Helper_Script : MonoBehaviour {
}
