/*
 * Switches lineSprite between three inspector colours through SetColor1, SetColor2 or SetColor3,
 * which work once Start has fetched its SpriteRenderer.
 */
using UnityEngine;

public class TimerLineControl : MonoBehaviour {
	public	GameObject	lineSprite;
	public	Color	color1;
	public	Color	color2;
	public	Color	color3;
	private	SpriteRenderer sprite;
	
	// Use this for initialization
	void Start () {
		sprite = lineSprite.GetComponent <SpriteRenderer>();
	}

	public void SetColor1 () {
		sprite.color = color1;
	}
	public void SetColor2 () {
		sprite.color = color2;
	}
	public void SetColor3 () {
		sprite.color = color3;
	}
}
