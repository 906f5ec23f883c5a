/*
 * A general message popup: Show fills in the header and body, turns the OK button on or off, and
 * opens the UIDialogue on the same object. On Android, the Escape key closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIPurchase : MonoBehaviour
{
    public TextMeshProUGUI headerText;
    public TextMeshProUGUI infoText;

    public GameObject okButton;

    public void Show(string _header, string _info, bool _okButton)
    {
        headerText.text = _header;
        infoText.text = _info;
        // When _okButton is false, the popup has no OK button, so on Android only Escape can close
        // it from this script.
        okButton.SetActive(_okButton);

        this.GetComponent<UIDialogue>().Show();
    }

    void Update()
    {
        if(Application.platform == RuntimePlatform.Android)
            if(Input.GetKeyDown(KeyCode.Escape))
                this.GetComponent<UIDialogue>().Close();
    }

    void Start()
    {
        okButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = "确定";
    }
}
