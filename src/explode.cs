using UnityEngine;


//general script to instantiate the explosion.
public class explode : MonoBehaviour
{

    /// <summary>
    /// Only colliders with this tag and an attached rigidbody are pushed. The blast fires once,
    /// from Start.
    /// </summary>
    public string tagAffectedByExplosion;

	/// <summary>
	/// This one radius sets both the search area and the falloff, so bodies near the edge get
	/// almost no push.
	/// </summary>
	public float explosionRadius = 5;
    /// <summary>
    /// This is only the full force at the centre: at distance 1 with radius 5 the push is 8.
    /// </summary>
    public float explosionPower = 10;
 
    // Use this for initialization
    void Start()
    {//simple set of calculations to determine and create an explosion at a gameObject mid
 
        //grab the position of the gameobject
        Vector3 explosionPos = transform.position;

        //instantiatet a collider array of nearby objects that collide 
        Collider2D[] colliders = Physics2D.OverlapCircleAll(explosionPos, explosionRadius);

        //itterate through the objects that collide with the gameObject
        foreach (Collider2D hit in colliders)
        {
            //if the objects are within the gameObjects explosion radius
            if (hit && hit.rigidbody2D && hit.tag == tagAffectedByExplosion)//Rigidbody2DExtension.cs
            {
                //add an explosion force to the object in question
				hit.rigidbody2D.AddExplosionForce(explosionPower, explosionPos, explosionRadius);
            }
        }
    }
}
