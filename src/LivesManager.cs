/*
 * Shows lives as a row of icons. lives counts the shown entries of life; TakeLife hides the last
 * shown icon, and AddLife shows the following ones in order.
 */
using UnityEngine;

public class LivesManager : MonoBehaviour {
	public	static	LivesManager	instance;
	public	GameObject[]	life;
	private	int lives;

	// Use this for initialization
	void Start () {
		instance = this;
		lives = life.Length;
	}

	public void ResetLives () {
		for (int i = 0; i < life.Length; i++) {
			life[i].SetActive(true);
		}
		lives = life.Length;
	}

	public void TakeLife () {
		lives -= 1;
		life[lives].SetActive (false);
	}
	public void AddLife (int count) {
		for (int i = 0; i < count; i++) {
			life[lives].SetActive (true);
			lives += 1;
		}
	}
}
