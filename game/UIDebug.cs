/*
 * Runs a paged debug panel that reads and writes tuning values held on the GameState singleton.
 * Init copies each value from GameState into a slider, toggle or button group and a formatted
 * label. Each handler writes one control's value back into GameState and updates its label, so the
 * panel and the state stay in step. Percent sliders work in whole percent while GameState keeps
 * fractions, so Init multiplies by 100 and the handlers divide by 100. The reset and preset
 * buttons rewrite GameState, rerun Init, then call SaveBase.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIDebug : MonoBehaviour
{
    //Texts
    public TextMeshProUGUI rotationText;
    /// <summary>
    /// Each label shows the value of the matching slider below, formatted the same way by Init and
    /// by that slider's handler.
    /// </summary>
    public TextMeshProUGUI maxRotationText;
    public TextMeshProUGUI rotationGrowthText;
    public TextMeshProUGUI highLandingAngleText;
    public TextMeshProUGUI lowLandingAngleText;
    public TextMeshProUGUI gameSpeedText;
    public TextMeshProUGUI lowInertiaHeightText;
    public TextMeshProUGUI lowInertiaSpeedText;
    public TextMeshProUGUI highInertiaSpeedText;
    public TextMeshProUGUI inertiaSpeedPercentageText;
    public TextMeshProUGUI inertiaDurationText;
    public TextMeshProUGUI maxInertiaDurationText;
    public TextMeshProUGUI initialInertiaSpeedText;
    public TextMeshProUGUI initialInertiaDurationText;
    public TextMeshProUGUI cameraOffsetText;
    public TextMeshProUGUI cameraZoomText;
    public TextMeshProUGUI speedUpText;
    public TextMeshProUGUI speedDownText;
    public TextMeshProUGUI speedUpValueText;
    public TextMeshProUGUI speedDownValueText;
    public TextMeshProUGUI cameraFovValueText;
    public TextMeshProUGUI trickSpeedChangeValueText;
    public TextMeshProUGUI inertiaSpeedChangeValueText;
    public TextMeshProUGUI maxEdgeTrickDistanceValueText;
    public TextMeshProUGUI speedTrickMultiplierValueText;
    public TextMeshProUGUI boardSpeedMinText;
    public TextMeshProUGUI boardSpeedMaxText;
    public TextMeshProUGUI boardSpeedInitialText;
    public TextMeshProUGUI versionText;


    /// <summary>
    /// Tint for the chosen button in each option group; every other button in the group is set back
    /// to white.
    /// </summary>
    public Color selectedColor;

    /// <summary>
    /// For the trick position, camera and z-mode groups the array index equals the stored int; the
    /// ragdoll and landing groups use index 0 for true and 1 for false.
    /// </summary>
    public Image[] trickButtonPos;
    public Image[] rampButtons;
    public Image[] cameraButtons;
    public Image[] ragdollButtons;
    public Image[] zModeButtons;
    public Image[] landingButtons;

    /// <summary>
    /// Index of the visible entry in pages; Start shows page 0 to match this starting value, and
    /// ButtonPage advances it.
    /// </summary>
    private int activePage = 0;
    public GameObject[] pages;

    //Testing controls
    public Slider boardRotationSpeedSlider;
    /// <summary>
    /// Each slider or toggle maps to one GameState field through its handler below, which reads the
    /// value from the control passed in.
    /// </summary>
    public Slider maxBoardRotationSpeedSlider;
    public Slider boardRotationGrowthSlider;
    public Slider highLandingAngleThresholdSlider;
    public Slider lowLandingAngleThresholdSlider;
    public Slider gameSpeedSlider;
    public Slider lowInertiaHeightSlider;
    public Slider lowInertiaSpeedSlider;
    public Slider highInertiaSpeedSlider;
    public Slider inertiaSpeedPercentageSlider;
    public Slider inertiaDurationSlider;
    public Slider maxInertiaDurationSlider;
    public Slider initialInertiaSpeedSlider;
    public Slider initialInertiaDurationSlider;
    public Slider cameraOffsetSlider;
    public Slider cameraZoomSlider;
    public Slider speedUpSlider;
    public Slider speedDownSlider;
    public Slider speedUpValueSlider;
    public Slider speedDownValueSlider;
    public Toggle keepSpeedToggle;
    public Toggle slowmotionToggle;
    public Toggle landingAnimToggle;
    public Slider cameraFovValueSlider;
    public Slider trickSpeedChangeSlider;
    public Slider inertiaSpeedChangeSlider;
    public Toggle wobbleToggle;
    public Slider maxEdgeTrickDistanceSlider;
    public Slider speedTrickMultiplierSlider;
    public Toggle tricksOnToggle;
    public Toggle environmentOnToggle;
    public Toggle cloudsOnToggle;
    public Slider boardSpeedMinSlider;
    public Slider boardSpeedMaxSlider;
    public Slider boardSpeedInitialSlider;



    /// <summary>
    /// Shows only the first page so the visible page matches activePage, labels the build version,
    /// then fills every control from GameState.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == 0);
        }

        versionText.text = "v" + Application.version;

        Init();
    }

    /// <summary>
    /// Pushes the current GameState values into every control and label, using two, one or zero
    /// decimals or a whole percent per value. Setting Slider.value or Toggle.isOn raises the
    /// control's change event when the value differs, so any handler attached there runs with the
    /// same value. Call it after anything rewrites GameState, as ButtonReset and ButtonPreset1 do.
    /// </summary>
    public void Init()
    {
        rotationText.text = string.Format("{0:F2} ", GameState.Instance.boardRotationSpeed);
        boardRotationSpeedSlider.value = GameState.Instance.boardRotationSpeed;

        maxRotationText.text = string.Format("{0:F2} ", GameState.Instance.maxBoardRotationSpeed);
        maxBoardRotationSpeedSlider.value = GameState.Instance.maxBoardRotationSpeed;

        rotationGrowthText.text = string.Format("{0:F2} ", GameState.Instance.boardRotationGrowth);
        boardRotationGrowthSlider.value = GameState.Instance.boardRotationGrowth;

        highLandingAngleText.text = string.Format("{0:F0} ", GameState.Instance.highLandingAngleThreshold);
        highLandingAngleThresholdSlider.value = GameState.Instance.highLandingAngleThreshold;

        lowLandingAngleText.text = string.Format("{0:F0} ", GameState.Instance.lowLandingAngleThreshold);
        lowLandingAngleThresholdSlider.value = GameState.Instance.lowLandingAngleThreshold;

        gameSpeedText.text = string.Format("{0:F2} ", GameState.Instance.gameSpeed);
        gameSpeedSlider.value = GameState.Instance.gameSpeed;

        // GameState keeps this as a fraction while the slider works in whole percent: 0.35 becomes
        // RoundToInt(35) = 35 on the slider and "35%" in the label.
        lowInertiaHeightText.text = string.Format("{0:F0}%", Mathf.RoundToInt(GameState.Instance.lowInertiaHeight * 100));
        lowInertiaHeightSlider.value = (float)Mathf.RoundToInt(GameState.Instance.lowInertiaHeight * 100);

        lowInertiaSpeedText.text = string.Format("{0:F2} ", GameState.Instance.lowInertiaSpeed);
        lowInertiaSpeedSlider.value = GameState.Instance.lowInertiaSpeed;
        
        highInertiaSpeedText.text = string.Format("{0:F2} ", GameState.Instance.highInertiaSpeed);
        highInertiaSpeedSlider.value = GameState.Instance.highInertiaSpeed;

        // Same fraction-to-percent conversion as lowInertiaHeight; its handler divides by 100 on
        // the way back.
        inertiaSpeedPercentageText.text = string.Format("{0:F0}%", Mathf.RoundToInt(GameState.Instance.inertiaSpeedPercentage * 100));
        inertiaSpeedPercentageSlider.value = (float)Mathf.RoundToInt(GameState.Instance.inertiaSpeedPercentage * 100);

        inertiaDurationText.text = string.Format("{0:F1} ", GameState.Instance.inertiaDuration);
        inertiaDurationSlider.value = GameState.Instance.inertiaDuration;

        maxInertiaDurationText.text = string.Format("{0:F1} ", GameState.Instance.maxInertiaDuration);
        maxInertiaDurationSlider.value = GameState.Instance.maxInertiaDuration;

        initialInertiaSpeedText.text = string.Format("{0:F2} ", GameState.Instance.initialInertiaSpeed);
        initialInertiaSpeedSlider.value = GameState.Instance.initialInertiaSpeed;

        initialInertiaDurationText.text = string.Format("{0:F1} ", GameState.Instance.initialInertiaDuration);
        initialInertiaDurationSlider.value = GameState.Instance.initialInertiaDuration;

        cameraOffsetText.text = string.Format("{0:F1} ", GameState.Instance.cameraOffset);
        cameraOffsetSlider.value = GameState.Instance.cameraOffset;

        cameraZoomText.text = string.Format("{0:F1} ", GameState.Instance.cameraZoom);
        cameraZoomSlider.value = GameState.Instance.cameraZoom;

        cameraFovValueText.text = string.Format("{0:F0} ", GameState.Instance.cameraFov);
        // cameraFov is cast to float for the slider; its handler stores a rounded int back.
        cameraFovValueSlider.value = (float)GameState.Instance.cameraFov;

        speedUpText.text = string.Format("{0:F0} ", GameState.Instance.speedUpPercentage);
        speedUpSlider.value = GameState.Instance.speedUpPercentage;

        speedDownText.text = string.Format("{0:F0} ", GameState.Instance.speedDownPercentage);
        speedDownSlider.value = GameState.Instance.speedDownPercentage;

        speedUpValueText.text = string.Format("{0:F1} ", GameState.Instance.speedUpValue);
        speedUpValueSlider.value = GameState.Instance.speedUpValue;

        speedDownValueText.text = string.Format("{0:F1} ", GameState.Instance.speedDownValue);
        speedDownValueSlider.value = GameState.Instance.speedDownValue;

        trickSpeedChangeValueText.text = string.Format("{0:F1} ", GameState.Instance.trickRotationSpeedChange);
        trickSpeedChangeSlider.value = GameState.Instance.trickRotationSpeedChange;

        inertiaSpeedChangeValueText.text = string.Format("{0:F1} ", GameState.Instance.inertiaSpeedChange);
        inertiaSpeedChangeSlider.value = GameState.Instance.inertiaSpeedChange;

        keepSpeedToggle.isOn = GameState.Instance.keepSpeed;
        slowmotionToggle.isOn = GameState.Instance.slowmotionOn;
        landingAnimToggle.isOn = GameState.Instance.landingAnimationOn;

        wobbleToggle.isOn = GameState.Instance.wobbleOn;

        maxEdgeTrickDistanceValueText.text = string.Format("{0:F1} ", GameState.Instance.maxEdgeTrickDistance);
        maxEdgeTrickDistanceSlider.value = GameState.Instance.maxEdgeTrickDistance;

        // trickPercentageDifference is a fraction shown in whole percent: 0.15 gives 15 on the
        // slider and "15%" in the label.
        speedTrickMultiplierValueText.text = string.Format("{0:F0}%", Mathf.RoundToInt(GameState.Instance.trickPercentageDifference * 100f));
        speedTrickMultiplierSlider.value = Mathf.RoundToInt(GameState.Instance.trickPercentageDifference * 100f);

        // These calls store the same values back into GameState, but they also repaint each button
        // group's highlight and, for the trick position, move the trick buttons holder, which a
        // plain field read would not do.
        TrickButtonPos(GameState.Instance.trickButtonPos);
        CameraMode(GameState.Instance.cameraMode);
        RagdollButton(GameState.Instance.ragdollAnimations);
        ZModeMechanics(GameState.Instance.zMechanics);
        LandingButton(GameState.Instance.ignoreFingerOnLanding);

        tricksOnToggle.isOn = GameState.Instance.tricksOn;
        // The holder is shown or hidden here directly, so its visibility matches tricksOn even
        // when setting isOn changes nothing and raises no event.
        GameState.Instance.uiGame.trickButtonsHolder.gameObject.SetActive(GameState.Instance.tricksOn);

        // Environment and clouds follow the same pattern: set the toggle, then activate or
        // deactivate the object to match the flag.
        environmentOnToggle.isOn = GameState.Instance.environmentOn;
        GameState.Instance.environment.SetActive(GameState.Instance.environmentOn);

        cloudsOnToggle.isOn = GameState.Instance.cloudsOn;
        GameState.Instance.clouds.SetActive(GameState.Instance.cloudsOn);

        // Board speed values are shown with no decimals; their handlers store them as rounded
        // ints.
        boardSpeedMinText.text = string.Format("{0:F0} ", GameState.Instance.boardSpeedMin);
        boardSpeedMinSlider.value = GameState.Instance.boardSpeedMin;

        boardSpeedMaxText.text = string.Format("{0:F0} ", GameState.Instance.boardSpeedMax);
        boardSpeedMaxSlider.value = GameState.Instance.boardSpeedMax;

        boardSpeedInitialText.text = string.Format("{0:F0} ", GameState.Instance.boardSpeedInitial);
        boardSpeedInitialSlider.value = GameState.Instance.boardSpeedInitial;
    }

    void Update()
    {

    }

    /// <summary>
    /// Resets the board, hides the panel and, only when the game is in the Debug state, returns to
    /// the main menu. Deactivating this object does not stop the method, so the state check still
    /// runs after SetActive(false).
    /// </summary>
    public void Close()
    {
        GameState.Instance.board.Reset();
        this.gameObject.SetActive(false);
        if (GameState.currentGameState == gameState.Debug)
        {
            GameState.Instance.gameUI.ChangeState(gameState.MainMenu);
        }
    }

    /// <summary>
    /// Snaps the slider to two decimals before storing: 1.237 becomes RoundToInt(123.7) = 124, then
    /// 1.24, which is written back to the slider. Rounding 1.24 again gives 1.24, so a repeated
    /// call leaves the value unchanged.
    /// </summary>
    public void OnBoardRotationValueChange(Slider _slider)
    {
        _slider.value = (float)(Mathf.RoundToInt(_slider.value * 100.0f)) / 100.0f;
        GameState.Instance.boardRotationSpeed = _slider.value;
        rotationText.text = string.Format("{0:F2} ", _slider.value);
    }

    public void OnMaxBoardRotationValueChange(Slider _slider)
    {
        GameState.Instance.maxBoardRotationSpeed = _slider.value;
        maxRotationText.text = string.Format("{0:F2} ", _slider.value);
    }

    public void OnBoardRotationGrowthValueChange(Slider _slider)
    {
        GameState.Instance.boardRotationGrowth = _slider.value;
        rotationGrowthText.text = string.Format("{0:F2} ", _slider.value);
    }
    
    public void OnHighLandingAngleValueChange(Slider _slider)
    {
        GameState.Instance.highLandingAngleThreshold = _slider.value;
        highLandingAngleText.text = string.Format("{0:F0} ", _slider.value);
    }

    public void OnLowLandingAngleValueChange(Slider _slider)
    {
        GameState.Instance.lowLandingAngleThreshold = _slider.value;
        lowLandingAngleText.text = string.Format("{0:F0} ", _slider.value);
    }

    public void OnGameSpeedValueChange(Slider _slider)
    {
        GameState.Instance.gameSpeed = _slider.value;
        gameSpeedText.text = string.Format("{0:F2} ", _slider.value);
    }

    /// <summary>
    /// The slider gives whole percent and GameState stores a fraction, so 35 becomes 0.35; the
    /// slider value is a float, so the division keeps decimals.
    /// </summary>
    public void OnLowInertiaHeightValueChange(Slider _slider)
    {
        GameState.Instance.lowInertiaHeight = _slider.value/100;
        lowInertiaHeightText.text = string.Format("{0:F0}%", _slider.value);
    }

    public void OnLowInertiaValueChange(Slider _slider)
    {
        GameState.Instance.lowInertiaSpeed = _slider.value;
        lowInertiaSpeedText.text = string.Format("{0:F2} ", _slider.value);
    }

    public void OnHighInertiaValueChange(Slider _slider)
    {
        GameState.Instance.highInertiaSpeed = _slider.value;
        highInertiaSpeedText.text = string.Format("{0:F2} ", _slider.value);
    }

    public void OnInertiaSpeedPercentageValueChange(Slider _slider)
    {
        // Same whole-percent to fraction conversion as OnLowInertiaHeightValueChange: 40 on the
        // slider stores 0.4.
        GameState.Instance.inertiaSpeedPercentage = _slider.value/100;
        inertiaSpeedPercentageText.text = string.Format("{0:F0}%", _slider.value);
    }

    public void OnInertiaDurationValueChange(Slider _slider)
    {
        GameState.Instance.inertiaDuration = _slider.value;
        inertiaDurationText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnMaxInertiaDurationValueChange(Slider _slider)
    {
        GameState.Instance.maxInertiaDuration = _slider.value;
        maxInertiaDurationText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnInitialInertiaValueChange(Slider _slider)
    {
        GameState.Instance.initialInertiaSpeed = _slider.value;
        initialInertiaSpeedText.text = string.Format("{0:F2} ", _slider.value);
    }

    public void OnInitialInertiaDurationValueChange(Slider _slider)
    {
        GameState.Instance.initialInertiaDuration = _slider.value;
        initialInertiaDurationText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnCameraOffsetValueChange(Slider _slider)
    {
        GameState.Instance.cameraOffset = _slider.value;
        cameraOffsetText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnCameraZoomValueChange(Slider _slider)
    {
        GameState.Instance.cameraZoom = _slider.value;
        cameraZoomText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnSpeedUpValueChange(Slider _slider)
    {
        // speedUpPercentage is stored as the raw slider number, not divided by 100 like the
        // fraction values, and its label has no percent sign.
        GameState.Instance.speedUpPercentage = _slider.value;
        speedUpText.text = string.Format("{0:F0} ", _slider.value);
    }

    public void OnSpeedDownValueChange(Slider _slider)
    {
        GameState.Instance.speedDownPercentage = _slider.value;
        speedDownText.text = string.Format("{0:F0} ", _slider.value);
    }

    public void OnSpeedUpValueValueChange(Slider _slider)
    {
        GameState.Instance.speedUpValue = _slider.value;
        speedUpValueText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnSpeedDownValueValueChange(Slider _slider)
    {
        GameState.Instance.speedDownValue = _slider.value;
        speedDownValueText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnCameraFovValueChange(Slider _slider)
    {
        // Stored rounded to an int while the label formats the raw float with F0, so 59.6 is
        // stored as 60 and shown as "60".
        GameState.Instance.cameraFov = Mathf.RoundToInt(_slider.value);
        cameraFovValueText.text = string.Format("{0:F0} ", _slider.value);
    }

    public void OnTrickSpeedChangeChange(Slider _slider)
    {
        GameState.Instance.trickRotationSpeedChange = _slider.value;
        trickSpeedChangeValueText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnInertiaSpeedChangeChange(Slider _slider)
    {
        GameState.Instance.inertiaSpeedChange = _slider.value;
        inertiaSpeedChangeValueText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnMaxEdgeTrickDistanceChange(Slider _slider)
    {
        GameState.Instance.maxEdgeTrickDistance = _slider.value;
        maxEdgeTrickDistanceValueText.text = string.Format("{0:F1} ", _slider.value);
    }

    public void OnSpeedTrickMultiplierChange(Slider _slider)
    {
        // Whole-percent slider stored as a fraction in trickPercentageDifference: 15 becomes 0.15
        // and is shown as "15%".
        GameState.Instance.trickPercentageDifference = _slider.value/100;
        speedTrickMultiplierValueText.text = string.Format("{0:F0}%", _slider.value);
    }

    /// <summary>
    /// These toggle handlers copy isOn straight into GameState and change no other object.
    /// </summary>
    public void OnKeepSpeedToggleChanged(Toggle _toggle)
    {
        GameState.Instance.keepSpeed = _toggle.isOn;
    }

    public void OnWobbleToggleChanged(Toggle _toggle)
    {
        GameState.Instance.wobbleOn = _toggle.isOn;
    }

    public void OnSlowmotionToggleChanged(Toggle _toggle)
    {
        GameState.Instance.slowmotionOn = _toggle.isOn;
    }

    public void OnLandingAnimationToggleChanged(Toggle _toggle)
    {
        GameState.Instance.landingAnimationOn = _toggle.isOn;
    }

    public void OnTricksToggleChanged(Toggle _toggle)
    {
        GameState.Instance.tricksOn = _toggle.isOn;
        // Also shows or hides the in-game trick buttons at once, in the same way Init does.
        GameState.Instance.uiGame.trickButtonsHolder.gameObject.SetActive(GameState.Instance.tricksOn);
    }

    public void OnEnvironmentToggleChanged(Toggle _toggle)
    {
        GameState.Instance.environmentOn = _toggle.isOn;
        GameState.Instance.environment.SetActive(GameState.Instance.environmentOn);
    }

    public void OnCloudsToggleChanged(Toggle _toggle)
    {
        GameState.Instance.cloudsOn = _toggle.isOn;
        GameState.Instance.clouds.SetActive(GameState.Instance.cloudsOn);
    }

    public void OnBoardSpeedMinValueChange(Slider _slider)
    {
        // Board speed limits are kept as ints: 12.6 stores 13, and the F0 label shows "13".
        GameState.Instance.boardSpeedMin = Mathf.RoundToInt(_slider.value);
        boardSpeedMinText.text = string.Format("{0:F0} ", _slider.value);
    }

    public void OnBoardSpeedMaxValueChange(Slider _slider)
    {
        GameState.Instance.boardSpeedMax = Mathf.RoundToInt(_slider.value);
        boardSpeedMaxText.text = string.Format("{0:F0} ", _slider.value);
    }

    public void OnBoardSpeedInitialValueChange(Slider _slider)
    {
        GameState.Instance.boardSpeedInitial = Mathf.RoundToInt(_slider.value);
        boardSpeedInitialText.text = string.Format("{0:F0} ", _slider.value);
    }

    /// <summary>
    /// Stores the trick button position choice, highlights its button and moves the in-game trick
    /// buttons holder. _value must be a valid index into trickButtonPos, because it is used as an
    /// index before the layout branch. Min and max anchors are set equal, so the holder does not
    /// stretch and sizeDelta is its full size.
    /// </summary>
    public void TrickButtonPos(int _value)
    {
        GameState.Instance.trickButtonPos = _value;

        for (int i = 0; i < trickButtonPos.Length; i++)
        {
            trickButtonPos[i].color = Color.white;
        }

        trickButtonPos[_value].color = selectedColor;
        
        if (_value == 0)
        {
            // Case 0: anchored at the middle of the right edge, offset 50 left and 100 down, as a
            // 100 by 500 column.
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchorMin = new Vector2(1.0f, 0.5f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchorMax = new Vector2(1.0f, 0.5f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50.0f, -100.0f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(100.0f, 500.0f);
        }
        else if (_value == 1)
        {
            // Case 1: mirror of case 0 on the left edge, offset 50 right instead of left.
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, 0.5f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchorMax = new Vector2(0.0f, 0.5f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(50.0f, -100.0f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(100.0f, 500.0f);
        }
        else
        {
            // Any other value: anchored at the bottom centre, raised 50, as a 700 by 100 row.
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.0f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.0f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 50.0f);
            GameState.Instance.uiGame.trickButtonsHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(700.0f, 100.0f);
        }
    }

    /// <summary>
    /// Stores the camera mode and highlights its button; _value indexes cameraButtons directly, so
    /// it must be within the array.
    /// </summary>
    public void CameraMode(int _value)
    {
        GameState.Instance.cameraMode = _value;

        for (int i = 0; i < cameraButtons.Length; i++)
        {
            cameraButtons[i].color = Color.white;
        }

        cameraButtons[_value].color = selectedColor;
    }

    /// <summary>
    /// true highlights index 0 and false index 1, so ragdollButtons needs at least two entries.
    /// </summary>
    public void RagdollButton(bool _on)
    {
        GameState.Instance.ragdollAnimations = _on;

        for (int i = 0; i < ragdollButtons.Length; i++)
        {
            ragdollButtons[i].color = Color.white;
        }

        ragdollButtons[(_on ? 0 : 1)].color = selectedColor;
    }

    /// <summary>
    /// Same pattern as CameraMode: _value is both the stored z mechanics choice and the index of
    /// the button to highlight.
    /// </summary>
    public void ZModeMechanics(int _value)
    {
        GameState.Instance.zMechanics = _value;

        for (int i = 0; i < zModeButtons.Length; i++)
        {
            zModeButtons[i].color = Color.white;
        }

        zModeButtons[_value].color = selectedColor;
    }

    /// <summary>
    /// Same layout as RagdollButton: index 0 stands for ignoring the finger on landing and index 1
    /// for not ignoring it.
    /// </summary>
    public void LandingButton(bool _ignore)
    {
        GameState.Instance.ignoreFingerOnLanding = _ignore;

        for (int i = 0; i < landingButtons.Length; i++)
        {
            landingButtons[i].color = Color.white;
        }

        landingButtons[(_ignore ? 0 : 1)].color = selectedColor;
    }

    public void RampButton(int _value)
    {
    }

    /// <summary>
    /// Cycles to the next page and wraps around: with 3 pages, 2 goes to 3 and then 3 % 3 = 0. At
    /// least one page is needed, since a modulo by zero throws. All other pages are hidden, so
    /// exactly one is active.
    /// </summary>
    public void ButtonPage()
    {
        activePage++;
        activePage %= pages.Length;

        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == activePage);
        }
    }

    /// <summary>
    /// GameState is reset first so that Init shows the reset values and reapplies layout and
    /// visibility; SaveBase runs last on the refreshed state.
    /// </summary>
    public void ButtonReset()
    {
        GameState.Instance.Reset();
        Init();
        GameState.Instance.SaveBase();
    }

    /// <summary>
    /// Same sequence as ButtonReset, starting from ResetPreset1 instead of Reset.
    /// </summary>
    public void ButtonPreset1()
    {
        GameState.Instance.ResetPreset1();
        Init();
        GameState.Instance.SaveBase();
    }
}
