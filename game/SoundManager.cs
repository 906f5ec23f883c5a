/*
 * Plays one-shot sound effects through a fixed pool of AudioSource objects that are switched on
 * and off rather than created and destroyed. Awake publishes the instance and Start builds the
 * pool under one container object. Every PlayClipAtPoint overload ends in the float-pitch version.
 * That version takes the first inactive pooled object, plays the clip at the given position, and
 * starts DisableInSeconds to return the object to the pool once the clip should have finished.
 */
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour {

	#region Singleton
	private static SoundManager instance = null;
	public static SoundManager Instance {
		get { 
			if (instance == null) {
				instance = null;
			}
			return instance;
		}
	}

	#endregion

	#region private
	public static int sfxCount = 50; //size of the pool of sound objects, which are switched on and off rather than created and destroyed

	//sound constants
	public AudioClip sfx_tapButton;
	public AudioClip sfx_tapButton_back;


	public AudioClip sfx_world_location_highlight;
	public AudioClip sfx_world_location_moveTo;
	
	public AudioClip sfx_vendingMachine_fall;
	public AudioClip sfx_vendingMachine_spin;
	public AudioClip sfx_vendingMachine_prize;

	public AudioClip sfx_upgrade_start;
	public AudioClip sfx_upgrade_complete;

	public AudioClip sfx_genericNotification;

	public AudioClip sfx_settingsSwitch_off;
	public AudioClip sfx_settingsSwitch_on;

	public AudioClip sfx_purchaseComplete;

	public AudioClip sfx_startPlay;
	public AudioClip sfx_buttonShowUp;
	public AudioClip sfx_popupShowUp;
	public AudioClip sfx_trickNameAppears;
	public AudioClip sfx_trickStreakBarAppears;

	public AudioClip sfx_scoreAccrue_LOOP;
	public AudioClip[] sfx_dropIn;
	public AudioClip[] sfx_landingSuccess;
	public AudioClip[] sfx_landingFail;

	public AudioClip sfx_grindTrick;

	public AudioClip sfx_coinPickup;
	public AudioClip sfx_pinata_hit_3rd;

	public AudioClip sfx_statBoost_engaged;
	public AudioClip sfx_statBoost_ended;

	public AudioClip[] sfx_humanFall_contact;
	public AudioClip[] sfx_boardFall_contact;

	#endregion

	#region public

	public GameObject[] sfxs;

	#endregion

	void Awake()
	{
		// Set in Awake so that other components can already reach Instance in their Start methods.
		instance = this;
	}

	void Start () {
		// The pool exists only after Start has run, and PlayClipAtPoint indexes into sfxs, so it
		// needs Start to have run first.
		sfxs = new GameObject[sfxCount];
		GameObject sfxContainer = new GameObject ("SfxContainer");
		for (int i = 0; i < sfxCount; i++) {
			sfxs [i] = new GameObject ("TempAudio");
			sfxs [i].SetActive (false); //starts up inactive
			sfxs [i].transform.parent = sfxContainer.transform; //assigns all sfx to SfxContainer for neatness
			sfxs [i].transform.position = Vector3.zero;
			AudioSource tempAS = sfxs [i].AddComponent<AudioSource> ();
			tempAS.loop = false;
			tempAS.pitch =1.0f;
			tempAS.volume = 1.0f;
		}
	}

	void Update () {

	}


	#region Stereotype calls

	public void PlayClipAtPoint(AudioClip[] _clip, Vector3 _position, pitchVariance _pitchVariance, float _volume)
	{
		// Random.Range with ints excludes the upper bound, so each clip is equally likely; an
		// empty array leaves index 0 out of range.
		int randomNumber = Random.Range (0, _clip.Length);
	
		PlayClipAtPoint (_clip [randomNumber], _position, _pitchVariance, _volume);
	}

	public void PlayClipAtPoint(AudioClip _clip, Vector3 _position, pitchVariance _pitchVariance = pitchVariance.None, float _volume = 1f)
	{
		// Each variance widens a uniform pitch range around 1: Mild gives 0.9 to 1.1, Medium 0.8
		// to 1.2, and Strong 0.7 to 1.3.
		switch (_pitchVariance) {
			case pitchVariance.None:
				PlayClipAtPoint (_clip, _position, 1.0f, _volume);
				break;
			case pitchVariance.Mild:
				PlayClipAtPoint (_clip, _position, Random.Range (0.9f, 1.1f), _volume);
				break;
			case pitchVariance.Medium:
				PlayClipAtPoint (_clip, _position, Random.Range (0.8f, 1.2f), _volume);
				break;
			case pitchVariance.Strong:
				PlayClipAtPoint (_clip, _position, Random.Range (0.7f, 1.3f), _volume);
				break;
			default:
				PlayClipAtPoint (_clip, _position, 1.0f, _volume);
				break;
		}

	}

	public void PlayClipAtPoint (AudioClip _clip, Vector3 _position, float _pitch, float _volume = 1f)
	{
		// When sound is off, or all sfxCount pooled objects are active, the call does nothing and
		// the clip is dropped.
		if (GameState.Instance.soundOn) {
			//loop through sfx to find an inactive one
			for (int sfx = 0; sfx < sfxCount; sfx++) {
				if (!sfxs [sfx].gameObject.activeSelf) { //searches attached game object to check if active
					sfxs [sfx].SetActive (true);
					sfxs [sfx].transform.position = _position;
					AudioSource tempAS = sfxs [sfx].GetComponent<AudioSource> ();
					tempAS.loop = false;
					tempAS.clip = _clip;
					tempAS.pitch = _pitch;
					tempAS.volume = _volume;
					tempAS.Play ();
					// Playback length scales inversely with pitch. A 2 second clip at pitch 0.8
					// lasts 2.5 seconds, so the object is released after 2.5 seconds plus the
					// margin in DisableInSeconds.
					StartCoroutine (DisableInSeconds (sfxs [sfx], _clip.length / _pitch));
					break;
				}
			}
		}
	}

	#endregion

	public IEnumerator DisableInSeconds(GameObject _go, float _seconds)
	{
		float time = Time.unscaledTime;
		// Uses unscaled time so that a Time.timeScale of 0 does not keep pooled objects busy; the
		// extra 0.1 seconds lets playback end before the object is deactivated.
		while (Time.unscaledTime - time < _seconds + 0.1f) {
			yield return null;
		}
		_go.SetActive (false);
	}

}
