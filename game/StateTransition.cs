/*
 * Makes the Button on this GameObject switch the game UI to the chosen state on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateTransition : MonoBehaviour {

    public gameState selection;

    private Button btn;

    void Start()
    {
        btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(delegate
        {
            GameState.Instance.gameUI.ChangeState(selection);
        });
    }
}
