/*
 * Sets the camera background from the round number and, once per new level, can roll a random dark
 * background. SetColor reads GameController's level and keeps the last level it coloured in level,
 * so the roll happens only when that level rises.
 */
using UnityEngine;

public class GameElementsColorManager : MonoBehaviour {
	public static	GameElementsColorManager	instance;   
	public	bool	colorChangeRoundsActive = true;
	public	bool	colorChangeLevelsActive;
    public Color[] color1;
	public	Camera	myCamera;
	private	int		colorIndex;
	private	int		level = -1;
	public	float	r;
	public	float	g;
	public	float	b;
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	public void SetColor (int round) {
		// Rounds 2, 4, 8, 16, 32 and 64 pick color1 entries 0 to 5; any other round picks entry 0.
		switch (round) {
			case 2:
				colorIndex = 0;
				if (colorChangeLevelsActive && level < GameController.instance.level) {
					level = GameController.instance.level;
					r = Random.Range (0.05f, 0.1f);
					g = Random.Range (0.05f, 0.1f);
					b = Random.Range (0.05f, 0.1f);
					myCamera.backgroundColor = new Color (r, g, b);
				}
				break;
			case 4:
				colorIndex = 1;
				break;
			case 8:
				colorIndex = 2;
				break;
			case 16:
				colorIndex = 3;
				break;
			case 32:
				colorIndex = 4;
				break;
			case 64:
				colorIndex = 5;
				break;
            default:
				colorIndex = 0;
				break;
		}
		if (colorChangeRoundsActive) {
			// With round colours on, this replaces the random background rolled for round 2.
			myCamera.backgroundColor = color1[colorIndex];
		}
	}
}
