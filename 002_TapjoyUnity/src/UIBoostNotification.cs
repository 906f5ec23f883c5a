using System;
using TMPro;
using UnityEngine;

public class UIBoostNotification : MonoBehaviour
{
	public TextMeshProUGUI infoText;

	public TextMeshProUGUI boostTimerText;

	private void Update()
	{
		DateTime startBoostDate = DateTime.UtcNow;
		TimeSpan boostUI = startBoostDate.AddSeconds(GameState.Instance.performanceBoostTimer) - startBoostDate;
		if (boostUI.TotalSeconds > 0.0)
		{
			infoText.text = "Performance boosted!\n+1 to ALL stats for the next";
			boostTimerText.text = $"{boostUI.Minutes:D2}m {boostUI.Seconds:D2}s";
		}
		else
		{
			infoText.text = "Performance boost finished!";
			boostTimerText.text = string.Empty;
		}
	}
}
