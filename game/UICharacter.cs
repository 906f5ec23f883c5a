/*
 * Drives a character selection screen: a horizontally scrolling carousel of buttons, one per entry
 * in the game data's character list, and a panel that shows and trains the centered character's
 * two skills. Init builds the buttons and 3D previews once; each frame Update turns pointer input
 * into a shared offsetX and velocity, and UpdateItems turns offsetX into the centered index,
 * scales and button states. Every handler acts on shopItems[selectedItemIndex], so Init must have
 * run before any of them. Training costs coins, runs on a UTC timer stored on the character, and
 * can be finished early by an ad or gems, after which the data is saved.
 */
using UnityEngine;
using System;
using System.Linq;
using TMPro;

public class UICharacter : MonoBehaviour
{
		[Header("Name")]
		public GameObject UISetName;

		[Header("Technique")]
		public UnityEngine.UI.Image techniqueTrainFill;
		public UnityEngine.UI.Image techniqueUpgradeSlot;
		public TMPro.TextMeshProUGUI techniqueCostText;
		public GameObject buttonStartTechnique;
		public GameObject buttonFinishTechniqueAd;
		public GameObject buttonFinishTechniqueGems;
		public TMPro.TextMeshProUGUI techniqueTrainingText;
		public TMPro.TextMeshProUGUI techniqueGemCostText;

		[Header("Coincentration")]
		public UnityEngine.UI.Image coincentrationTrainFill;
		public UnityEngine.UI.Image coincentrationUpgradeSlot;
		public TMPro.TextMeshProUGUI coincentrationCostText;
		public GameObject buttonStartCoincentration;
		public GameObject buttonFinishCoincentrationAd;
		public GameObject buttonFinishCoincentrationGems;
		public TMPro.TextMeshProUGUI coincentrationTrainingText;
		public TMPro.TextMeshProUGUI coincentrationGemCostText;
		public TMPro.TMP_InputField nameInputField;

		/// <summary>
		/// Only x is used: it is both the spacing between buttons in the holder and the unit for
		/// the offset, clamp and snap calculations.
		/// </summary>
		private Vector2 buttonSize = new Vector2(300, 250);
		/// <summary>
		/// Filled in Init in the same order as the character list; later code finds a button's
		/// character through its iap_id rather than its index.
		/// </summary>
		private GameObject[] shopItems;
		public Transform itemsSlotsHolder;
		/// <summary>
		/// While dragging this is moved to the current pointer position every frame, so it holds
		/// the previous frame's position rather than where the press began.
		/// </summary>
		private Vector2 dragStart;
		private float lastDiff;
		private bool dragging;
		/// <summary>
		/// The targets that every button's scale is eased toward, for off-center and centered
		/// buttons.
		/// </summary>
		private static float unselectedScale = 0.75f, selectedScale = 1.1f;

		/// <summary>
		/// Set by Init to the saved selected character, then by UpdateItems to whichever button is
		/// centered; read by all button handlers.
		/// </summary>
		public int selectedItemIndex;
		private float selectedPosX;
		/// <summary>
		/// The holder's local x, kept between -(count-1)*300 and 0; item i is centered when offsetX
		/// equals -i*300.
		/// </summary>
		private float offsetX;
		/// <summary>
		/// Horizontal movement in holder units during the last drag frame; after release it drives
		/// the coasting scroll.
		/// </summary>
		private float velocity;
		/// <summary>
		/// Starts at -1 so the first UpdateItems pass after Init records the index without
		/// overwriting the buy/select buttons that Init already set.
		/// </summary>
		private int previousItemIndex = -1;

		[Header("Info")]
		public TMPro.TextMeshProUGUI itemNameText;

		public UnityEngine.UI.Button selectButton;
		public UnityEngine.UI.Button selectedButton;
		public GameObject buyButton;
		public TMPro.TextMeshProUGUI priceText; 
		public GameObject vendingButton;

		/// <summary>
		/// Copied in OnEnable from the screen this one was opened from.
		/// </summary>
		public gameState previousGameState;
		/// <summary>
		/// Total absolute horizontal pointer travel in pixels for the current touch; under 10 at
		/// release counts as a tap.
		/// </summary>
		private float dragAmount;

		void Awake()
		{
				// Init runs before the label setup so shopItems exists before OnEnable and Update
				// index into it.
				Init();
				OnChinesization();
		}

		public void Init()
		{
				// The name dialog and both countdown labels start hidden; UpdateCharacterInfo
				// shows the labels while training runs.
				UISetName.SetActive(false);

				techniqueTrainingText.enabled = false;
				coincentrationTrainingText.enabled = false;

				int shopItemsCount = GameState.Instance.data.characters.Count;
				shopItems = new GameObject[shopItemsCount];
				//creating character items from database
				for (int shopIndex = 0; shopIndex < shopItemsCount; shopIndex++)
				{
						//setting each shop item template
						shopItems [shopIndex] = Instantiate (Resources.Load (GameState.prefabsPath + "CharacterButton"), new Vector3 (shopIndex * buttonSize.x, 0, 0), Quaternion.identity) as GameObject;
						shopItems [shopIndex].GetComponent<ShopButton> ().iap_id = GameState.Instance.data.characters [shopIndex].iap_id;
						shopItems [shopIndex].GetComponent<ShopButton> ().itemImage.enabled = false;

						// Check images: unlocked and selected shows the enabled check, unlocked
						// but not selected shows the disabled one, locked shows neither.
						// UpdateItemsInfo and ButtonSelect repeat the same rule.
						if (GameState.Instance.data.characters [shopIndex].unlocked) {
								if (GameState.Instance.data.characters [shopIndex].id == GameState.Instance.data.selectedCharacterId) {
										shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = GameState.Instance.data.characters [shopIndex].unlocked;
										shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
								} else {
										shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
										shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = GameState.Instance.data.characters [shopIndex].unlocked;
								}
						} else {
								shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
								shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
						}

						shopItems [shopIndex].SetActive (true);
						// SetParent with worldPositionStays false keeps the instantiation x as the
						// local position, so button 3 sits at x = 900 in the holder, as the offset
						// math expects.
						shopItems [shopIndex].transform.SetParent (itemsSlotsHolder, false);

						//setting item model
						GameObject itemModel = Instantiate (
								                       Resources.Load (GameState.prefabsPath + GameState.Instance.data.characters [shopIndex].prefab_name), 
								                       Vector3.zero, Quaternion.identity) as GameObject;
						itemModel.SetActive (true);
						// The holder is scaled up by 280 so a model built in world units appears
						// at UI size inside the button.
						shopItems [shopIndex].GetComponent<ShopButton> ().itemModelHolder.transform.localScale = Vector3.one * 280;
						itemModel.transform.SetParent (shopItems [shopIndex].GetComponent<ShopButton> ().itemModelHolder.transform, false);

						itemModel.GetComponent<GameCharacter> ().SetRimLight (GameState.Instance.rimLightOn);
						Animator anim = itemModel.transform.GetComponentInChildren<Animator> ();
						// Gives weight 1 to the animation layer that the data assigns to this
						// character, then starts the idle clip.
						anim.SetLayerWeight (GameState.Instance.data.GetCharacterAnimLayer (GameState.Instance.data.characters [shopIndex].id), 1);
						anim.Play ("Idle");

						//prepare for UI
						foreach (Transform t in itemModel.GetComponentsInChildren<Transform>(true)) {
								// Every child, including inactive ones, is moved to the UI layer.
								// Its box, sphere and capsule colliders are removed at once.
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

						// Rigidbodies become kinematic so physics cannot move the preview out of
						// its button.
						foreach (Rigidbody rb in itemModel.GetComponentsInChildren<Rigidbody>()) {
								rb.isKinematic = true;
						}

						// Initial selected item
						if (GameState.Instance.data.characters [shopIndex].id == GameState.Instance.data.selectedCharacterId) {
								selectedItemIndex = shopIndex;

								if (!GameState.Instance.data.characters [shopIndex].unlocked) {
										buyButton.SetActive (true);
										priceText.text = GameState.Instance.data.characters [shopIndex].price;
										selectButton.gameObject.SetActive (false);
										selectedButton.gameObject.SetActive (false);
										vendingButton.SetActive (true);

								} else {
										buyButton.SetActive (false);
										selectButton.gameObject.SetActive (false);
										selectedButton.gameObject.SetActive (true);
										vendingButton.SetActive (false);
								}
						}
				}
				// Scrolls the holder so the saved character is centered; selected index 2 gives
				// offsetX -600.
				offsetX = -selectedItemIndex * buttonSize.x;
				itemsSlotsHolder.GetComponent<RectTransform> ().localPosition = new Vector3 (offsetX, itemsSlotsHolder.localPosition.y, itemsSlotsHolder.localPosition.z);

			    // Shows unlocked over total: 8 characters with 3 locked gives "5/8".
			    countText.text = (GameState.Instance.data.characters.Count - GameState.Instance.data.GetLockedCharacterCount()) + "/" + GameState.Instance.data.characters.Count;
		}

		void Update()
		{
				// exit state to main menu
				if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
				{
						GameState.Instance.gameUI.ChangeState(gameState.MainMenu);
				}
				// update items
				if (Input.GetMouseButtonDown (0)) {
						dragStart = Input.mousePosition;

						// Only presses between 40% and 95% of the screen height, measured from the
						// bottom, start a drag; on a 1920-pixel-high screen that is y from 768 to
						// 1824.
						float dragStartRelativeY = dragStart.y / Screen.height;
						if (dragStartRelativeY > 0.4f && dragStartRelativeY < 0.95f)
						{
								dragging = true;
								// Travel is reset only when the carousel has nearly stopped.
								// Touching it while it still coasts keeps the earlier travel, so
								// releasing does not count as a tap.
								if (Math.Abs(velocity) < 1) {
										dragAmount = 0;
								}
						}
				}
				if (Input.GetMouseButtonUp (0)) {
						dragging = false;

						// dragStart here is the last pointer position of the drag, or the press
						// position if no drag began.
						float dragStartRelativeY = dragStart.y / Screen.height;
						if (dragStartRelativeY > 0.4f && dragStartRelativeY < 0.95f)
						{
							if (dragAmount < 10) {
								// A tap selects whatever item is currently centered, not the
								// button under the pointer.
								ButtonSelect (true);
							}
						}

						UpdateItems(false);
				}
				if (Input.GetMouseButton (0)) {
						if (dragging) {
								Vector2 dragCurrent = Input.mousePosition;

								dragAmount += Mathf.Abs((dragStart - dragCurrent).x);

								// Moving the pointer left makes the difference positive, lowering
								// offsetX and bringing later items to the center. Dividing by
								// screenScale converts pixels to holder units. With 5 items the
								// clamp range is -1200 to 0.
								offsetX -= (dragStart - dragCurrent).x / GameState.screenScale;
								offsetX = Mathf.Clamp (offsetX, - (shopItems.Length - 1) * buttonSize.x, 0);
								velocity = (dragStart - dragCurrent).x / GameState.screenScale;
								dragStart = dragCurrent;

								UpdateItems(false);
						}
				} else {
						// Coasting: velocity decays by 10% per frame and is zeroed once below 3,
						// so a release at 10 coasts about 11 frames. Reaching either end stops it
						// at once.
						if (Math.Abs(velocity) > 0.01f){
								velocity *= 0.9f;

								if (Mathf.Abs(velocity) < 3) {
										velocity = 0;
										dragAmount = 0;
								}
								offsetX -= velocity;
								if(offsetX < - (shopItems.Length - 1) * buttonSize.x || offsetX > 0){
										velocity = 0;
										dragAmount = 0;
								}
								offsetX = Mathf.Clamp (offsetX, - (shopItems.Length - 1) * buttonSize.x, 0);
						}else{
								dragAmount = 0;
								// Snaps toward the centered item with factor 0.1 per frame at 60
								// fps. From -450 toward -300 the next value is -435. Unscaled time
								// keeps it working while the game's timescale is paused.
								offsetX = Mathf.Lerp( offsetX, - selectedItemIndex * buttonSize.x, 0.1f * Time.unscaledDeltaTime * 60);
						}

						UpdateItems(false);
				}
				
				// Runs every frame so the training countdown text stays current.
				UpdateCharacterInfo();
		}

		/// <summary>
		/// Refreshes the check images and count and puts the currently selected board on every
		/// preview. It loads a temporary copy of the board prefab, copies its mesh and material
		/// onto each preview's board, then destroys the copy.
		/// </summary>
		public void UpdateItemsInfo()
		{
				if (shopItems == null) {
						return;
				}
				
				string boardModel = GameState.Instance.data.GetBoard (GameState.Instance.data.selectedBoardId).prefab_name;
				GameObject itemModel = Instantiate (Resources.Load (GameState.prefabsPath + boardModel), Vector3.zero, Quaternion.identity) as GameObject;
				
				for (int shopIndex = 0; shopIndex < shopItems.Length; shopIndex++) {
						//setting item check image
						string iap_id = shopItems [shopIndex].GetComponent<ShopButton> ().iap_id;
						Data.Character ch = GameState.Instance.data.GetCharacter (iap_id);

						if (ch.unlocked) {
								if (ch.id == GameState.Instance.data.selectedCharacterId) {
										shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = ch.unlocked;
										shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
								} else {
										shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
										shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = ch.unlocked;
								}
						} else {
								shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
								shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
						}

						//setting item model
						shopItems [shopIndex].GetComponent<ShopButton> ().itemModelHolder.transform.GetChild (0).GetComponent<GameCharacter> ().board.GetComponent<MeshFilter> ().mesh = itemModel.GetComponent<MeshFilter> ().mesh;
						shopItems [shopIndex].GetComponent<ShopButton> ().itemModelHolder.transform.GetChild (0).GetComponent<GameCharacter> ().board.GetComponent<MeshRenderer> ().material = itemModel.GetComponent<MeshRenderer> ().material;

						Animator anim = shopItems [shopIndex].GetComponent<ShopButton> ().itemModelHolder.transform.GetChild(0).transform.GetComponentInChildren<Animator> ();
						anim.SetLayerWeight (GameState.Instance.data.GetCharacterAnimLayer (GameState.Instance.data.GetCharacter (shopItems [shopIndex].GetComponent<ShopButton> ().iap_id).id), 1);
				}
				countText.text = (GameState.Instance.data.characters.Count - GameState.Instance.data.GetLockedCharacterCount()) + "/" + GameState.Instance.data.characters.Count;

				// The temporary board is destroyed only after every preview has taken its mesh and
				// material.
				DestroyImmediate (itemModel);
		}

		/// <summary>
		/// Finds the centered button, eases all button scales and positions the holder. With _force
		/// true the buy/select buttons are refreshed even if the centered index has not changed.
		/// </summary>
		public void UpdateItems(bool _force)
		{
				if (shopItems == null) {
						return;
				}

				for (int shopIndex = 0; shopIndex < shopItems.Length; shopIndex++) {
						float scale;

						//select item
						if (Mathf.Abs(shopIndex*buttonSize.x+offsetX) < buttonSize.x/2){
								selectedItemIndex = shopIndex;

								// The button panel is refreshed only when the centered item
								// changes, or when forced, not on every frame.
								if (previousItemIndex != selectedItemIndex || _force) {
										scale = Mathf.Lerp (shopItems [shopIndex].GetComponent<RectTransform> ().localScale.x, selectedScale, Time.unscaledDeltaTime * 10f);

										//setting item name
										string iap_id = shopItems [shopIndex].GetComponent<ShopButton> ().iap_id;
										Data.Character cc = GameState.Instance.data.GetCharacter (iap_id);
										UpdateCharacterInfo ();

										//setting button active state
										if (previousItemIndex >= 0) {
												// Locked shows buy, price and vending. Unlocked
												// shows select, or selected if it is already the
												// active character.
												if (!cc.unlocked) {
														buyButton.SetActive (true);
														priceText.text = cc.price;
														selectButton.gameObject.SetActive (false);
														selectedButton.gameObject.SetActive (false);
														vendingButton.SetActive (true);
												} else {
														buyButton.SetActive (false);
														if (cc.id != GameState.Instance.data.selectedCharacterId) {
																selectButton.gameObject.SetActive (true);
																selectedButton.gameObject.SetActive (false);
														} else {
																selectButton.gameObject.SetActive (false);
																selectedButton.gameObject.SetActive (true);
														}
														vendingButton.SetActive (false);
												}
										}

										previousItemIndex = selectedItemIndex;
								}

								itemsSlotsHolder.GetComponent<RectTransform> ().localPosition = new Vector3 (offsetX, itemsSlotsHolder.localPosition.y, itemsSlotsHolder.localPosition.z);
								scale = Mathf.Lerp (shopItems [shopIndex].GetComponent<RectTransform> ().localScale.x, selectedScale, Time.unscaledDeltaTime * 10f);
						} else {
								//scale all other items
								itemsSlotsHolder.GetComponent<RectTransform> ().localPosition = new Vector3 (offsetX, itemsSlotsHolder.localPosition.y, itemsSlotsHolder.localPosition.z);
								// Easing by unscaled delta time times 10 moves each scale toward
								// 0.75 or 1.1 while the screen is paused.
								scale = Mathf.Lerp (shopItems [shopIndex].GetComponent<RectTransform> ().localScale.x, unselectedScale, Time.unscaledDeltaTime * 10f);
						}

						shopItems[shopIndex].GetComponent<RectTransform>().localScale = new Vector3(scale, scale, 1);
				}
		}

		void OnEnable()
		{
				// Character data is reloaded before the refresh below, so the screen shows that
				// data each time it opens.
				GameState.Instance.data.LoadCharactersCloud ();

				// When opened from the Trick or Board screen, the return target is taken from that
				// screen, so backing out skips it. From any other state not listed, the old value
				// is kept.
				if (GameState.previousGameState == gameState.Trick) {
						previousGameState = GameState.Instance.gameUI.UITrick.GetComponent<UITrick> ().previousGameState;
				} else if (GameState.previousGameState == gameState.Board) {
						previousGameState = GameState.Instance.gameUI.UIBoard.GetComponent<UIBoard> ().previousGameState;
				} else if (GameState.previousGameState == gameState.MainMenu || GameState.previousGameState == gameState.GameOver || GameState.previousGameState == gameState.Map) {
						previousGameState = GameState.previousGameState;
				}

				UpdateItemsInfo ();
				// Forced so the buy/select buttons match the centered item even if it is unchanged
				// since the screen was last open.
				UpdateItems (true);
				UpdateCharacterInfo ();
				dragAmount = 0;
		}
		void OnDisable()
		{
		}

		/// <summary>
		/// Locked characters do nothing. For an unlocked one, choosing a different character stores
		/// its id, resets the board and redraws every button's check image.
		/// </summary>
		public void ButtonSelect(bool _playButtonSfx)
		{
				string iap_id = shopItems [selectedItemIndex].GetComponent<ShopButton> ().iap_id;

				if (GameState.Instance.data.GetCharacter (iap_id).unlocked) {
						if (_playButtonSfx) {
								SoundManager.Instance.PlayClipAtPoint (SoundManager.Instance.sfx_tapButton, this.transform.position, 1f, 1f);
						}

						selectButton.gameObject.SetActive (false);
						selectedButton.gameObject.SetActive (true);

						if (GameState.Instance.data.selectedCharacterId != GameState.Instance.data.GetCharacter (iap_id).id) {
								//setting selected prefa id
								GameState.Instance.data.selectedCharacterId = GameState.Instance.data.GetCharacter (iap_id).id;
								GameState.Instance.board.Reset ();

								//setting item check image
								for (int shopIndex = 0; shopIndex < shopItems.Length; shopIndex++) {
										Data.Character ch = GameState.Instance.data.GetCharacter (shopItems [shopIndex].GetComponent<ShopButton> ().iap_id);
										if (ch.unlocked) {
												if (ch.id == GameState.Instance.data.selectedCharacterId) {
														shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = ch.unlocked;
														shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
												} else {
														shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
														shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = ch.unlocked;
												}
										} else {
												shopItems [shopIndex].GetComponent<ShopButton> ().checkEnabledImage.enabled = false;
												shopItems [shopIndex].GetComponent<ShopButton> ().checkDisabledImage.enabled = false;
										}

								}
						} 
				} 
		}

		/// <summary>
		/// Shows unlocked over total characters, written by Init and UpdateItemsInfo.
		/// </summary>
		public TextMeshProUGUI countText;

		/// <summary>
		/// Skill levels run from 0 to 10. Technique 4 gives a fill of 0.4 and puts the upgrade slot
		/// at x = 172, one 43-unit step per level.
		/// </summary>
		public void UpdateCharacterInfo() 
		{
			  string iap_id = shopItems [selectedItemIndex].GetComponent<ShopButton> ().iap_id;
				Data.Character character = GameState.Instance.data.GetCharacter (iap_id);

				itemNameText.text = character.name;

				techniqueTrainFill.fillAmount = ((float) character.technique / 10f);
				coincentrationTrainFill.fillAmount = ((float) character.coincentration / 10f);
				techniqueUpgradeSlot.GetComponent<RectTransform>().anchoredPosition = new Vector2(43f * character.technique, 0);
				coincentrationUpgradeSlot.GetComponent<RectTransform>().anchoredPosition = new Vector2(43f * character.coincentration, 0);

				if (character.trainingOn)
				{
						buttonStartTechnique.SetActive(false);
						buttonStartCoincentration.SetActive(false);

						// The remaining time is measured against UTC now, the same clock
						// StartTraining used to set trainingTime.
						TimeSpan timeSpan = character.trainingTime - DateTime.UtcNow;

						// Once the time has passed this branch changes nothing, so the panel keeps
						// its last state until a finish handler clears trainingOn.
						if (timeSpan.TotalSeconds > 0)
						{
								string timeString = string.Empty;
								// Under an hour shows minutes and seconds; otherwise the hours
								// component is added.
								if (timeSpan.Hours < 1) {
										timeString = String.Format("{0}分 {1:D2}秒", timeSpan.Minutes, timeSpan.Seconds);
								} else {
										timeString = String.Format("{0}时 {1:D2}分 {2:D2}秒", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
								}

								// The skip cost is indexed by the current level of whichever skill
								// is training. A cost of 0 (level 0) shows no finish button, 1–2
								// offers the ad button, and 3 or more offers the gem button with
								// its cost.
								int cost = GetSkipCost(character.trainedSkill == 0 ? character.technique : character.coincentration);

								if (character.trainedSkill == 0)
								{
										techniqueTrainingText.enabled = true;
										techniqueTrainingText.text = "升级!\n" + timeString;
										techniqueUpgradeSlot.enabled = true;
										if (cost > 0)
										{
												if (cost < 3)
												{
														buttonFinishTechniqueAd.SetActive(true);
														buttonFinishTechniqueGems.SetActive(false);
												}
												else
												{
														buttonFinishTechniqueGems.SetActive(true);
														buttonFinishTechniqueAd.SetActive(false);
														techniqueGemCostText.text = cost.ToString();
												}
										}
										buttonFinishCoincentrationAd.SetActive(false);
										buttonFinishCoincentrationGems.SetActive(false);

										coincentrationUpgradeSlot.enabled = false;
										coincentrationTrainingText.enabled = false;
								}
								else
								{
										coincentrationTrainingText.enabled = true;
										coincentrationTrainingText.text = "升级!\n" + timeString;
										coincentrationUpgradeSlot.enabled = true;
										if (cost > 0)
										{
												if (cost < 3)
												{
														buttonFinishCoincentrationAd.SetActive(true);
														buttonFinishCoincentrationGems.SetActive(false);
												}
												else
												{
														buttonFinishCoincentrationGems.SetActive(true);
														buttonFinishCoincentrationAd.SetActive(false);
														coincentrationGemCostText.text = cost.ToString();
												}
										}

										buttonFinishTechniqueAd.SetActive(false);
										buttonFinishTechniqueGems.SetActive(false);

										techniqueUpgradeSlot.enabled = false;
										techniqueTrainingText.enabled = false;
								}
						} 
				}
				else
				{
						techniqueTrainingText.enabled = false;
						coincentrationTrainingText.enabled = false;
						buttonFinishCoincentrationAd.SetActive(false);
						buttonFinishCoincentrationGems.SetActive(false);
						buttonFinishTechniqueAd.SetActive(false);
						buttonFinishTechniqueGems.SetActive(false);

						// The upgrade button appears only for unlocked characters below level 10,
						// which keeps every table lookup within its 10 entries.
						if (character.technique < 10 && character.unlocked)
						{
								techniqueUpgradeSlot.enabled = true;
								techniqueCostText.text = GetUpgradeCost(character.technique).ToString();
								buttonStartTechnique.SetActive(true);
						}
						else
						{
								techniqueUpgradeSlot.enabled = false;
								buttonStartTechnique.SetActive(false);
						}

						if (character.coincentration < 10 && character.unlocked)
						{
								coincentrationUpgradeSlot.enabled = true;
								coincentrationCostText.text = GetUpgradeCost(character.coincentration).ToString();
								buttonStartCoincentration.SetActive(true);
						}
						else 
						{
								coincentrationUpgradeSlot.enabled = false;
								buttonStartCoincentration.SetActive(false);
						}
				}
		}

		/// <summary>
		/// _type 0 trains technique; any other value trains coincentration. Level 2 technique costs
		/// 250 coins and takes 300 seconds. Coins are taken, the end time is stored, and the data
		/// is saved before the currency display refreshes.
		/// </summary>
		public void StartTraining (int _type)
		{
				string iap_id = shopItems [selectedItemIndex].GetComponent<ShopButton> ().iap_id;
				Data.Character character = GameState.Instance.data.GetCharacter (iap_id);

				int cost = GetUpgradeCost (_type == 0 ? character.technique : character.coincentration);
				if (cost <= GameState.Instance.coinsCount)
				{
						SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_upgrade_start, this.transform.position, pitchVariance.Mild, 1f);

						GameState.Instance.coinsCount -= cost;
						character.trainingOn = true;
						character.trainedSkill = _type;

						int time = GetUpgradeCooldown(_type == 0 ? character.technique : character.coincentration);
						character.trainingTime = DateTime.UtcNow.AddSeconds(time);

						GameState.Instance.SaveBase();
						GameState.Instance.gameUI.UICurrency.GetComponent<UICurrency>().Refresh();
						UpdateCharacterInfo();
				}
				else
				{
						// With too few coins nothing on the character changes; only the dialog is
						// shown.
						GameState.Instance.gameUI.ShowNotEnoughCoinsDialogue();
						return;
				}
		}

		/// <summary>
		/// Cheap skips (1–2) start an ad and leave completion to FinishTrainingAdFinished. Dearer
		/// skips are paid from goldCount, which is checked against the gem cost. Level 5 needs 4.
		/// On payment the skill goes up one level, training ends, and the data is saved and checked
		/// for achievements.
		/// </summary>
		public void FinishTraining ()
		{
				string iap_id = shopItems [selectedItemIndex].GetComponent<ShopButton> ().iap_id;
				Data.Character character = GameState.Instance.data.GetCharacter (iap_id);

				if (character.trainingOn)
				{
						int cost = GetSkipCost(character.trainedSkill == 0 ? character.technique : character.coincentration);
						if (cost > 0)
						{
								if (cost < 3)
								{
										GameState.Instance.ShowAd((int)adType.FinishTraining);
								}
								else
								{
										if (GameState.Instance.goldCount >= cost)
										{
												SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_upgrade_complete, this.transform.position, pitchVariance.Mild, 1f);

												GameState.Instance.goldCount -= cost;

												string alertText = string.Empty;
												if (character.trainedSkill == 0) {
														character.technique++;
														alertText ="风格提升 " + character.name.ToUpper () + " 已完成!";
												} else {
														character.coincentration++;
														alertText = "赚钱提升 " + character.name.ToUpper () + "已完成!";
												}
												character.upgrades++;

												character.trainingOn = false;

												GameState.Instance.SaveBase();
												GameState.Instance.CheckAchievements();
												UpdateCharacterInfo();
												GameState.Instance.gameUI.UICurrency.GetComponent<UICurrency>().Refresh();

												GameState.Instance.gameUI.ShowTrainingFinishedNotification(alertText);
										}
										else
										{
												GameState.Instance.gameUI.ShowNotEnoughGemsDialogue();
										}
								}
						}
				}
		}

		/// <summary>
		/// Completes the current training the same way as the gem path, but spends nothing. It
		/// checks only trainingOn, not the timer.
		/// </summary>
		public void FinishTrainingAdFinished()
		{
				string iap_id = shopItems [selectedItemIndex].GetComponent<ShopButton> ().iap_id;
				Data.Character character = GameState.Instance.data.GetCharacter (iap_id);
				
				if (character.trainingOn)
				{
						SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_upgrade_complete, this.transform.position, pitchVariance.Mild, 1f);

						string alertText = string.Empty;
						if (character.trainedSkill == 0) {
								character.technique++;
								alertText ="风格提升 " + character.name.ToUpper () + " 已完成!";
						} else {
								character.coincentration++;
							  alertText = "赚钱提升 " + character.name.ToUpper () + " 已完成!";
						}
						character.upgrades++;
						character.trainingOn = false;
						
						GameState.Instance.SaveBase();
						GameState.Instance.CheckAchievements();
						UpdateCharacterInfo();

						GameState.Instance.gameUI.ShowTrainingFinishedNotification(alertText);
				}
		}

		public void ButtonSetName()
		{
				// The field is cleared each time so the dialog opens empty.
				nameInputField.text = string.Empty;
				UISetName.GetComponent<UIDialogue>().Show();
		}

		public void ButtonSaveName()
		{
				string characterName = nameInputField.text;		

				string iap_id = shopItems [selectedItemIndex].GetComponent<ShopButton> ().iap_id;
				// The new name is written to the character's data and to the label.
				if (GameState.Instance.data.GetCharacter (iap_id) != null) {
						GameState.Instance.data.GetCharacter (iap_id).name = characterName;
						itemNameText.text = characterName;
				}
		}

		/// <summary>
		/// Indexed by the current level 0–9. Callers only reach it below level 10 (start buttons
		/// hidden at 10), so a level of 10 would fall outside the table.
		/// </summary>
		private int GetUpgradeCost (int _level) {
				int[] costs = new int[] {
						50, 100, 250, 500, 750, 1000, 1250, 1500, 1750, 2000
				};
				return costs [_level];
		}
		/// <summary>
		/// Training times in seconds, from 20 seconds at level 0 to 86400 (one day) at level 9.
		/// </summary>
		private int GetUpgradeCooldown (int _level) {
				int[] times = new int[] {
						20, 120, 300, 1800, 3600, 7200, 14400, 28800, 43200, 86400
				};
				return times [_level];
		}
		private int GetSkipCost(int _level)
		{
				// Gem costs to skip training at each level. Values under 3 choose the ad path in
				// the two places that read this table.
				int[] gemCosts = new int[] {
						0, 1, 1, 3, 4, 4, 5, 5, 6 , 6
				};
				return gemCosts [_level];
		}

		// buttons
		public void ButtonBuy ()
		{
				Debug.Log ("Buy");
				// The purchase is started with the centered character's iap_id.
				string iap_id = shopItems [selectedItemIndex].GetComponent<ShopButton> ().iap_id;
				Data.Character c = GameState.Instance.data.GetCharacter (iap_id);
			  GameState.Instance.PurchaseItem(c.iap_id);
		}

		// Chinese texts
		private void OnChinesization()
		{
				// Each label is found by its child path under this object, so renaming those
				// children in the hierarchy breaks the lookups.
				Transform buttonSelectedTransform = transform.Find("ButtonSelected/Text");
				TextMeshProUGUI textMesh = buttonSelectedTransform.GetComponent<TextMeshProUGUI>();
				textMesh.text = "已选择";

				Transform buttonSelectTransform = transform.Find("ButtonSelect/Text");
				textMesh = buttonSelectTransform.GetComponent<TextMeshProUGUI>();
				textMesh.text = "选择";

				Transform techniqueText = transform.Find("TechniqueGroup/TechniqueText");
				textMesh = techniqueText.GetComponent<TextMeshProUGUI>();
				textMesh.text = "风格";

				Transform techniqueText2 = transform.Find("TechniqueGroup/TechniqueText (2)");
				textMesh = techniqueText2.GetComponent<TextMeshProUGUI>();
				textMesh.text = "训练获取更多的积分";

				Transform techniqueTrainingText = transform.Find("TechniqueGroup/TechniqueTrainingText");
				textMesh = techniqueTrainingText.GetComponent<TextMeshProUGUI>();
				textMesh.text = "训练";

				Transform techniqueUpgradeText = transform.Find("TechniqueGroup/ButtonStartTechnique/Text");
				textMesh = techniqueUpgradeText.GetComponent<TextMeshProUGUI>();
				textMesh.text = "升级";

				Transform coincentrationText = transform.Find("CoincentrationGroup/CoincentrationText");
				textMesh = coincentrationText.GetComponent<TextMeshProUGUI>();
				textMesh.text = "赚钱";

				Transform coincentrationText2 = transform.Find("CoincentrationGroup/CoincentrationText (2)");
				textMesh = coincentrationText2.GetComponent<TextMeshProUGUI>();
				textMesh.text = "滑板获取更多的金币";

				Transform coincentrationTrainingText = transform.Find("CoincentrationGroup/CoincentrationTrainingText");
				textMesh = coincentrationTrainingText.GetComponent<TextMeshProUGUI>();
				textMesh.text = "训练";

				Transform coincentrationUpgradeText = transform.Find("CoincentrationGroup/ButtonStartCoincentration/Text");
				textMesh = coincentrationUpgradeText.GetComponent<TextMeshProUGUI>();
				textMesh.text = "升级";

				Transform coincentrationUpgradeText2 = transform.Find("CoincentrationGroup/ButtonStartCoincentration/Text");
				textMesh = coincentrationUpgradeText2.GetComponent<TextMeshProUGUI>();
				textMesh.text = "升级";

				// hide finish training buttons
				buttonFinishTechniqueAd.transform.localScale = Vector3.zero;
				// With zero scale, the SetActive calls in UpdateCharacterInfo still switch these
				// buttons on and off but never make them visible.
				buttonFinishCoincentrationAd.transform.localScale = Vector3.zero;
				buttonFinishTechniqueGems.transform.localScale = Vector3.zero;
				buttonFinishCoincentrationGems.transform.localScale = Vector3.zero;
		}
}
