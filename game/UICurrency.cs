/*
 * Shows the gold and coin counts from the shared GameState singleton in two text labels,
 * refreshing them whenever the object is enabled.
 */
using UnityEngine;
using TMPro;

public class UICurrency : MonoBehaviour
{
    public TextMeshProUGUI cashText;
    public TextMeshProUGUI coinsText;

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        cashText.text = GameState.Instance.goldCount.ToString();
        coinsText.text = GameState.Instance.coinsCount.ToString();
    }
}
