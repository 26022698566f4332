/*
 * Scrolls screenTextObject in 10-unit steps. A step is taken while y is still below upLimit or
 * above downLimit, so y can end up to 10 past a limit.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour {
	public	GameObject	screenTextObject;
	public	int	upLimit;
	public	int	downLimit;

	public void UpButton () {
		Vector2	currentPosition = screenTextObject.transform.position;
		if (currentPosition.y < upLimit) {
			currentPosition.y += 10f;
			screenTextObject.transform.position = currentPosition;
		}
	}

	public void DownButton () {
		Vector2	currentPosition = screenTextObject.transform.position;
		if (currentPosition.y > downLimit) {
			currentPosition.y -= 10f;
			screenTextObject.transform.position = currentPosition;
		}
	}
}
