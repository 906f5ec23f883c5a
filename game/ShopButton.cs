using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One item of a shop carousel (characters, tricks, locations, boards); the screens fill its parts.
/// </summary>
public class ShopButton : MonoBehaviour
{
    public string iap_id;
    public Image itemImage;
    public Image checkEnabledImage;
    public Image checkDisabledImage;
    public GameObject itemModelHolder;
    public TextMeshProUGUI itemNameText;
    public TextMeshProUGUI priceText;
    public TextMeshProUGUI highscoreText;
    public TextMeshProUGUI flipsText;
    public TextMeshProUGUI vertText;
    public Button selectButton;
    public Button selectedButton;
    public GameObject buyButton;
    public GameObject vendingButton;
}
