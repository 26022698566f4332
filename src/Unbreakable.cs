/*
 * When a Bits-tagged object collides with this one, calls Unbreakable on its BitController.
 */
using UnityEngine;

public class Unbreakable : MonoBehaviour {
	private	BitController	_bitController;

	void OnCollisionEnter2D (Collision2D other) {
		if (GameController.instance.gameState == GameController.GameState.GameActive && GameController.instance.AudioSetting == 1) {
		}
		if (other.gameObject.tag == "Bits") {
			// GetComponent gives null when the object has no BitController, so every Bits object
			// must carry one.
			_bitController = other.gameObject.GetComponent<BitController>();
			_bitController.Unbreakable();
		}
	}
}
