using UnityEngine;
using UnityEngine.UI;

public class UIDialogue : MonoBehaviour
{
    public GameObject background;
    public GameObject dialogue;

    private Color bgcolor;
    private Vector3 scale;

    void Awake()
    {
        bgcolor = background.GetComponent<Image>().color; //Get the "default" color
        scale = dialogue.transform.localScale; //Get the default scale

    }

    public void Show()
    {
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_popupShowUp, transform.position, pitchVariance.Mild, 1);
        gameObject.SetActive(true); //Unhide the popup

        background.GetComponent<Image>().color = bgcolor; //Reset the background color

        dialogue.transform.localScale = scale; //Reset the scale
        StartCoroutine(GameState.Instance.EaseIn(dialogue, .3f)); //Ease in the popup
    }

    public void Close() //Use with a button
    {
        gameObject.SetActive(false); //Hide the popup
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameState.Instance.gameUI.UINotEnoughCoins.activeSelf)
            {
                GameState.Instance.gameUI.UINotEnoughCoins.GetComponent<UIDialogue>().Close();
            }
            else if (GameState.Instance.gameUI.UINotEnoughGems.activeSelf)
            {
                GameState.Instance.gameUI.UINotEnoughGems.GetComponent<UIDialogue>().Close();
            }
        }
    }
}
