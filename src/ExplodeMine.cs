/*
 * A one-shot mine: the first bit of either tag that touches it hides the mine and its walls, plays
 * particles and sound, and pushes every bit within explosionRadius away. Half a second later the
 * parent object, which holds the mine, is deactivated.
 */
using UnityEngine;
using System.Collections;

public class ExplodeMine : MonoBehaviour {

    public GameObject sprite;
    public GameObject mineWalls;
    ParticleSystem _particleSystem;
    BoxCollider2D boxCollider2D;
    Transform mainObject;

    public float explosionRadius = 5f;
    public float explosionPower = 10f;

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
            // Disabling the collider first stops a second bit that hits during the delay from
            // setting the mine off again.
            boxCollider2D.enabled = false;
            sprite.SetActive(false);
            _particleSystem.Play();
            mineWalls.SetActive(false);
            Explode();
            GameController.instance.PlayMineExplodeAudio();
            StartCoroutine(Disable());
        }
    }

    void Explode()
    {
        Vector3 explosionPos = transform.position;
        Collider2D[] colliders = Physics2D.OverlapCircleAll(explosionPos, explosionRadius);
        foreach (Collider2D hit in colliders)
        {
            // Apply force on Bits.
            if (hit && hit.rigidbody2D)
            {
                if(hit.tag == "Bits" || hit.tag == "GoodBit")
                {
                    hit.rigidbody2D.AddExplosionForce(explosionPower, explosionPos, explosionRadius);
                }
            }
        }
    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(0.5f);
        // Requires the mine to have a parent, which Start caches as mainObject.
        mainObject.gameObject.SetActive(false);
    }

}
