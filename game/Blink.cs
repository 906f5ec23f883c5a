using UnityEngine;

/// <summary>
/// While enabled, blinks its target (the tutorial's "tap to continue" text): shown for half a
/// period, hidden for the other half. Disabling it hides the target.
/// </summary>
public class Blink : MonoBehaviour
{
    public GameObject target;
    public float period = 1f;

    private void Update()
    {
        target.SetActive((Time.unscaledTime % period) < period / 2f);
    }

    private void OnDisable()
    {
        target.SetActive(false);
    }
}
