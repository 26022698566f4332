/*
 * A wall that survives hitStrength hits from Bits or GoodBit objects and darkens its sprite on
 * each hit. When the count runs out, it turns off both its collider and its sprite, so objects
 * then pass through.
 */
using UnityEngine;

public class MineWalls : MonoBehaviour {
	public	int		hitStrength = 5;
	public	int		startColorLevel = 255;
	public	int		lastColorLevel = 25;
	private	float	colorStepDown;
	private	SpriteRenderer _spriteRenderer;
	private	BoxCollider2D	_collider;
	// Use this for initialization
	void Start () {
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		_collider		= gameObject.GetComponent<BoxCollider2D>();

		// Float division: 255 / 255 = 1, and 25 / 255 = 0.098. The defaults give (1 − 0.098) / 5 =
		// 0.18 darkening per hit, so the last hit leaves the colour at lastColorLevel / 255.
		float startBrightness = startColorLevel / 255f;
		float lastBrightness = lastColorLevel / 255f;
		colorStepDown = (startBrightness - lastBrightness) / hitStrength;
	}

	void OnCollisionEnter2D (Collision2D other) {
		// Each hit lowers red, green and blue but leaves alpha alone; the step size comes from the
		// starting hitStrength, read in Start before any hit counts it down.
		if (other.gameObject.tag == "Bits" || other.gameObject.tag == "GoodBit") {
			Color wallColor = _spriteRenderer.color;
			wallColor.b -= colorStepDown;
			wallColor.g -= colorStepDown;
			wallColor.r -= colorStepDown;
			_spriteRenderer.color = wallColor;
			hitStrength -= 1;
			if (hitStrength < 1) { 
				_collider.enabled = false;
				_spriteRenderer.enabled = false;
			}
		}
	}
}
