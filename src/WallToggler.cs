/*
 * Lets this object switch between frozen and physics-driven on GameController's EnableBits and
 * DisableBits events, reusing one random direction chosen in Start for the push each time it is
 * released.
 */
using UnityEngine;

public class WallToggler : MonoBehaviour {
    public GameObject sprite;
    public AudioClip bounceSound;
    private float randX;
    private float randY;
	// Use this for initialization
	void Start () {
        // Each component lies between -1 and 1, so with the factor of 100 the push is at most
        // about 141.
        randX = Random.Range(-1f, 1f);
        randY = Random.Range(-1f, 1f);
	}
	
    void OnCollisionEnter2D() {
        if (GameController.instance.gameState == GameController.GameState.GameActive && GameController.instance.AudioSetting == 1)
        {
        }
    }

    void OnEnable()
    {
        GameController.EnableBits += EnableBits;
        GameController.DisableBits += DisableBits;
    }

    void OnDisable()
    {
        GameController.EnableBits -= EnableBits;
        GameController.DisableBits -= DisableBits;
    }
    void EnableBits()
    {
       rigidbody2D.isKinematic = false;
       rigidbody2D.AddForce(new Vector2(randX, randY) * 100);
    }

    void DisableBits()
    {
        rigidbody2D.isKinematic = true;
    }

}
