using UnityEngine;
using System.Collections.Generic;

public class WindEffect : MonoBehaviour
{

	public Vector2 Force = Vector2.zero;

	/// <summary>
	/// A body with two colliders in the zone is listed twice and pushed twice each step.
	/// </summary>
	private List<Collider2D> objects = new List<Collider2D>();

	void FixedUpdate()
	{
		// A collider destroyed inside the zone gets no exit callback: drop it before reading it.
		objects.RemoveAll(other => !other);
		for(int i = 0; i < objects.Count; i++)
		{
			Rigidbody2D rigid = objects[i].attachedRigidbody;
			if( rigid )
			{
				rigid.AddForce( Force );
			}
		}
	}

	void OnTriggerEnter2D( Collider2D other )
	{
		objects.Add( other );
	}

	void OnTriggerExit2D( Collider2D other )
	{
		objects.Remove( other );
	}
}
