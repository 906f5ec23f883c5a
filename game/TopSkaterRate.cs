/*
 * Decides whether to ask for a rating and, if so, prepares and opens the rate dialog. The
 * thresholds come from settings and the counters come from GameState; one unmet condition is
 * enough to log and return.
 */
using System;
using ElmeMex.Rate.Settings;
using UnityEngine;

/// <summary>
/// Asks for a rating with the game's rate dialog once the rate settings' conditions hold.
/// </summary>
public class TopSkaterRate
{
    public static TopSkaterRate Instance { get; } = new TopSkaterRate();

    public RateSettings settings = new RateSettings
    {
        MinimumActiveTimePerSession = 60f,
        QuestionLimitPerVersion = 3,
        MinimumSessionStarts = 10,
        MinimumDaysInterval = 3f,
        MinimumPositiveExperiences = 1
    };

    public void ShowPopupOnConditions()
    {
        GameState gs = GameState.Instance;
        // Time.unscaledTime counts seconds since startup, so the 60-second minimum applies per
        // session; a ratingDate still in the future blocks the dialog until that date passes.
        if (gs.rated || Time.unscaledTime < settings.MinimumActiveTimePerSession || gs.gamesPlayed < settings.MinimumSessionStarts
            || gs.prizesWonCount < settings.MinimumPositiveExperiences || gs.ratingDismissedCount >= settings.QuestionLimitPerVersion
            || gs.ratingDate > DateTime.UtcNow)
        {
            Debug.Log("Rate popup: conditions not met");
            return;
        }
        // Init runs before Show, so the dialog is already prepared when it appears.
        gs.gameUI.UIRateUs.GetComponent<UIRateUs>().Init();
        gs.gameUI.UIRateUs.GetComponent<UIDialogue>().Show();
    }
}
