/*
 * Drives the world-map location picker: a horizontally scrolling row of location cards built from
 * the game data, a matching row of navigation dots, and a planet model whose rotation follows the
 * centred card. Init, run from Awake, instantiates one card and one dot per location and places
 * the row at the stored selection. OnEnable reloads location data, picks the state to return to,
 * refreshes the card buttons and runs a silent first layout pass. Update turns pointer drags into
 * changes of offsetX, and also into planet spin when the press starts in the lower half of the
 * screen, then decays the leftover motion and calls UpdateItems. UpdateItems highlights the
 * centred card, selects it once motion stops and aims the planet at its marker. The card buttons
 * call ButtonSelect, ButtonBuy and ButtonVending, which ignore presses that ended a drag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// World Map managment
/// </summary>
public class UIMap : MonoBehaviour
{
    /// <summary>
    /// Planet markers matched to the cards by index; UpdateItems and the release handler index it
    /// up to the card count, so it needs at least one entry per location.
    /// </summary>
    public GameObject[] mapLocations;
    /// <summary>
    /// Planet centre GameObject.
    /// </summary>
    public Transform planetCenter;
    /// <summary>
    /// Planet model GameObject.
    /// </summary>
    public GameObject planetModel;

    //Map screen properties
    private Vector2 dragStart = new Vector2();
    /// <summary>
    /// Pointer position at press; unlike dragStart it is not advanced each frame, so the planet
    /// angle follows the whole distance travelled since the press.
    /// </summary>
    private Vector2 planetDragStart = new Vector2();
    /// <summary>
    /// Spacing of cards in the row: card i sits at i * 400 on x. Only x is used in this class.
    /// </summary>
    private Vector2 buttonSize = new Vector2(400, 250);
    /// <summary>
    /// Yaw offset from the latest planet-drag frame; after release it decays and keeps the planet
    /// coasting.
    /// </summary>
    private float lastDiff = 0;
    private bool dragging = false;
    private bool draggingPlanet = false;
    /// <summary>
    /// Set on release so that the coasting spin only follows a planet drag, not a list-only drag.
    /// </summary>
    private bool lastDragWasPlanet = false;
    /// <summary>
    /// Total pointer travel since the press, in raw screen pixels; the button handlers treat more
    /// than 20 as a drag and ignore the tap.
    /// </summary>
    private float lastDragLength = 0;
    /// <summary>
    /// Planet yaw in degrees; drags and the coasting spin both accumulate into it.
    /// </summary>
    private float currAngle = 0;

    private Quaternion startingPlanetRotation = Quaternion.identity;
    /// <summary>
    /// Targets that scales ease toward each frame: cards go to 0.7 off-centre and 1 when centred,
    /// markers go to 0.8 and 1.5.
    /// </summary>
    private static float unselectedScale = 0.7f;
    private static float selectedScale = 1;
    private static float pointerUnselectedScale = 0.8f;
    private static float pointerSelectedScale = 1.5f;
    /// <summary>
    /// Currently selected item index.
    /// </summary>
    public int selectedItemIndex = 0;
    /// <summary>
    /// Currently highlighted item index.
    /// </summary>
    private int highlightedItemIndex = 0;
    /// <summary>
    /// offsetX is the row's x position: 0 centres card 0, and -400 * i centres card i. Drags and
    /// flings clamp it to the range from -(count - 1) * 400 to 0.
    /// </summary>
    private float selectedPosX;               // Position of the shop screen
    private float offsetX;                    // Temporary shop screen position offset 
    /// <summary>
    /// Horizontal movement of the last drag step in scaled units; after release it is subtracted
    /// from offsetX each frame while it decays.
    /// </summary>
    private float velocity;                   // Shop screen scroll velocity
    private GameObject[] shopItems;           // Shop item prefabs array
    /// <summary>
    /// Init fills both arrays in data order, so index i in either array refers to the same
    /// location.
    /// </summary>
    private GameObject[] navigationItems;     // Navigation item prefabs array
    /// <summary>
    /// Items,slots holder GameObject.
    /// </summary>
    public Transform itemsSlotsHolder;
    /// <summary>
    /// Previous game state.
    /// </summary>
    public gameState previousGameState;
    /// <summary>
    /// Navigation sprites.
    /// </summary>
    public Sprite[] navigationSprites;
    /// <summary>
    /// Map navigation holder GameObject.
    /// </summary>
    public GameObject mapNavigationHolder;
    /// <summary>
    /// Items count text. 
    /// </summary>
    public TextMeshProUGUI countText;

    /// <summary>
    /// Starts at -1 so the first centred card always counts as a change. The button refresh inside
    /// the selection branch is skipped while it is still -1.
    /// </summary>
    private int previousItemIndex = -1;
    private int previousHighlightedItemIndex = -1;
    /// <summary>
    /// Rotation that turns the selected location's marker toward the camera side; Update slerps
    /// toward it when no drag or list motion is happening.
    /// </summary>
    private Quaternion targetRotation = Quaternion.identity;

    // Initialization
    void Awake()
    {
        // Cards are built only here. OnEnable just refreshes them, so the number of cards stays
        // fixed for the object's lifetime.
        Init();
    }

    /// <summary>
    /// Shows the UI and loads in all the relevant information.
    /// </summary>
    void OnEnable()
    {
        // Location data is reloaded before the cards are refreshed, so the buttons show current
        // unlock states and scores.
        GameState.Instance.data.LoadLocationsCloud();
        // Works out where leaving the map should lead. Coming from the character or board screen,
        // that screen's stored previous state is inherited, unless that screen was itself opened
        // from the map, which would loop back. Coming from game over or the main menu, that state
        // is used directly, and any other origin keeps the old value.
        if (GameState.previousGameState == gameState.Character)
        {
            if (GameState.Instance.gameUI.UICharacter.GetComponent<UICharacter>().previousGameState != gameState.Map)
            {
                previousGameState = GameState.Instance.gameUI.UICharacter.GetComponent<UICharacter>().previousGameState;
            }
        }
        else if (GameState.previousGameState == gameState.Board)
        {
            if (GameState.Instance.gameUI.UIBoard.GetComponent<UIBoard>().previousGameState != gameState.Map)
            {
                previousGameState = GameState.Instance.gameUI.UIBoard.GetComponent<UIBoard>().previousGameState;
            }
        }
        else if (GameState.previousGameState == gameState.GameOver || GameState.previousGameState == gameState.MainMenu)
        {
            previousGameState = GameState.previousGameState;
        }

        // The true flag marks a first pass, so highlight and selection sounds stay silent while
        // the layout settles.
        UpdateItemsInfo();
        UpdateItems(true);
    }

    //Items Initialization
    public void Init()
    {
        int locationCount = GameState.Instance.data.locations.Count;
        shopItems = new GameObject[locationCount];
        navigationItems = new GameObject[locationCount];
        // Each location gets a card placed at 400-unit steps and tagged with its purchase id, its
        // icon, its name and its button labels, plus a navigation dot. The icon file name pads the
        // id to two digits; for example, id 3 loads Location_icon_03.
        for (int i = 0; i < locationCount; i++)
        {
            shopItems[i] = Instantiate(Resources.Load(GameState.prefabsPath + "MapButton"), new Vector3(i * buttonSize.x, 0, 0), Quaternion.identity) as GameObject;
            shopItems[i].GetComponent<ShopButton>().iap_id = GameState.Instance.data.locations[i].iap_id;
            shopItems[i].GetComponent<ShopButton>().itemImage.sprite = Resources.Load<Sprite>(GameState.locationIconsPath + "Location_icon_" + GameState.Instance.data.locations[i].id.ToString("00"));
            shopItems[i].GetComponent<ShopButton>().itemNameText.text = GameState.Instance.data.locations[i].name;
            shopItems[i].GetComponent<ShopButton>().selectButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = "选择";
            shopItems[i].GetComponent<ShopButton>().selectedButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = "已选择";

            shopItems[i].SetActive(true);
            // Passing false keeps the local values, so the x given at instantiation becomes the
            // card's offset inside the holder.
            shopItems[i].transform.SetParent(itemsSlotsHolder, false);

            navigationItems[i] = Instantiate(Resources.Load(GameState.prefabsPath + "MapNavigationImage"), Vector3.zero, Quaternion.identity) as GameObject;
            navigationItems[i].SetActive(true);
            navigationItems[i].transform.SetParent(mapNavigationHolder.transform, false);
            // Finds the card of the stored selected location; if no id matches, index 0 stays
            // selected.
            if (GameState.Instance.data.locations[i].id == GameState.Instance.data.selectedLocationId)
            {
                selectedItemIndex = i;
            }
        }
        UpdateItemsInfo();
        // Opens with the selected card centred; for example, index 2 gives offsetX -800.
        offsetX = -selectedItemIndex * buttonSize.x;
        itemsSlotsHolder.GetComponent<RectTransform>().localPosition = new Vector3(offsetX, itemsSlotsHolder.localPosition.y, itemsSlotsHolder.localPosition.z);
        // Shows unlocked over total; for example, 10 locations with 3 locked gives 7/10.
        countText.text = (GameState.Instance.data.locations.Count - GameState.Instance.data.GetLockedLocationCount()) + "/" + GameState.Instance.data.locations.Count;
    }

    // Updates the info in the shop items
    public void UpdateItemsInfo()
    {
        // Does nothing if Init has not built the cards yet.
        if (shopItems == null) return;
        for (int i = 0; i < shopItems.Length; i++)
        {
            // Each card's location is found by its purchase id. A locked location shows the buy
            // and vending buttons. An unlocked one shows select, or the selected marker if it is
            // the current location. The stats are refreshed in both cases.
            string iap_id = shopItems[i].GetComponent<ShopButton>().iap_id;
            Data.Location loc = GameState.Instance.data.GetLocation(iap_id);
            if (!loc.unlocked)
            {
                shopItems[i].GetComponent<ShopButton>().buyButton.SetActive(true);
                shopItems[i].GetComponent<ShopButton>().priceText.text = loc.price;
                shopItems[i].GetComponent<ShopButton>().selectButton.gameObject.SetActive(false);
                shopItems[i].GetComponent<ShopButton>().selectedButton.gameObject.SetActive(false);
                shopItems[i].GetComponent<ShopButton>().vendingButton.SetActive(true);
            }
            else
            {
                shopItems[i].GetComponent<ShopButton>().buyButton.SetActive(false);
                shopItems[i].GetComponent<ShopButton>().selectButton.gameObject.SetActive(loc.id == GameState.Instance.data.selectedLocationId ? false : true);
                shopItems[i].GetComponent<ShopButton>().selectedButton.gameObject.SetActive(loc.id == GameState.Instance.data.selectedLocationId ? true : false);
                shopItems[i].GetComponent<ShopButton>().vendingButton.SetActive(false);
            }
            // Each stat label opens a colour tag before its value; height is shown with one
            // decimal and a metre suffix.
            shopItems[i].GetComponent<ShopButton>().highscoreText.text = "最高分: <color=#FFCB00>" + loc.highscore.ToString();
            shopItems[i].GetComponent<ShopButton>().flipsText.text = "最多翻转: <color=#FFCB00>" + loc.flips.ToString();
            shopItems[i].GetComponent<ShopButton>().vertText.text = "最大高度: <color=#FFCB00>" + loc.highestVert.ToString("F1") + "m";
        }
    }

    /// <summary>
    /// Updates the items each frame
    /// </summary>
    /// <param name="_firstRun">If set to <c>true</c> it is the first run from the OnEnable function.</param>
    public void UpdateItems(bool _firstRun)
    {
        if (shopItems == null) return;
        // A card is centred when its place relative to the viewport, i * 400 + offsetX, lies
        // within half a card. For example, offsetX -790 puts card 2 at 10, under 200, so card 2 is
        // highlighted. Two cards can never both qualify, and at an exact half-way offset none
        // does.
        for (int i = 0; i < shopItems.Length; i++)
        {
            bool _isHighlighted = false;
            float newScale;
            float pointerScale;
            // High light if if it's inside the highlight area
            if (Mathf.Abs(i * buttonSize.x + offsetX) < buttonSize.x / 2)
            {
                highlightedItemIndex = i;
                // The highlight sound plays only when the highlight moves to a new card, and never
                // on the first pass.
                if (previousHighlightedItemIndex != highlightedItemIndex)
                {
                    previousHighlightedItemIndex = highlightedItemIndex;
                    if (!_firstRun) SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_world_location_highlight, transform.position, pitchVariance.None);
                }
                // If the selection is high enough and the player isn't dragging, select the item
                if (Mathf.Abs(velocity) < 2 && !Input.GetMouseButton(0))
                {
                    selectedItemIndex = i;
                    if (previousItemIndex != selectedItemIndex)
                    {
                        if (!_firstRun) SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_world_location_moveTo, transform.position, pitchVariance.Mild);
                        newScale = Mathf.Lerp(shopItems[i].GetComponent<RectTransform>().localScale.x, selectedScale, Time.unscaledDeltaTime * 10);

                        // Rotate the planet to the selected lcoation
                        string iap_id = shopItems[i].GetComponent<ShopButton>().iap_id;
                        Data.Location loc = GameState.Instance.data.GetLocation(iap_id);
                        // The inverse look rotation maps the marker's direction from the planet
                        // centre onto forward, and the second look rotation maps forward onto the
                        // fixed direction (0, 0.5, -1). Together they turn the marker toward the
                        // camera side. Without a marker the old target stays.
                        if (mapLocations[i] != null)
                        {
                            Vector3 dirFromCenter = mapLocations[i].transform.localPosition.normalized;
                            Vector3 dirFromCamera = new Vector3(0, 0.5f, -1);
                            Quaternion rotationTargetInLocalSpace = Quaternion.Inverse(Quaternion.LookRotation(dirFromCenter, Vector3.up)); //This will cause us to look at the center, from the direction of the surface
                            targetRotation = Quaternion.LookRotation(dirFromCamera, Vector3.up) * rotationTargetInLocalSpace;
                        }
                        // Show purchase button or select buttons
                        if (previousItemIndex >= 0)
                        {
                            if (!loc.unlocked)
                            {
                                shopItems[i].GetComponent<ShopButton>().buyButton.SetActive(true);
                                shopItems[i].GetComponent<ShopButton>().selectButton.gameObject.SetActive(false);
                                shopItems[i].GetComponent<ShopButton>().selectedButton.gameObject.SetActive(false);
                                shopItems[i].GetComponent<ShopButton>().vendingButton.SetActive(true);
                            }
                            else
                            {
                                shopItems[i].GetComponent<ShopButton>().buyButton.SetActive(false);
                                shopItems[i].GetComponent<ShopButton>().selectButton.gameObject.SetActive(loc.id == GameState.Instance.data.selectedLocationId ? false : true);
                                shopItems[i].GetComponent<ShopButton>().selectedButton.gameObject.SetActive(loc.id == GameState.Instance.data.selectedLocationId ? true : false);
                                shopItems[i].GetComponent<ShopButton>().vendingButton.SetActive(false);
                            }
                        }
                        previousItemIndex = selectedItemIndex;
                    }
                }
                // The holder's x is rewritten from offsetX on every card pass, so the row follows
                // drags and the decay.
                itemsSlotsHolder.GetComponent<RectTransform>().localPosition = new Vector3(offsetX, itemsSlotsHolder.localPosition.y, itemsSlotsHolder.localPosition.z);

                _isHighlighted = true;

                // Scales ease at 10 times the unscaled frame time, so the animation still runs
                // when the time scale is zero.
                newScale = Mathf.Lerp(shopItems[i].GetComponent<RectTransform>().localScale.x, selectedScale, Time.unscaledDeltaTime * 10);
                pointerScale = Mathf.Lerp(mapLocations[i].transform.localScale.x, pointerSelectedScale, Time.unscaledDeltaTime * 10);
            }
            else
            {
                itemsSlotsHolder.GetComponent<RectTransform>().localPosition = new Vector3(offsetX, itemsSlotsHolder.localPosition.y, itemsSlotsHolder.localPosition.z);
                // Gradually reduce the scale of the highlighted item if its out of highlight area
                newScale = Mathf.Lerp(shopItems[i].GetComponent<RectTransform>().localScale.x, unselectedScale, Time.unscaledDeltaTime * 10);
                pointerScale = Mathf.Lerp(mapLocations[i].transform.localScale.x, pointerUnselectedScale, Time.unscaledDeltaTime * 10);
            }

            // Update the items scale
            shopItems[i].GetComponent<RectTransform>().localScale = new Vector3(newScale, newScale, 1);
            mapLocations[i].transform.localScale = new Vector3(pointerScale, pointerScale, pointerScale);
            // Dot sprite 1 marks the highlighted location and sprite 0 marks the others.
            navigationItems[i].GetComponent<Image>().sprite = navigationSprites[_isHighlighted ? 1 : 0];
        }
    }

    //Map ball menu manager
    public void ButtonSelect(string _iap_id)
    {
        // A press that travelled more than 20 pixels was a drag, not a tap, so it is ignored.
        if (lastDragLength > 20)
        {
            return;
        }
        Debug.Log("Select");
        // Only unlocked locations can be chosen. The choice is stored, the cards are refreshed,
        // the environment and board are reloaded, and then the main menu is shown; a locked id
        // does nothing.
        if (GameState.Instance.data.GetLocation(_iap_id).unlocked)
        {
            GameState.Instance.data.selectedLocationId = GameState.Instance.data.GetLocation(_iap_id).id;
            UpdateItemsInfo();
            GameState.Instance.LoadEnvironment();
            GameState.Instance.board.Reset();
            GameState.Instance.gameUI.ChangeState(gameState.MainMenu);
        }
    }
    public void ButtonBuy(string _iap_id)
    {
        if (lastDragLength > 20)
        {
            return;
        }
        // Purchase of the tapped location's id is handed to the game state after the same drag
        // guard.
        GameState.Instance.PurchaseItem(_iap_id);
    }
    public void ButtonVending()
    {
        if (lastDragLength > 20)
        {
            return;
        }
        // Opens the vending screen after the same drag guard.
        GameState.Instance.gameUI.ChangeState(gameState.Vending);
    }

    // Handle user input and UI animations
    void Update()
    {
        // On Android the back key leaves the map for the main menu.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            GameState.Instance.gameUI.ChangeState(gameState.MainMenu);
        }
        // Workout value to rotate the planet model
        if (Input.GetMouseButtonDown(0))
        {
            // Every press starts a list drag and resets the drag length. A press in the lower half
            // of the screen also starts a planet drag from the planet's current yaw.
            dragStart = Input.mousePosition;
            planetDragStart = dragStart;
            lastDragLength = 0;
            if (dragStart.y < Screen.height / 2f)
            {
                draggingPlanet = true;
                startingPlanetRotation = planetModel.transform.rotation;
                currAngle = startingPlanetRotation.eulerAngles.y;
            }
            dragging = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (draggingPlanet)
            {
                // The yaw reached is kept as the new base, and coasting is enabled for the frames
                // after release.
                startingPlanetRotation = planetModel.transform.rotation;
                currAngle = startingPlanetRotation.eulerAngles.y;
                lastDragWasPlanet = true;
                float closestDist = float.MaxValue;
                int closestIndex = 0;
                for (int i = 0; i < shopItems.Length; i++)
                {
                    float currDist = Vector3.Distance(mapLocations[i].transform.position, GameState.Instance.mainCamera.transform.position);
                    if (currDist < closestDist)
                    {
                        closestDist = currDist;
                        closestIndex = i;
                    }
                }
                Debug.Log("selectedItemIndex:" + selectedItemIndex + " (" + mapLocations[closestIndex].name + ")");
            }
            else
            {
                lastDragWasPlanet = false;
            }

            draggingPlanet = false;
            dragging = false;
            // A full card pass on release lets a card centred at that moment be selected at once.
            UpdateItems(false);
        }
        if (Input.GetMouseButton(0) != true)
        {
            // With the button up, leftover planet spin and list velocity decay. Once the list
            // stops, the row eases back to the selected card.
            bool listMoving = false;
            // Reduce the magnitude of the angle change
            if (lastDragWasPlanet && System.Math.Abs(lastDiff) > 0.01f)
            {
                // Spin decays by 10% per frame and snaps to 0 below 2; for example, 30 becomes 27,
                // then 24.3, and stops after 26 frames.
                lastDiff *= 0.9f;
                if (Mathf.Abs(lastDiff) < 2)
                {
                    lastDiff = 0;
                }
                // Each frame adds only a time-scaled fraction (5 times the frame time) of the
                // remaining offset to the yaw.
                currAngle += Mathf.Lerp(0, lastDiff, Time.deltaTime * 5);
                planetModel.transform.rotation = Quaternion.Euler(planetModel.transform.eulerAngles.x, currAngle, planetModel.transform.eulerAngles.z);
            }
            // Reduce the magnitude of the change depending on the velocity
            if (System.Math.Abs(velocity) > 0.01f)
            {
                // The list decays the same way, 10% per frame and zeroed below 3. For example, a
                // fling of 20 moves the row by 18, then 16.2, and so on until the speed drops
                // under 3.
                velocity *= 0.9f;
                if (Mathf.Abs(velocity) < 3)
                {
                    velocity = 0;
                }
                offsetX -= velocity;
                // Clamp the position of the menu
                offsetX = Mathf.Clamp(offsetX, -(shopItems.Length - 1) * buttonSize.x, 0);
                listMoving = true;
            }
            else
            {
                //If the velocity is too low just lerp the map back to the center point closest to the selected item
                offsetX = Mathf.Lerp(offsetX, -selectedItemIndex * buttonSize.x, 0.1f * (Time.unscaledDeltaTime * 60));
                // Planet coasting is cut off as soon as the list velocity reaches zero.
                lastDiff = 0;
            }
            // Update the UI items
            UpdateItems(false);
            // Rotate the planet based on the selected item only if the list isn't moving
            if (!draggingPlanet && !listMoving)
            {
                // The planet turns toward the selected marker only when the list is at rest and no
                // planet drag is active. The factor 0.1 * (frame time * 60) closes about 10% of
                // the gap per frame at 60 fps.
                planetModel.transform.rotation = Quaternion.Slerp(planetModel.transform.rotation, targetRotation, 0.1f * (Time.deltaTime * 60));
            }
        }
        else
        {
            // The shop is set to interactable = false while we make a purchase, if that's the case, discard the drag
            if (GameState.Instance.gameUI.UIPurchase.activeSelf)
            {
                return;
            }
            // If you are dragging the planet, update the rotation based on the list movement
            if (draggingPlanet)
            {
                Vector2 planetDragEnd = Input.mousePosition;

                // Yaw offset is 0.3 degrees per scaled unit of horizontal travel from the press
                // point; for example, 200 units leftward gives +60 degrees.
                float diff = (planetDragStart - planetDragEnd).x / GameState.screenScale * 0.3f;
                lastDiff = diff;
                // The yaw eases toward the base plus the offset rather than jumping to it.
                currAngle = Mathf.Lerp(currAngle, startingPlanetRotation.eulerAngles.y + diff, Time.deltaTime * 5);
                planetModel.transform.rotation = Quaternion.Euler(planetModel.transform.eulerAngles.x, currAngle, planetModel.transform.eulerAngles.z);
            }
            // If you are dragging the items, update the position of the menu
            if (dragging)
            {
                Vector2 dragEnd = Input.mousePosition;
                // dragStart moves to the current point every frame, so each step is the movement
                // since the last frame. That step adds raw pixels to the drag length, moves the
                // row in scaled units, and becomes the velocity used after release.
                lastDragLength += (dragStart - dragEnd).magnitude;
                offsetX -= (dragStart - dragEnd).x / GameState.screenScale;
                // Clamp the position of the menu
                offsetX = Mathf.Clamp(offsetX, -(shopItems.Length - 1) * buttonSize.x, 0);
                velocity = (dragStart - dragEnd).x / GameState.screenScale;
                dragStart = dragEnd;
                // Update the items with the new info
                UpdateItems(false);
            }
        }
    }
}
