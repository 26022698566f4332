/*
 * On each collision with an object tagged Bits, logs the first contact point's offset from this
 * object's position.
 */
using UnityEngine;

public class Warp : MonoBehaviour {
	public GameObject otherWarp;


	void OnCollisionEnter2D(Collision2D other)
	{

		if(other.gameObject.tag == "Bits")
		{



			ContactPoint2D contact = other.contacts[0];
			
			Vector2 warpPosition = gameObject.transform.position;
			
			Debug.Log(contact.point - warpPosition);
		}
	}
}
