/*
 * Builds a horizontally scrolling carousel of trick buttons, one per entry in the game data's
 * trick list, each holding a posed preview of the currently selected character and board. OnEnable
 * reloads the tricks, works out which screen to return to, rebuilds the buttons in Init and
 * relabels the toggle. Update turns mouse or touch drags into a horizontal offset with inertia,
 * then eases the offset onto the nearest slot. UpdateItems lays the buttons out from that offset
 * and refreshes the name, info, buttons and check marks whenever the centred trick changes.
 * ActivateTrickToggle flips a trick's activated flag and updates the toggle and check images.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UITrick : MonoBehaviour {

    /// <summary>
    /// One instantiated button per trick, in the same order as the data's trick list, so an index
    /// here is also an index into that list.
    /// </summary>
    private GameObject[] shopItems;

    public Transform itemsSlotsHolder;

	/// <summary>
	/// Only the x value is read: it is the spacing between slots, so slot i sits at i * 300 plus
	/// offsetX.
	/// </summary>
	private Vector2 buttonSize = new Vector2(300f, 250f);
	private Vector2 dragStart;
	private float lastDiff;
	private bool dragging;

	/// <summary>
	/// Scales that UpdateItems eases each button toward, with 1.2 for the centred button and 0.75
	/// for all others.
	/// </summary>
	private static float unselectedScale = 0.75f;
	private static float selectedScale = 1.2f;
	public int selectedItemIndex;
	/// <summary>
	/// A value of -1 means no item has been centred yet; UpdateItems only switches the vending and
	/// toggle buttons once this is 0 or more.
	/// </summary>
	private int previousItemIndex = -1;
	private float selectedPosX;

	/// <summary>
	/// Horizontal scroll offset, kept between -(count - 1) * 300 and 0, so the centred slot is the
	/// one closest to -offsetX / 300.
	/// </summary>
	private float offsetX;
	/// <summary>
	/// Per-frame drag distance in scaled units; after release it is applied again each frame as
	/// inertia.
	/// </summary>
	private float velocity;

	private float currAngle;
	private Quaternion rbRotation = Quaternion.identity;

	public GameObject vendingButton;
	public GameObject toggleButton;

	/// <summary>
	/// Screen this menu returns to, resolved in OnEnable and kept unchanged if the previous state
	/// matches none of its cases.
	/// </summary>
	public gameState previousGameState;

	/// <summary>
	/// Id of the centred trick. Init compares every trick's id with this value to fill in the
	/// detail texts.
	/// </summary>
	int selectedTrickId;

	public TextMeshProUGUI itemNameText;
	public TextMeshProUGUI itemInfoText;
	public TextMeshProUGUI difficultyText;
	public TextMeshProUGUI pointsText;

	public UIToggle activateTrickToggle;

	public int tricksCharacterId;

	/// <summary>
	/// Per-slot x offset for the model holder; it needs at least as many entries as there are
	/// tricks, or Init goes out of range.
	/// </summary>
	public float[] trickOffsets;

	public TextMeshProUGUI countText;

	void Awake()
    {
        
    }

	void OnEnable()
    {
        // Tricks are reloaded before Init, so the buttons reflect the freshly loaded unlocked and
        // activated flags.
        GameState.Instance.data.LoadTricksCloud();

		// Coming back from the character or board screen reuses that screen's own return target,
		// so leaving this menu skips past it instead of looping back.
		if(GameState.previousGameState == gameState.Character)
		{
			previousGameState = GameState.Instance.gameUI.UICharacter.GetComponent<UICharacter> ().previousGameState;
		}
		else if(GameState.previousGameState == gameState.Board)
		{
			previousGameState = GameState.Instance.gameUI.UIBoard.GetComponent<UIBoard> ().previousGameState;
		}
		else if(GameState.previousGameState == gameState.MainMenu || GameState.previousGameState == gameState.GameOver || GameState.previousGameState == gameState.Map)
		{
			previousGameState = GameState.previousGameState;
		}

		Init ();
        OnChinesization();
	}

	public void Init()
    {
		int length = GameState.Instance.data.tricks.Count;

		// Buttons from an earlier enable are destroyed right away so the rebuilt row does not
		// stack on top of the old one.
		if (shopItems != null) {
			for(int i = 0; i < shopItems.Length; i++)
			{
				if (shopItems [i] != null) {
					DestroyImmediate (shopItems [i]);
				}
			}
		}

		shopItems = new GameObject[length];

		for (int i = 0; i < length; i++) 
		{
			shopItems [i] = Instantiate (Resources.Load(GameState.prefabsPath + "TrickButton"), new Vector3(i * buttonSize.x,0f,0f),Quaternion.identity) as GameObject;
			shopItems [i].GetComponent<ShopButton> ().iap_id = GameState.Instance.data.tricks [i].iap_id;
			string iconPath = "FPS-Ttricks_" + GameState.Instance.data.tricks[i].icon_name + "_Unselected";
			shopItems [i].GetComponent<ShopButton> ().itemImage.sprite = Resources.Load<Sprite> (GameState.trickIconsPath + iconPath);
			shopItems [i].GetComponent<ShopButton> ().itemImage.SetNativeSize ();
			shopItems [i].SetActive (true);
			// Parenting with worldPositionStays false keeps local coordinates; UpdateItems later
			// sets the real slot position from offsetX.
			shopItems [i].transform.SetParent (itemsSlotsHolder, false);

			// An unlocked and activated trick shows the enabled check, an unlocked but inactive
			// one shows the disabled check, and a locked trick shows neither.
			if (GameState.Instance.data.tricks [i].unlocked) 
			{
				if (GameState.Instance.data.tricks [i].activated) {
					shopItems [i].GetComponent<ShopButton> ().checkEnabledImage.enabled = true;
					shopItems [i].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
				} else {
					shopItems [i].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
					shopItems [i].GetComponent<ShopButton> ().checkDisabledImage.enabled = true;
				}
			} 
			else 
			{
				shopItems [i].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
				shopItems [i].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
			}

			shopItems [i].SetActive (true);

			Data.Character character = GameState.Instance.data.GetCharacter (GameState.Instance.data.selectedCharacterId);

			// Each button gets its own instance of the selected character model, scaled by 220
			// inside the button's model holder.
			GameObject itemObject = Instantiate (Resources.Load (GameState.prefabsPath + character.prefab_name),Vector3.zero,Quaternion.identity) as GameObject;
			itemObject.SetActive (true);

			shopItems [i].GetComponent<ShopButton> ().itemModelHolder.transform.localScale = Vector3.one * 220f;
			shopItems [i].GetComponent<ShopButton> ().itemModelHolder.GetComponent<RectTransform> ().anchoredPosition = new Vector2(trickOffsets[i],shopItems [i].GetComponent<ShopButton> ().itemModelHolder.GetComponent<RectTransform> ().anchoredPosition.y);
			itemObject.transform.SetParent (shopItems [i].GetComponent<ShopButton> ().itemModelHolder.transform, false);

			itemObject.GetComponent<GameCharacter> ().SetRimLight (GameState.Instance.rimLightOn);

			//Change board model
			string boardPrefab = GameState.Instance.data.GetBoard (GameState.Instance.data.selectedBoardId).prefab_name;
			// A temporary board instance only supplies its mesh and material to the character's
			// board, then is destroyed at once.
			GameObject boardObject = Instantiate (Resources.Load(GameState.prefabsPath + boardPrefab),Vector3.zero,Quaternion.identity) as GameObject;

			itemObject.GetComponent<GameCharacter> ().board.GetComponent<MeshFilter>().mesh  = boardObject.GetComponent<MeshFilter> ().mesh;
			itemObject.GetComponent<GameCharacter> ().board.GetComponent<MeshRenderer>().material = boardObject.GetComponent<MeshRenderer> ().material;

			DestroyImmediate (boardObject);

			Animator animator = itemObject.transform.GetComponentInChildren<Animator> ();
			animator.runtimeAnimatorController = Resources.Load (GameState.animationControllerPath + "TricksAnimatorController") as RuntimeAnimatorController;
			animator.SetLayerWeight (GameState.Instance.data.GetCharacterAnimLayer (character.id), 1f);
			animator.SetFloat ("trick", (float)GameState.Instance.data.tricks [i].mecanim_id);
			// Speed 0 freezes the animator, so each preview holds a still pose chosen by the
			// trick's mecanim_id on the character's animation layer.
			animator.speed = 0f;

		    //Set character ui layer
			foreach (Transform t in itemObject.GetComponentsInChildren<Transform>(true)) {
				t.gameObject.layer = LayerMask.NameToLayer ("UI");

				if (t.GetComponent<BoxCollider> ()) {
					DestroyImmediate (t.GetComponent<BoxCollider> ());
				}

				if (t.GetComponent<SphereCollider> ()) {
					DestroyImmediate (t.GetComponent<SphereCollider> ());
				}

				if (t.GetComponent<CapsuleCollider> ()) {
					DestroyImmediate (t.GetComponent<CapsuleCollider> ());
				}
			}

			foreach (Rigidbody r in itemObject.GetComponentsInChildren<Rigidbody> ()) {
				r.isKinematic = true;
			}

			if (GameState.Instance.data.tricks [i].id == selectedTrickId) {

				// Trick ids above 0 show the vending button while locked and the toggle once
				// unlocked, and ids of 0 or less show neither.
				if (GameState.Instance.data.tricks [i].id > 0) {
					if (!GameState.Instance.data.tricks [i].unlocked) {
						vendingButton.SetActive (true);
						toggleButton.SetActive (false);
					} else {
						vendingButton.SetActive (false);
						toggleButton.SetActive (true);
					}
				} else {
					vendingButton.SetActive (false);
					toggleButton.SetActive (false);
				}

				activateTrickToggle.SetOn (GameState.Instance.data.tricks [i].activated);

				itemInfoText.text = GameState.Instance.data.tricks [i].GetTypeString() + " 技巧";
				difficultyText.text = "难度: <color=#FFCB00>" + GameState.Instance.data.tricks [i].GetDifficultyString();
				pointsText.text = "系数: <color=#FFCB00>" + GameState.Instance.data.tricks[i].points;
			}
		}

		// Subtraction happens before the string joins, so 12 tricks with 4 locked display as
		// "8/12".
		countText.text = (GameState.Instance.data.tricks.Count - GameState.Instance.data.GetLockedTrickCount() + "/" + GameState.Instance.data.tricks.Count);
	}

    void Update()
    {
		// On Android the back key closes the help dialogue if it is open and otherwise goes
		// straight to the main menu.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (GameState.Instance.gameUI.UIHelpPoints.activeSelf) {
					GameState.Instance.gameUI.UIHelpPoints.GetComponent<UIDialogue> ().Close ();
				} else {
					GameState.Instance.gameUI.ChangeState (gameState.MainMenu);
				}
			}
		}

		if (Input.GetMouseButtonDown (0)) {
			dragStart = Input.mousePosition;
			float dragStartRelativeY = dragStart.y / Screen.height;

			// A drag only starts when the press lands between 30% and 80% of screen height, so
			// taps on the top and bottom bars do not scroll.
			if (dragStartRelativeY > 0.3f && dragStartRelativeY < 0.8f) {
				dragging = true;
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			dragging = false;
			UpdateItems (false);
		}

		if (Input.GetMouseButton (0)) {
			if (dragging) {
				Vector2 curr = Input.mousePosition;
				// Dividing by screenScale turns pixels into layout units: dragging 60 pixels right
				// at scale 2 raises offsetX by 30.
				offsetX -= (dragStart.x - curr.x) / GameState.screenScale;
				offsetX = Mathf.Clamp (offsetX, -(shopItems.Length - 1) * buttonSize.x , 0);
				// Velocity is only the latest frame's movement, so holding still before release
				// leaves no inertia.
				velocity = (dragStart.x - curr.x) / GameState.screenScale;
				dragStart = curr;
				UpdateItems (false);
			}
		} 
		else 
		{
			// Inertia decays by 0.9 before each step and drops to zero below 3, so a release at 20
			// moves 18, 16.2 and so on for 19 frames.
			if (Mathf.Abs (velocity) > 0.01f) {
				velocity *= 0.9f;
				if (Mathf.Abs (velocity) < 3f) {
					velocity = 0f;
				}
				offsetX -= velocity;
				offsetX = Mathf.Clamp (offsetX, -(shopItems.Length - 1) * buttonSize.x, 0);
			} 
			else 
			{
				// Once inertia is gone the offset eases about 10% per frame at 60 fps toward the
				// centred slot, e.g. -selectedItemIndex * 300.
				offsetX = Mathf.Lerp(offsetX, -selectedItemIndex * buttonSize.x, 0.1f * Time.unscaledDeltaTime * 60f);
			}

			UpdateItems (false);
		}
    }

	public void UpdateItems(bool _instant)
    {
		for (int i = 0; i < shopItems.Length; i++) {
			float scale;

			// A button is centred when its slot lies within half a spacing (150) of zero, e.g.
			// offsetX -420 puts slot 1 at -120 and selects it.
			if(Mathf.Abs(i * buttonSize.x + offsetX) < (buttonSize.x /2f))
			{
				selectedItemIndex = i;
				// The name, texts, buttons and check marks are refreshed only when the centred
				// index changes, not on every frame.
				if (previousItemIndex != selectedItemIndex) 
				{
					scale = Mathf.Lerp (shopItems [i].GetComponent<RectTransform> ().localScale.x, selectedScale , Time.unscaledDeltaTime * 10f);
					string iap_id = shopItems [i].GetComponent<ShopButton> ().iap_id;
					Data.Trick trick = GameState.Instance.data.GetTrick(iap_id);
					itemNameText.text = trick.name;
					selectedTrickId = trick.id;

					if (previousItemIndex >= 0) 
					{
						if (trick.id > 0) {
							if (!trick.unlocked) {
								vendingButton.SetActive (true);
								toggleButton.SetActive (false);
							} else {
								vendingButton.SetActive (false);
								toggleButton.SetActive (true);
							}
						} else {
							vendingButton.SetActive (false);
							toggleButton.SetActive (false);
						}
					}

					previousItemIndex = selectedItemIndex;

					if (trick.unlocked) {
						if (trick.activated) {
							shopItems [i].GetComponent<ShopButton> ().checkEnabledImage.enabled = true;
							shopItems [i].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
						} else {
							shopItems [i].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
							shopItems [i].GetComponent<ShopButton> ().checkDisabledImage.enabled = true;
						}
					} else {
						shopItems [i].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
						shopItems [i].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
					}

					activateTrickToggle.SetOn(trick.activated);

					itemInfoText.text = trick.GetTypeString() + " 技巧";
					difficultyText.text = "难度: <color=#FFCB00>" + trick.GetDifficultyString();
					pointsText.text = "系数: <color=#FFCB00>" + trick.points;
				}
				shopItems [i].GetComponent<RectTransform> ().localPosition = new Vector3 (i * buttonSize.x + offsetX, 0, 0f);
				scale = Mathf.Lerp (shopItems [i].GetComponent<RectTransform> ().localScale.x, selectedScale , Time.unscaledDeltaTime * 10f);
			}
			else
			{
				shopItems [i].GetComponent<RectTransform> ().localPosition = new Vector3 (i * buttonSize.x + offsetX, 0, 0f);
				scale = Mathf.Lerp (shopItems [i].GetComponent<RectTransform> ().localScale.x, unselectedScale , Time.unscaledDeltaTime * 10f);
			}

			// Scales ease at a rate of ten times the unscaled frame time, so they still animate
			// when the game's timeScale is 0.
			shopItems [i].GetComponent<RectTransform> ().localScale = new Vector3 (scale, scale, 1);
		}

		countText.text = (GameState.Instance.data.tricks.Count - GameState.Instance.data.GetLockedTrickCount() + "/" + GameState.Instance.data.tricks.Count);
    }

	public void ButtonHelpPoints()
	{
		GameState.Instance.gameUI.ShowHelpPointsDialogue ();
	}

	public void ActivateTrickToggle()
	{
		// The trick is found through the iap_id stored on the button, and the toggle, sound and
		// check images all follow the new flag.
		string iap_id = shopItems [selectedTrickId].GetComponent<ShopButton> ().iap_id;
		Data.Trick trick = GameState.Instance.data.GetTrick (iap_id);
		trick.activated = !trick.activated;

		activateTrickToggle.SetOn (trick.activated);

		if (trick.activated) 
		{
			SoundManager.Instance.PlayClipAtPoint (SoundManager.Instance.sfx_settingsSwitch_on,transform.position, pitchVariance.None, 1f);
			shopItems [selectedTrickId].GetComponent<ShopButton> ().checkEnabledImage.enabled = true;
			shopItems [selectedTrickId].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
		} 
		else 
		{
			SoundManager.Instance.PlayClipAtPoint (SoundManager.Instance.sfx_settingsSwitch_off,transform.position, pitchVariance.None, 1f);
			shopItems [selectedTrickId].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
			shopItems [selectedTrickId].GetComponent<ShopButton> ().checkDisabledImage.enabled = true;
		}
	}
    #region
    /// <summary>
    /// Sets the toggle's off and on labels and its heading by hierarchy path; Transform.Find
    /// returns null if a path is missing, which would make these lines throw.
    /// </summary>
    private void OnChinesization()
    {
        transform.Find("BgImage/ButtonToggleHolder/ActivateTrickToggle/ImageOff/TextOff").GetComponent<TextMeshProUGUI>().text = "关";
        transform.Find("BgImage/ButtonToggleHolder/ActivateTrickToggle/ImageOn/TextOn").GetComponent<TextMeshProUGUI>().text = "开";   
        transform.Find("BgImage/ButtonToggleHolder/ActiveText").GetComponent<TextMeshProUGUI>().text = "使用技巧";
    }
    #endregion
}
