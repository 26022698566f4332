/*
 * Five seconds after Start, plays the title1 clip when audio is enabled. It also turns the
 * Animator's Speaking flag on for 0.7 seconds, whether or not the sound played.
 */
using UnityEngine;
using System.Collections;

public class SpeechController : MonoBehaviour {
	public static	SpeechController	instance;
	private	Animator	animator;
	public AudioClip	title1;
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {
		animator = gameObject.GetComponent<Animator>();
		StartCoroutine(WaitAndPlay(5f));
	}
	
	IEnumerator WaitAndStopSpeaking(float seconds) {
		yield return new WaitForSeconds(seconds);
		animator.SetBool ("Speaking", false);
	}

	public void PlayTitle1 () {
        if (GameController.instance.isAudioEnabled == 1) {
            audio.PlayOneShot(title1);
            }
		
		// The stop coroutine starts first but waits before acting, so it clears the flag after the
		// next line sets it.
		StartCoroutine(WaitAndStopSpeaking(0.7f));
		animator.SetBool ("Speaking", true);
	}
	
	IEnumerator WaitAndPlay(float seconds) {
		yield return new WaitForSeconds(seconds);
		PlayTitle1();
	}
}
