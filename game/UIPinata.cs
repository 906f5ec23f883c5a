/*
 * Each time the reward dialog is enabled, it grants the pending coin reward, schedules the next
 * one and shows the amount; closing it leads to the game-over screen.
 */
using UnityEngine;
using TMPro;
public class UIPinata : MonoBehaviour {
    public TextMeshProUGUI coinValueText;
    public TextMeshProUGUI infoText;

    private void OnEnable()
    {
        // The next reward is 3 minutes away while the count is 0 or 1, and 60 after that. The same
        // delay goes to the notification setup.
        int minutesToNextPinata = GameState.Instance.pinataCount <= 1 ? 3 : 60;
        GameState.Instance.pinataTime = System.DateTime.UtcNow.AddMinutes(minutesToNextPinata);
        GameState.Instance.SetUpNotification(1, minutesToNextPinata);
        // The pending value is banked and shown before a new one is generated, so the text reports
        // what was just granted.
        GameState.Instance.previousAdValue = GameState.Instance.currentAdValue;
        GameState.Instance.coinsCount += GameState.Instance.previousAdValue;
        GameState.Instance.GenerateNewAdValue();
        coinValueText.text = "+"+ GameState.Instance.previousAdValue;
        infoText.text = "你已经获取了"+ GameState.Instance.previousAdValue +" 个金币!";
        GameState.Instance.pickedUpPinata = false;
    }

    public void ButtonClose()
    {
        GetComponent<UIDialogue>().Close();
        GameState.Instance.gameUI.ChangeState(gameState.GameOver);
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            ButtonClose();
        }
    }
}
