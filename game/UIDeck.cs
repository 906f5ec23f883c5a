/*
 * Drives a bottom navigation deck with five tab buttons. Show activates the deck, places it below
 * view and picks the highlighted tab from the global game state. Update then slides the deck up
 * and, once it is in place, grows the selected tab's icon and shrinks the others. Hide resets the
 * position and deactivates the object, so the next Show replays the slide.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIDeck : MonoBehaviour
{
    public GameObject deck;

    /// <summary>
    /// Gates all animation in Update; Show sets it and Hide clears it.
    /// </summary>
    private bool shown = false;

    /// <summary>
    /// Index of the highlighted tab, 0 to 4 in the order home, map, characters, boards, tricks; -1
    /// means no icon is enlarged.
    /// </summary>
    private int currentTab = -1;

    /// <summary>
    /// Per-icon scale values, animated between unselectedScale and selectedScale.
    /// </summary>
    private float scaleHome = 1.0f;

    private float scaleMap = 1.0f;

    private float scaleCharacters = 1.0f;

    private float scaleBoards = 1.0f;

    private float scaleTricks = 1.0f;

    private float selectedScale = 1.1f;

    private float unselectedScale = 1.0f;

    public Button buttonHome;
    public Button buttonMap;
    public Button buttonCharacters;
    public Button buttonBoards;
    public Button buttonTricks;

    /// <summary>
    /// Each array uses index 0 for the normal sprite and index 1 for the highlighted one, so each
    /// needs at least two entries.
    /// </summary>
    public Sprite[] imageHomeSprites;
    public Sprite[] imageMapSprites;
    public Sprite[] imageCharactersSprites;
    public Sprite[] imageBoardsSprites;
    public Sprite[] imageTrickSprites;

    public Image imageHome;
    public Image imageMap;
    public Image imageCharacters;
    public Image imageBoards;
    public Image imageTricks;

    void Start()
    {

    }

    void Update()
    {
        if (!shown)
            return;

        if (shown)
        {
            // Slides up at 1200 units per second, so going from -200 to 50 takes about 0.21
            // seconds. Returning early means tab scaling waits until the slide has finished.
            if (deck.GetComponent<RectTransform>().anchoredPosition.y < 50)
            {
                deck.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 1200 * Time.deltaTime);
                return;
            }
            else
            {
                // Snaps to exactly 50 to cancel any overshoot from the last frame's step.
                deck.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 50);
            }
        }


        // Scales move by Time.deltaTime each frame, which is one unit per second, so growing from
        // 1.0 to 1.1 takes about 0.1 seconds.
        if (currentTab == 0)
        {
            if (scaleHome < selectedScale)
                scaleHome += Time.deltaTime;
        }
        else
        {
            if (scaleHome > unselectedScale)
                scaleHome -= Time.deltaTime;
        }
        if (currentTab == 1)
        {
            if (scaleMap < selectedScale)
                scaleMap += Time.deltaTime;
        }
        else
        {
            if (scaleMap > unselectedScale)
                scaleMap -= Time.deltaTime;
        }
        if (currentTab == 2)
        {
            if (scaleCharacters < selectedScale)
                scaleCharacters += Time.deltaTime;
        }
        else
        {
            if (scaleCharacters > unselectedScale)
                scaleCharacters -= Time.deltaTime;
        }
        if (currentTab == 3)
        {
            if (scaleBoards < selectedScale)
                scaleBoards += Time.deltaTime;
        }
        else
        {
            if (scaleBoards > unselectedScale)
                scaleBoards -= Time.deltaTime;
        }
        if (currentTab == 4)
        {
            if (scaleTricks < selectedScale)
                scaleTricks += Time.deltaTime;
        }
        else
        {
            if (scaleTricks > unselectedScale)
                scaleTricks -= Time.deltaTime;
        }

        // Clamping removes the overshoot of the last step and keeps each scale between 1.0 and
        // 1.1.
        scaleHome = Mathf.Clamp(scaleHome, unselectedScale, selectedScale);
        scaleMap = Mathf.Clamp(scaleMap, unselectedScale, selectedScale);
        scaleCharacters = Mathf.Clamp(scaleCharacters, unselectedScale, selectedScale);
        scaleBoards = Mathf.Clamp(scaleBoards, unselectedScale, selectedScale);
        scaleTricks = Mathf.Clamp(scaleTricks, unselectedScale, selectedScale);

        imageHome.transform.localScale = new Vector3(scaleHome, scaleHome);
        imageMap.transform.localScale = new Vector3(scaleMap, scaleMap);
        imageCharacters.transform.localScale = new Vector3(scaleCharacters, scaleCharacters);
        imageBoards.transform.localScale = new Vector3(scaleBoards, scaleBoards);
        imageTricks.transform.localScale = new Vector3(scaleTricks, scaleTricks);
    }

    public void Show()
    {
        // Only the first Show after a hide resets the position and labels, so repeated calls do
        // not restart the slide.
        if (!shown)
        {
            OnChinesization();
            // Starts 250 units below the resting height of 50, which gives Update a distance to
            // animate.
            deck.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -200);
            gameObject.SetActive(true);

        }
        shown = true;

        // Each check sets its button's sprite, but currentTab changes only when a state matches.
        // In any other state the previously chosen tab stays enlarged, or none is enlarged if none
        // was ever chosen.
        if (GameState.currentGameState == gameState.MainMenu)
        {
            currentTab = 0;
            buttonHome.image.sprite = imageHomeSprites[1];
        }
        else
        {
            buttonHome.image.sprite = imageHomeSprites[0];
        }

        if (GameState.currentGameState == gameState.Map)
        {
            currentTab = 1;
            buttonMap.image.sprite = imageMapSprites[1];
        }
        else
        {
            buttonMap.image.sprite = imageMapSprites[0];
        }

        if (GameState.currentGameState == gameState.Character)
        {
            currentTab = 2;
            buttonCharacters.image.sprite = imageCharactersSprites[1];
        }
        else
        {
            buttonCharacters.image.sprite = imageCharactersSprites[0];
        }

        if (GameState.currentGameState == gameState.Board)
        {
            currentTab = 3;
            buttonBoards.image.sprite = imageBoardsSprites[1];
        }
        else
        {
            buttonBoards.image.sprite = imageBoardsSprites[0];
        }

        if (GameState.currentGameState == gameState.Trick)
        {
            currentTab = 4;
            buttonTricks.image.sprite = imageTrickSprites[1];
        }
        else
        {
            buttonTricks.image.sprite = imageTrickSprites[0];
        }
    }

    public void Hide()
    {
        // Putting the deck back below view here means that a later Show, which sees shown as
        // false, always starts the slide from the same place.
        deck.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -200);
        shown = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Replaces the five button labels with fixed strings. Each child is looked up by path, so
    /// these paths must match the hierarchy, because Find returns null for a missing child.
    /// </summary>
    void OnChinesization()
    {
        transform.Find("Deck/ButtonHome/Text").GetComponent<TextMeshProUGUI>().text = "主页";
        transform.Find("Deck/ButtonMap/Text").GetComponent<TextMeshProUGUI>().text = "地图";
        transform.Find("Deck/ButtonCharacter/Text").GetComponent<TextMeshProUGUI>().text = "人物";
        transform.Find("Deck/ButtonBoards/Text").GetComponent<TextMeshProUGUI>().text = "滑板";
        transform.Find("Deck/ButtonTricks/Text").GetComponent<TextMeshProUGUI>().text = "技巧";
    }
}
