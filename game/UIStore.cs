/*
 * Lists every character and then every location as store items, built once on the first enable. On
 * each enable it refreshes whether each item is owned and what it costs. Each item's buy button is
 * wired to ButtonBuy with that item's own iap_id, which hands the purchase to GameState. Back
 * returns to the screen the store was opened from.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store: the characters and locations sold in the app store, each with its price; buying goes
/// through GameState.PurchaseItem.
/// </summary>
public class UIStore : MonoBehaviour
{
    public Transform itemsSlotsHolder;
    public gameState previousGameState = gameState.MainMenu;

    private readonly List<ShopButton> items = new List<ShopButton>();

    void OnEnable()
    {
        // Re-entering from the store itself keeps the earlier target; since the default is
        // MainMenu, Back never leads back to the store.
        if (GameState.previousGameState != gameState.Store)
        {
            previousGameState = GameState.previousGameState;
        }
        if (items.Count == 0)
        {
            foreach (Data.Character character in GameState.Instance.data.characters)
                AddItem(character.iap_id, character.name);
            foreach (Data.Location location in GameState.Instance.data.locations)
                AddItem(location.iap_id, location.name);
        }
        RefreshPrices();
    }

    private void AddItem(string _iap_id, string _name)
    {
        ShopButton item = (Instantiate(Resources.Load(GameState.prefabsPath + "StoreButton"), Vector3.zero, Quaternion.identity) as GameObject).GetComponent<ShopButton>();
        item.iap_id = _iap_id;
        item.itemNameText.text = _name;
        // The delegate captures this call's _iap_id, so each button buys its own item.
        item.buyButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate { ButtonBuy(_iap_id); });
        item.gameObject.SetActive(true);
        item.transform.SetParent(itemsSlotsHolder, false);
        items.Add(item);
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // The Android back key acts like the Back button.
            ButtonBack();
        }
    }

    /// <summary>
    /// Shows each item's price, or that it is owned.
    /// </summary>
    public void RefreshPrices()
    {
        Data data = GameState.Instance.data;
        foreach (ShopButton item in items)
        {
            // An id that is found as a character is treated as a character; any other id is taken
            // as a location.
            Data.Character character = data.GetCharacter(item.iap_id);
            Data.Location location = data.GetLocation(item.iap_id);
            bool owned = character != null ? character.unlocked : location.unlocked;
            item.buyButton.SetActive(!owned);
            // An owned item hides Buy and shows the owned text instead of the store price.
            item.priceText.text = owned ? "已拥有" : (character != null ? character.price : location.price);
        }
    }

    public void ButtonBuy(string _iap_id)
    {
        GameState.Instance.PurchaseItem(_iap_id);
    }

    public void ButtonBack()
    {
        GameState.Instance.gameUI.ChangeState(previousGameState);
    }
}
