/*
 * Passes the vending scene's entry-finished call on to the UIVending component.
 */
using UnityEngine;

public class VendingMachine : MonoBehaviour
{
    public void EnterSceneFinished()
    {
        GameState.Instance.gameUI.UIVending.GetComponent<UIVending>().EnterSceneFinished();
    }
}
