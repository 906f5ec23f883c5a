/*
 * Shows a banner that slides down from y 100 to -70 over 0.3 s, stays for duration seconds, slides
 * back over 0.2 s and then deactivates its object. Show plays a sound, resets the banner,
 * activates the object and restarts the coroutine, so a repeated call starts the sequence over
 * instead of stacking. All timing uses unscaled time, so a zero time scale does not stall it.
 */
using System.Collections;
using UnityEngine;

public class UINotification : MonoBehaviour
{
    /// <summary>
    /// Notification UI GameObject.
    /// </summary>
    public GameObject notification;

    // Sets the length of the notification
    public float duration = 3f;

    /// <summary>
    /// Handle of the running sequence, kept so a repeated Show can stop it.
    /// </summary>
    private Coroutine slide;

    /// <summary>
    /// Displays the notification.
    /// </summary>
    public void Show()
    {
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_genericNotification, transform.position, pitchVariance.Mild);
        notification.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);
        gameObject.SetActive(true);

        if (slide != null) StopCoroutine(slide);
        slide = StartCoroutine(SlideIn());
    }

    // Moves the notification in and out of the screen
    public IEnumerator SlideIn()
    {
        float t = 0;
        float slideInDuration = 0.3f;
        t = Time.unscaledTime;
        // Slide In
        while (Time.unscaledTime - t <= slideInDuration)
        {
            float value = (Time.unscaledTime - t) / slideInDuration;
            notification.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Mathf.Lerp(100, -70, value));
            yield return null;
        }
        // Each end position is set after its loop because the last frame's fraction usually falls
        // short of 1.
        notification.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -70);
        t = Time.unscaledTime;
        // Wait
        while (Time.unscaledTime - t <= duration)
        {
            yield return null;
        }
        float slideOutDuration = 0.2f;
        t = Time.unscaledTime;
        // Slide out
        while (Time.unscaledTime - t <= slideOutDuration)
        {
            float value = (Time.unscaledTime - t) / slideOutDuration;
            notification.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Mathf.Lerp(-70, 100, value));
            yield return null;
        }
        notification.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);
        gameObject.SetActive(false);
    }
}
