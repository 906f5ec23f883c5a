/*
 * Deactivates its own GameObject at Start; its Update does nothing.
 */
using UnityEngine;

public class DisableOnStart : MonoBehaviour {
	
	void Start(){
		this.gameObject.SetActive(false);
	}

	void Update(){

	}


}
