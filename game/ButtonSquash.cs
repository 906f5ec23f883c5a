/*
 * Gives a UI element a short scale pulse when pressed and restores its scale on release. Awake
 * makes sure an EventTrigger exists, and Start adds pointer-down and pointer-up entries that call
 * Squash and UnSquash. Squash runs a coroutine that grows the scale from the stored starting
 * scale. The animationRunning flag blocks overlapping runs. UnSquash and OnDisable stop the
 * coroutine and reset the scale.
 */
using UnityEngine;

public class ButtonSquash : MonoBehaviour
{
	public bool keepStartingScale;
	public Vector3 startingScale = new Vector3(1f, 1f, 1f);
	private RectTransform rect;
	public float duration = 0.2f;
	private bool animationRunning = false;
	public float amplitude = 0.2f;
	public float frequency = 2f;
	private Coroutine coroutine;

    void Awake() {
		// Awake runs before Start, so the trigger exists when Start looks it up.
		if (!GetComponent<UnityEngine.EventSystems.EventTrigger>()) {
			gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
		}
	}

	void Start () 
	{
		GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers.Add(new UnityEngine.EventSystems.EventTrigger.Entry() { eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown, callback = new UnityEngine.EventSystems.EventTrigger.TriggerEvent() });
		// Count-1 selects the entry added on the line above.
		GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers[GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers.Count-1].callback.AddListener( ( data ) => { OnPointerDownDelegate((UnityEngine.EventSystems.PointerEventData)data); } );
		
		GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers.Add(new UnityEngine.EventSystems.EventTrigger.Entry() { eventID = UnityEngine.EventSystems.EventTriggerType.PointerUp, callback = new UnityEngine.EventSystems.EventTrigger.TriggerEvent() });
		GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers[GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers.Count-1].callback.AddListener( ( data ) => { OnPointerUpDelegate((UnityEngine.EventSystems.PointerEventData)data); } );

		rect = GetComponent<RectTransform>();
		// When set, the inspector value is kept instead of the current scale.
		if (!keepStartingScale) {
			startingScale = rect.localScale;
		}
	}

	private void OnEnable() {
	}

	private void OnDisable() {
		if (coroutine != null) {
			StopCoroutine(coroutine);
			rect.localScale = startingScale;
			animationRunning = false;
		}
	}

	public void OnPointerDownDelegate(UnityEngine.EventSystems.PointerEventData data) {
		Squash();
	}

	public void Squash() {
		// StartCoroutine cannot run on an inactive object, so inactive buttons skip the pulse.
		if (!animationRunning && gameObject.activeInHierarchy) {
			animationRunning = true;
			coroutine = StartCoroutine(SquashCoroutine());
		}
	}

	private System.Collections.IEnumerator SquashCoroutine() {
		// Unscaled time lets the pulse play even when Time.timeScale is zero.
		float timeStarted = Time.unscaledTime;

		float scale;

		while (Time.unscaledTime - timeStarted < duration) {
			scale = GameState.BackEaseOut(Time.unscaledTime - timeStarted, 0f, 1f, duration, 5f);

			// With a starting scale of (1,1,1) and an eased value of 1, the scale becomes
			// (1.1,1.1,1).
			rect.localScale = new Vector3(startingScale.x + scale * 0.1f, startingScale.y + scale * 0.1f, 1f);

			yield return null;
		}

		animationRunning = false;

	}

	public void OnPointerUpDelegate(UnityEngine.EventSystems.PointerEventData data) {
		UnSquash();
	}

	public void UnSquash() {
		if (coroutine != null) {
			StopCoroutine(coroutine);
			animationRunning = false;
		}

		// The scale is reset even when no coroutine was started.
		rect.localScale = startingScale;					
	}
}
