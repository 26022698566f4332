/*
 * Turns a mine into a one-shot freeze trap: when something tagged "Bits" or "GoodBit" collides
 * with it, it hides itself, plays particles and a sound, and sends Freeze to every such tagged
 * rigidbody within explosionRadius. Half a second later its parent object is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreezeMine : MonoBehaviour
{
    public GameObject sprite;
    public GameObject mineWalls;
    ParticleSystem _particleSystem;
    BoxCollider2D boxCollider2D;
    Transform mainObject;

    public float explosionRadius = 5f;
    // Start is called before the first frame update
    void Start()
    {
        boxCollider2D = gameObject.GetComponent<BoxCollider2D>();
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
        mainObject = gameObject.transform.parent;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Bits" || other.gameObject.tag == "GoodBit")
        {
            // Turning off the collider stops later collisions from setting the mine off again.
            boxCollider2D.enabled = false;
            sprite.SetActive(false);
            _particleSystem.Play();
            mineWalls.SetActive(false);
            Explode();
            GameController.instance.PlayFreezeMineExplodeAudio();
            StartCoroutine(Disable());
        }
    }

    void Explode()
    {
        var pos = transform.position;
        Collider2D[] cols = Physics2D.OverlapCircleAll(pos, explosionRadius);
        foreach (var col in cols)
        {
            // Colliders without a Rigidbody2D are skipped, whatever their tag.
            if (col && col.GetComponent<Rigidbody2D>())
            {
                if(col.tag == "Bits" || col.tag == "GoodBit"){
                    // DontRequireReceiver lets matching objects without a Freeze method pass
                    // without an error.
                    col.gameObject.SendMessage("Freeze", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    IEnumerator Disable()
    {
        // The particles play for 0.5 seconds before the parent, and this child with it, is
        // deactivated.
        yield return new WaitForSeconds(.5f);
        mainObject.gameObject.SetActive(false);
    }
}
