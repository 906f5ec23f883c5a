/*
 * Keeps the settings page in step with GameState. On enable each toggle shows its stored flag and
 * the consent text is rebuilt. Each switch button flips its GameState flag and then calls
 * Switched, which redraws the toggle, plays the on or off sound and saves, so every change is
 * saved at once. RefreshGDPR only reads userConsent and never changes it.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Settings: the sound, music and left-handed switches (saved with the base values), the ad
/// consent state with the button that opens the consent dialog, and the way to the Other page.
/// </summary>
public class UISettings : MonoBehaviour
{
    public UIToggle soundToggle;
    public UIToggle musicToggle;
    public UIToggle leftHandedToggle;
    public TextMeshProUGUI gdprText;

    void OnEnable()
    {
        soundToggle.SetOn(GameState.Instance.soundOn);
        musicToggle.SetOn(GameState.Instance.musicOn);
        leftHandedToggle.SetOn(GameState.Instance.leftHanded);
        RefreshGDPR();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // The Android back key closes the consent dialog first if it is open; only when it is
            // closed does the key leave for the main menu.
            if (GameState.Instance.gameUI.UIGDPR.activeSelf)
                GameState.Instance.gameUI.UIGDPR.GetComponent<UIDialogue>().Close();
            else
                GameState.Instance.gameUI.ChangeState(gameState.MainMenu);
        }
    }

    public void ButtonSound()
    {
        GameState.Instance.soundOn = !GameState.Instance.soundOn;
        Switched(soundToggle, GameState.Instance.soundOn);
    }

    public void ButtonMusic()
    {
        GameState.Instance.musicOn = !GameState.Instance.musicOn;
        // Besides the saved flag changing, the music also fades in or out at once.
        if (GameState.Instance.musicOn)
            GameState.Instance.FadeInMusic();
        else
            GameState.Instance.FadeOutMusic();
        Switched(musicToggle, GameState.Instance.musicOn);
    }

    public void ButtonLeftHanded()
    {
        GameState.Instance.leftHanded = !GameState.Instance.leftHanded;
        Switched(leftHandedToggle, GameState.Instance.leftHanded);
    }

    /// <summary>
    /// The shared tail of every switch: the flag must already be flipped, because _on is taken as
    /// the new value.
    /// </summary>
    private void Switched(UIToggle _toggle, bool _on)
    {
        _toggle.SetOn(_on);
        SoundManager.Instance.PlayClipAtPoint(_on ? SoundManager.Instance.sfx_settingsSwitch_on : SoundManager.Instance.sfx_settingsSwitch_off, transform.position);
        GameState.Instance.SaveBase();
    }

    public void RefreshGDPR()
    {
        int consent = GameState.Instance.userConsent;
        // A userConsent of 1 shows as agreed and 0 as refused; any other value, e.g. -1, shows as
        // not chosen.
        gdprText.text = "广告许可: " + (consent == 1 ? "已同意" : consent == 0 ? "已拒绝" : "未选择");
    }

    public void ButtonGDPR()
    {
        GameState.Instance.gameUI.ShowGDPRDialogue("settings");
    }

    public void ButtonOther()
    {
        GameState.Instance.gameUI.ChangeState(gameState.Other);
    }

    public void ButtonBack()
    {
        GameState.Instance.gameUI.ChangeState(gameState.MainMenu);
    }
}
