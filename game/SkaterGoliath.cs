/*
 * Builds and sends the game's analytics events through the native Implementation calls of
 * GoliathSimple. Each Send method creates a native event handle, sets its fields, posts it and
 * then destroys the handle, so the handle stays alive until the post result has been read. A
 * failed post is only logged by Post: nothing is retried or thrown, and the handle is destroyed
 * either way.
 */
using System;
using GoliathSimple;
using UnityEngine;

/// <summary>
/// The game's analytics events, each posted through the native tracker: Create, Set, Post, Destroy.
/// </summary>
public class SkaterGoliath
{
    /// <summary>
    /// A single shared instance created when the class loads; the class keeps no other state.
    /// </summary>
    public static SkaterGoliath Instance { get; } = new SkaterGoliath();

    public void SendPrivacyPolicyConsent(string _step, string _clickResult, string _context)
    {
        IntPtr ev = Implementation.PrivacyPolicyConsentCreate();
        Implementation.PrivacyPolicyConsentSetStep(ev, _step);
        Implementation.PrivacyPolicyConsentSetClickResult(ev, _clickResult);
        Implementation.PrivacyPolicyConsentSetContext(ev, _context);
        Post(Implementation.PrivacyPolicyConsentPost(ev), "PrivacyPolicyConsent");
        Implementation.PrivacyPolicyConsentDestroy(ev);
    }

    /// <summary>
    /// _currency: 0 for coins, 1 for gems.
    /// </summary>
    public void SendVirtualCurrencyPurchase(int _currency, int _amount, string _productId, string _productFamily)
    {
        IntPtr ev = Implementation.VirtualCurrencyPurchaseCreate();
        // A fresh GUID on every call gives each purchase event its own id, so two identical
        // purchases are still told apart.
        Implementation.VirtualCurrencyPurchaseSetEventId(ev, Guid.NewGuid().ToString());
        // Any value other than 1 is sent as coins, e.g. both 0 and 2 give "coins".
        Implementation.VirtualCurrencyPurchaseSetCurrencyName(ev, _currency == 1 ? "gems" : "coins");
        // The amount is sent as a decimal string, e.g. 250 becomes "250".
        Implementation.VirtualCurrencyPurchaseSetCurrencyAmount(ev, _amount.ToString());
        Implementation.VirtualCurrencyPurchaseSetProductId(ev, _productId);
        Implementation.VirtualCurrencyPurchaseSetProductFamily(ev, _productFamily);
        Post(Implementation.VirtualCurrencyPurchasePost(ev), "VirtualCurrencyPurchase");
        Implementation.VirtualCurrencyPurchaseDestroy(ev);
    }

    /// <summary>
    /// Sent when a run ends, with the run's score and location.
    /// </summary>
    public void SendMatch()
    {
        IntPtr ev = Implementation.MatchCreate();
        Implementation.MatchSetMatchId(ev, Guid.NewGuid().ToString());
        Implementation.MatchSetInt(ev, "score", GameState.Instance.board.score);
        // The location is sent as the store id of the selected location, not as its name.
        Implementation.MatchSetString(ev, "location", GameState.Instance.data.GetLocation(GameState.Instance.data.selectedLocationId).iap_id);
        Post(Implementation.MatchPost(ev), "Match");
        Implementation.MatchDestroy(ev);
    }

    /// <summary>
    /// A non-success Result becomes a log line naming the event, e.g. "Goliath Match not posted: "
    /// followed by the result; success logs nothing.
    /// </summary>
    private static void Post(Result _result, string _event)
    {
        if (_result != Result.Success)
        {
            Debug.Log("Goliath " + _event + " not posted: " + _result);
        }
    }
}
