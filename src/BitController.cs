/*
 * Controls one bit. While enabled it listens to GameController's static events. It explodes when
 * it hits a Border-tagged object unless shielded, and otherwise plays a bounce sound during active
 * play. An exploding bad bit lowers GameController's bit count and leaves BitsManager's list,
 * while an exploding good bit ends the game; either one is deactivated half a second later so the
 * particles can play. Other objects call Split, Expand, Shrink and the shield methods, and the
 * pause pair saves and restores velocity through myVelocity.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BitController : MonoBehaviour {

    public bool goodbit;

    public GameObject sprite;
    public AudioClip bounceSound;
    public AudioClip explodeSound;

    public GameObject freezeSprite;
    public GameObject splitSprite;
    public GameObject unbreakableSprite;

    [HideInInspector]
    public bool isSplit;

    BoxCollider2D boxCollider2D;

    Rigidbody2D rigidBody2D;

    ParticleSystem _particleSystem;

    float randX;
    float randY;

    Vector2 myVelocity;

    public float explosionRadius = 5f;
    public float explosionPower = 10f;

    int accelerateMultiplier = 1;
    int accelerationAmount = 100;

    float bitSize = 1f;

    bool unbreakable;
    bool permanentUnbreakable;

    float unbreakableDuration;

    /// <summary>
    /// Skip-level clears use the first palette for their particles, and other mass clears use the
    /// second.
    /// </summary>
    Color[] particleColors = new Color[] { Color.red, Color.yellow };
    Color[] particleColors2 = new Color[] { Color.magenta, Color.cyan };

    void Awake()
    {
        boxCollider2D = gameObject.GetComponent<BoxCollider2D>();
        rigidBody2D = gameObject.GetComponent<Rigidbody2D>();
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
        _particleSystem.renderer.sortingLayerName = "Bits";
        _particleSystem.renderer.sortingOrder = 2;
        // Each bit draws its own launch direction once, so EnableBits pushes every bit a different
        // way; the force peaks at about 141 when both parts are at the limit.
        randX = Random.Range(-1f, 1f);
        randY = Random.Range(-1f, 1f);
    }

    void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so a deactivated bit no longer reacts
        // to game-wide events.
        GameController.EnableBits += EnableBits;
        GameController.DisableBits += DisableBits;
        GameController.DestroyAll += DestroyAll;
        GameController.SelfDestruct += SelfDestruct;
        GameController.Accelerate += Accelerate;
        GameController.PauseBit += PauseBit;
        GameController.UnpauseBit += UnpauseBit;
    }

    void OnDisable()
    {
        GameController.EnableBits -= EnableBits;
        GameController.DisableBits -= DisableBits;
        GameController.DestroyAll -= DestroyAll;
        GameController.SelfDestruct -= SelfDestruct;
        GameController.Accelerate -= Accelerate;
        GameController.PauseBit -= PauseBit;
        GameController.UnpauseBit -= UnpauseBit;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        #region Border Collision

        if (other.gameObject.tag == "Border" && !unbreakable)
        {
            // Turning off the collider and making the body kinematic stops further hits and
            // movement while the hidden bit plays its explosion particles.
            boxCollider2D.enabled = false;
            rigidBody2D.isKinematic = true;
            sprite.SetActive(false);
            _particleSystem.Play();

            if(GameController.instance.AudioSetting == 1)
            {
                this.audio.PlayOneShot(explodeSound, 1f);
            }
            
            Vector3 explosionPos = base.transform.position;
            // Nearby bits of either tag within explosionRadius are pushed away from the blast.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(explosionPos, explosionRadius);
            foreach (Collider2D hit in colliders)
            {
                // Apply force on Bits.
                if (hit && hit.rigidbody2D)
                {
                    if (hit.tag == "Bits" || hit.tag == "GoodBit")
                    {
                        hit.rigidbody2D.AddExplosionForce(explosionPower, explosionPos, explosionRadius);
                    }
                }
            }
            
            if (goodbit)
            {
                GameController.instance.isGoodBitActive = false;
                GameController.instance.GameOver();
                StartCoroutine(DisableGOAfterSecs(0.5f));
            }
            else
            {
                GameController.instance.NumberOfBits--;
                BitsManager.instance.RemoveBit(gameObject);
                StartCoroutine(DisableGOAfterSecs(0.5f));
            }
        }
        else if (GameController.instance.gameState == GameController.GameState.GameActive)
        {
            if (GameController.instance.AudioSetting == 1)
            {
                this.audio.PlayOneShot(bounceSound, 0.4f);
                
            }
        }

        #endregion
    }

    public void SelfDestruct()
    {
        if (goodbit)
        {
            return;
        }

        // Inactive bits are skipped, because a coroutine cannot be started on an inactive
        // GameObject.
        if (gameObject.activeSelf)
        {
            StartCoroutine(coSelfDestruct());
        }
        
    }

    IEnumerator coSelfDestruct()
    {
        rigidBody2D.isKinematic = true;
        // A random delay of up to a second staggers the explosions when many bits are destroyed at
        // once.
        float randWait = Random.Range(0f, 1f);
        yield return new WaitForSeconds(randWait);
        boxCollider2D.enabled = false;
        sprite.SetActive(false);

        if (GameController.instance.lives < 1)
        {
            _particleSystem.startColor = Color.white;
        }
        else
        {
            _particleSystem.startColor = Color.white;
        }

        _particleSystem.Play();

        if (GameController.instance.AudioSetting == 1)
        {
            this.audio.PlayOneShot(explodeSound, 1f);
        }

        yield return new WaitForSeconds(0.5f);

        // Unlike a border explosion, this only deactivates the bit; it is not removed from
        // BitsManager's list here.
        gameObject.SetActive(false);
    }

    public void DestroyAll()
    {
        if (goodbit)
        {
            return;
        }

        if (gameObject.activeSelf)
        {
            StartCoroutine(coDestroyAll());
        }
        
    }

    IEnumerator coDestroyAll()
    {
        rigidBody2D.isKinematic = true;
        float randWait = Random.Range(0f, 1f);
        yield return new WaitForSeconds(randWait);
        boxCollider2D.enabled = false;
        sprite.SetActive(false);

        // The particle palette depends on whether the clear comes from a level skip.
        if (GameController.instance.isSkipLevel)
        {
            int randColor = Random.Range(0, particleColors.Length);
            _particleSystem.startColor = particleColors[randColor];
        }
        else
        {
            int randColor = Random.Range(0, particleColors2.Length);
            _particleSystem.startColor = particleColors2[randColor];
        }

        _particleSystem.Play();

        if (GameController.instance.AudioSetting == 1)
        {
            this.audio.PlayOneShot(explodeSound, 1f);
        }

        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
    }

    void EnableBits()
    {
        boxCollider2D.enabled = true;
        rigidbody2D.AddForce(new Vector2(randX, randY) * 100f);
    }

    void DisableBits()
    {
        rigidbody2D.isKinematic = true;
    }

    IEnumerator DisableGOAfterSecs(float secs)
    {
        yield return new WaitForSeconds(secs);
        // The particle system component is destroyed before deactivation, so a bit that exploded
        // on a border cannot play particles again.
        Destroy(_particleSystem);
        gameObject.SetActive(false);
    }

    void Accelerate()
    {
        // The force grows linearly with each call (100, then 200, then 300) and always points
        // along the current direction of travel, so a stationary bit gets none.
        float currentForce = accelerationAmount * accelerateMultiplier;
        rigidbody2D.AddForce(rigidbody2D.velocity.normalized * currentForce);
        accelerateMultiplier++;
    }

    IEnumerator Freeze()
    {
        PauseBit();
        freezeSprite.SetActive(true);

        // After 3 seconds the bit resumes unless the whole game is paused, so a global pause is
        // not undone here.
        yield return new WaitForSeconds(3f);

        freezeSprite.SetActive(false);
        if (GameController.instance.gameState != GameController.GameState.GamePaused)
        {
            UnpauseBit();
        }
    }

    void PauseBit()
    {
        // Velocity is saved before the body goes kinematic so UnpauseBit can restore the same
        // speed and direction; calling UnpauseBit without a prior pause restores whatever was
        // saved last.
        myVelocity = rigidbody2D.velocity;
        rigidbody2D.isKinematic = true;
    }

    void UnpauseBit()
    {
        rigidbody2D.isKinematic = false;
        rigidbody2D.velocity = myVelocity;
    }

    public void Split()
    {
        boxCollider2D.enabled = true;
        isSplit = true;
        splitSprite.SetActive(true);
    }

    public void Expand()
    {
        // Scale grows in 0.25 steps from 1 up to a maximum of 2; the Vector2 sets the z scale to
        // 0.
        if (bitSize < 2f)
        {
            bitSize += 0.25f;
            Vector2 newTransform = new Vector2(bitSize, bitSize);
            gameObject.transform.localScale = newTransform;
        }
    }

    public void Shrink()
    {
        // Scale shrinks in 0.25 steps down to a minimum of 0.25, so from 1 three calls reach 0.25
        // and a fourth does nothing.
        if (bitSize > .25f)
        {
            bitSize -= 0.25f;
            Vector2 newTransform = new Vector2(bitSize, bitSize);
            gameObject.transform.localScale = newTransform;
        }
    }

    public void Unbreakable()
    {
        // A second timed shield while one is running only resets the remaining time to 5 seconds
        // instead of starting another countdown.
        if (!permanentUnbreakable)
        {
            if (unbreakable == true)
            {
                unbreakableDuration = 5f;
            }
            else
            {
                unbreakable = true;
                unbreakableSprite.SetActive(true);
                unbreakableDuration = 5f;

                StartCoroutine(UnbreakableCountdown());
            }
        }
    }

    IEnumerator UnbreakableCountdown()
    {
        // Counts down by frame time, so the shield lasts about 5 seconds of scaled game time after
        // the last refresh.
        while (unbreakableDuration > 0f)
        {
            unbreakableDuration -= Time.deltaTime;
            yield return null;
        }

        // A permanent shield granted meanwhile outlasts the timed one.
        unbreakable = permanentUnbreakable;
        unbreakableSprite.SetActive(permanentUnbreakable);
        unbreakableDuration = 0f;
    }

    /// <summary>
    /// Permanent shield: no countdown runs, later timed shields are ignored and one still running
    /// ends without lowering it.
    /// </summary>
    public void PermanentUnbreakable()
    {
        permanentUnbreakable = true;
        unbreakable = true;
        unbreakableSprite.SetActive(true);
    }

}
