/*
 * Forwards a hand-plant event to the shared game board and toggles the character's rim light
 * through its material.
 */
using UnityEngine;

public class GameCharacter : MonoBehaviour {

	public Transform target;
	public GameObject board;
	public GameObject boardSkeleton;

	public	SkinnedMeshRenderer characterBase;
	public	bool rimOn = true;
	public	Color rimColor;

	public void HandPlantFinished() {
		GameState.Instance.board.HandPlantFinished ();
	}

	public void SetRimLight(bool _on){

		rimOn = _on;

		if (rimOn) {
			characterBase.material.SetColor ("_RimColor", rimColor);
		} else {
			// Black rim colour switches the rim light off.
			characterBase.material.SetColor ("_RimColor", Color.black);
		}

	}
}
