/*
 * Switches a wall between solid and pass-through. Touch-down and touch-up events from
 * GameController set one state or the other, with startOff choosing which. ToggleWallState flips
 * the current state and startOff together, so a later touch-up returns the wall to its toggled
 * state. Each state sets the collider's trigger flag and shows one of two sprite objects.
 */
using UnityEngine;


[ExecuteInEditMode]
public class WallManager : MonoBehaviour {	
	public bool startOff;
    
    public GameObject wallOnSprite;
    public GameObject wallOffSprite;
  

	private BoxCollider2D myCollider;

	private Material myMaterial;
	
	// Use this for initialization
	void Start () {	
		myCollider = gameObject.GetComponent<BoxCollider2D>();
		if(startOff)
		{
            WallDisabled();
		}
	}
	
	
	void OnEnable()
	{
		GameController.OnTouchDown += TurnOff;
		GameController.OnTouchUp += TurnOn;
	}
	
	void OnDisable()
	{		
		GameController.OnTouchDown -= TurnOff;
		GameController.OnTouchUp -= TurnOn;
	}
	
	void TurnOff()
	{
		if(startOff)
		{
			WallEnabled();
		}
		else
		{
			WallDisabled();
		}
	}
	
	void TurnOn()
	{
		if(startOff)
		{
			WallDisabled();
		}
		else
		{
			WallEnabled();
		}
	}

	void WallEnabled()
	{
		// Until Start has cached the collider, this method and WallDisabled change nothing.
		if(myCollider)
		{
			myCollider.isTrigger = false;
            wallOnSprite.SetActive(true);
            wallOffSprite.SetActive(false);
		}
	}
	void WallDisabled()
	{
		if(myCollider)
		{
			myCollider.isTrigger = true;
            wallOnSprite.SetActive(false);
            wallOffSprite.SetActive(true);
		}
	}
	
	public void ToggleWallState()
	{
		if(myCollider.isTrigger)
		{
			WallEnabled();
		}
		else
		{
			WallDisabled();
		}

		if(startOff)
		{
			startOff = false;
		} else {
			startOff = true;
		}
	}
}
