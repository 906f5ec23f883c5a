/*
 * Each frame, shows the performance boost message and countdown while GameState's boost timer is
 * positive, and a finished message otherwise.
 */
using System;
using TMPro;
using UnityEngine;

public class UIBoostNotification : MonoBehaviour
{
	public TextMeshProUGUI infoText;

	public TextMeshProUGUI boostTimerText;

	private void Update()
	{
		DateTime now = DateTime.UtcNow;
		// The result equals the timer in seconds, so a value of zero or less takes the finished
		// branch.
		TimeSpan remainingTime = now.AddSeconds(GameState.Instance.performanceBoostTimer) - now;
		if (remainingTime.TotalSeconds > 0.0)
		{
			infoText.text = "Performance boosted!\n+1 to ALL stats for the next";
			// Only the minutes and seconds components show, so 3725 seconds reads "02m 05s".
			boostTimerText.text = $"{remainingTime.Minutes:D2}m {remainingTime.Seconds:D2}s";
		}
		else
		{
			infoText.text = "Performance boost finished!";
			boostTimerText.text = string.Empty;
		}
	}
}
