/*
 * Each time the object is enabled, waits timeUntilFade minus fadeTolerance seconds, then fades the
 * sprite's alpha to zero over a random time of 0.1 to fadeTolerance seconds. Disabling the object
 * restores full alpha.
 */
using UnityEngine;
using System.Collections;

public class SpriteFader : MonoBehaviour {
	public	float	timeUntilFade = 3f;
	public	float	fadeTolerance = 1f;
	private	SpriteRenderer _spriteRenderer;
	private	Color spriteColor;
	// Use this for initialization
	void Start () {
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

	void OnEnable () {
		StartCoroutine(Fade());
	}

	void OnDisable () {
		spriteColor = _spriteRenderer.color;
		spriteColor.a = 1f;
		_spriteRenderer.color = spriteColor;
	}

	IEnumerator Fade() {
		yield return new WaitForSeconds(timeUntilFade - fadeTolerance);
		float randomFadeDuration = Random.Range(0.1f, fadeTolerance);
		// On the first enable, OnEnable runs before Start, but the renderer is read only after the
		// wait, by which time Start has set it.
		spriteColor = _spriteRenderer.color;
		// For example, a 0.5-second fade gives a multiplier of 2, so alpha falls by 2 per second
		// from full.
		float	timeDeltaMultiplier = 1 / randomFadeDuration;
		while (spriteColor.a > 0f) {
			spriteColor.a -= Time.deltaTime * timeDeltaMultiplier;
			_spriteRenderer.color = spriteColor;
			yield return null;
		}
		spriteColor.a = 0f;
		_spriteRenderer.color = spriteColor;
	}
}
