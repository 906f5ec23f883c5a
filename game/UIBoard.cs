/*
 * Drives the board screen. On enable it works out where Back should return to, builds one item per
 * board from Data (only once), then points at the selected board and redraws. Every button handler
 * changes selectedItemIndex or the board data and then calls UpdateItems. UpdateItems shows only
 * the item at that index and sets the stats text and which of the Buy, Vending, Select, Selected
 * and upgrade buttons appear. Selecting and upgrading a board save through GameState.SaveBase.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The boards: one shop item a board from Data, browsed with next and previous, each with its
/// stats. An unlocked board can be selected, and upgraded with a duplicate won from the vending
/// machine; a locked one offers Buy and the vending machine.
/// </summary>
public class UIBoard : MonoBehaviour
{
    public Transform itemsSlotsHolder;
    public TextMeshProUGUI itemNameText;
    public TextMeshProUGUI statsText;
    public TextMeshProUGUI countText;
    public Button selectButton;
    public Button selectedButton;
    public GameObject buyButton;
    public GameObject vendingButton;
    public GameObject upgradeButtons;

    /// <summary>
    /// An index into data.boards, not a board id; shopItems follows the same order because Init
    /// builds it from that list.
    /// </summary>
    public int selectedItemIndex;
    /// <summary>
    /// The screen that ButtonBack returns to.
    /// </summary>
    public gameState previousGameState;

    /// <summary>
    /// Null until the first OnEnable, then built once by Init.
    /// </summary>
    private GameObject[] shopItems;

    void OnEnable()
    {
        // Coming from the character or trick screen, Back takes over that screen's own back target
        // instead of returning to it. Coming from a state that is not listed here, the last value
        // is kept.
        if (GameState.previousGameState == gameState.Character)
        {
            previousGameState = GameState.Instance.gameUI.UICharacter.GetComponent<UICharacter>().previousGameState;
        }
        else if (GameState.previousGameState == gameState.Trick)
        {
            previousGameState = GameState.Instance.gameUI.UITrick.GetComponent<UITrick>().previousGameState;
        }
        else if (GameState.previousGameState == gameState.MainMenu || GameState.previousGameState == gameState.GameOver || GameState.previousGameState == gameState.Vending || GameState.previousGameState == gameState.Map)
        {
            previousGameState = GameState.previousGameState;
        }

        // Items are built only on the first enable; later enables reuse them.
        if (shopItems == null)
        {
            Init();
        }
        // The screen always opens on the selected board: its id is looked up and turned into a
        // list index.
        selectedItemIndex = GameState.Instance.data.boards.IndexOf(GameState.Instance.data.GetBoard(GameState.Instance.data.selectedBoardId));
        UpdateItems();
    }

    private void Init()
    {
        Data data = GameState.Instance.data;
        shopItems = new GameObject[data.boards.Count];
        for (int i = 0; i < shopItems.Length; i++)
        {
            // Each item is a BoardButton prefab from Resources, added under the holder in board
            // order, so item i matches data.boards[i].
            shopItems[i] = Instantiate(Resources.Load(GameState.prefabsPath + "BoardButton"), Vector3.zero, Quaternion.identity) as GameObject;
            shopItems[i].GetComponent<ShopButton>().iap_id = data.boards[i].iap_id;
            shopItems[i].GetComponent<ShopButton>().itemNameText.text = data.boards[i].name;
            shopItems[i].transform.SetParent(itemsSlotsHolder, false);

            // The board's model is placed under the item's model holder. Every Transform in it,
            // inactive ones included because of the true argument, is then moved to the UI layer.
            GameObject itemModel = Instantiate(Resources.Load(GameState.prefabsPath + data.boards[i].prefab_name), shopItems[i].GetComponent<ShopButton>().itemModelHolder.transform, false) as GameObject;
            itemModel.SetActive(true);
            foreach (Transform t in itemModel.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = LayerMask.NameToLayer("UI");
            }
        }
    }

    /// <summary>
    /// Shows the selected board's item with its stats and the buttons that fit it.
    /// </summary>
    public void UpdateItems()
    {
        Data data = GameState.Instance.data;
        Data.Board board = data.boards[selectedItemIndex];
        for (int i = 0; i < shopItems.Length; i++)
        {
            // Only the item at the index stays active. Unlocked boards get a check mark: the
            // enabled check on the selected board and the disabled check on the others. Locked
            // boards get neither.
            shopItems[i].SetActive(i == selectedItemIndex);
            shopItems[i].GetComponent<ShopButton>().checkEnabledImage.enabled = data.boards[i].unlocked && data.boards[i].id == data.selectedBoardId;
            shopItems[i].GetComponent<ShopButton>().checkDisabledImage.enabled = data.boards[i].unlocked && data.boards[i].id != data.selectedBoardId;
        }

        itemNameText.text = board.name;
        string locationBoost = board.GetLocationBoostString();
        // The location bonus line appears only when GetLocationBoostString gives non-null.
        statsText.text = "高度: " + board.height + "\n加速: " + board.acceleration + "\n旋转: " + board.GetSpinString()
            + (locationBoost != null ? "\n地点加成: " + locationBoost : string.Empty) + "\n重复: " + board.duplicates;

        // A locked board shows Buy and Vending. An unlocked board shows Select or Selected,
        // whichever fits, and shows the upgrade buttons only while at least one duplicate is left.
        buyButton.SetActive(!board.unlocked);
        vendingButton.SetActive(!board.unlocked);
        selectButton.gameObject.SetActive(board.unlocked && board.id != data.selectedBoardId);
        selectedButton.gameObject.SetActive(board.unlocked && board.id == data.selectedBoardId);
        upgradeButtons.SetActive(board.unlocked && board.duplicates > 0);
        // The count shows unlocked over total, e.g. 10 boards with 7 locked gives "3/10".
        countText.text = (data.boards.Count - data.GetLockedBoardCount()) + "/" + data.boards.Count;
    }

    void Update()
    {
        // The Android back key goes straight to the main menu, not to previousGameState as
        // ButtonBack does.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            GameState.Instance.gameUI.ChangeState(gameState.MainMenu);
        }
    }

    /// <summary>
    /// Opens the screen on the board with this id.
    /// </summary>
    public void ViewBoard(int _boardId)
    {
        // The index is set after ChangeState, so it overrides any index the screen set while it
        // was opening.
        GameState.Instance.gameUI.ChangeState(gameState.Board);
        selectedItemIndex = GameState.Instance.data.boards.IndexOf(GameState.Instance.data.GetBoard(_boardId));
        UpdateItems();
    }

    public void ButtonNext()
    {
        // Wraps around: with 5 boards, index 4 goes to 0.
        selectedItemIndex = (selectedItemIndex + 1) % shopItems.Length;
        UpdateItems();
    }

    public void ButtonPrevious()
    {
        // Adding Length before the modulo keeps the result non-negative: with 5 boards, index 0
        // goes to (0+5-1)%5 = 4.
        selectedItemIndex = (selectedItemIndex + shopItems.Length - 1) % shopItems.Length;
        UpdateItems();
    }

    public void ButtonSelect()
    {
        Data.Board board = GameState.Instance.data.boards[selectedItemIndex];
        // A locked board cannot be selected; the call does nothing.
        if (!board.unlocked)
        {
            return;
        }
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_tapButton, transform.position, 1f, 1f);
        GameState.Instance.data.selectedBoardId = board.id;
        GameState.Instance.SaveBase();
        // The new id is saved before the board is reset, and the items are redrawn last so the
        // check marks move to the new board.
        GameState.Instance.board.Reset();
        UpdateItems();
    }

    /// <summary>
    /// Spends one duplicate of the board on a level of height (0) or acceleration (1).
    /// </summary>
    public void ButtonUpgrade(int _type)
    {
        Data.Board board = GameState.Instance.data.boards[selectedItemIndex];
        // Does nothing on a locked board or when no duplicates are left, so duplicates never drops
        // below zero.
        if (!board.unlocked || board.duplicates <= 0)
        {
            return;
        }
        board.duplicates--;
        board.upgrades++;
        // Any _type other than 0 raises acceleration, e.g. 2 acts like 1.
        if (_type == 0)
            board.height++;
        else
            board.acceleration++;
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_upgrade_complete, transform.position, pitchVariance.Mild, 1f);
        GameState.Instance.SaveBase();
        UpdateItems();
    }

    public void ButtonBuy()
    {
        // Buying is handed to GameState with the store id of the board shown.
        GameState.Instance.PurchaseItem(GameState.Instance.data.boards[selectedItemIndex].iap_id);
    }

    public void ButtonVending()
    {
        GameState.Instance.gameUI.ChangeState(gameState.Vending);
    }

    public void ButtonBack()
    {
        // Returns to the target worked out in OnEnable.
        GameState.Instance.gameUI.ChangeState(previousGameState);
    }
}
