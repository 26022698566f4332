/*
 * On each collision, the collider at the first contact point is knocked back with an impulse
 * opposite the contact normal, and the bump animation and bumper sound play.
 */
using UnityEngine;

public class Bumper : MonoBehaviour
{

    public GameObject sprite;
    Animator spriteAnimator;

    public float bumperForce = 10f;
    int bumpHash = Animator.StringToHash("BumpAnim");

    void Awake()
    {
        spriteAnimator = sprite.GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The loop body runs exactly once, with i equal to 0.
        for (int i = 0; i == 0; i--)
        {
            ContactPoint2D contactPoint = collision.contacts[i];

            contactPoint.collider.rigidbody2D.AddForce(-1 * contactPoint.normal * bumperForce, ForceMode2D.Impulse);

            spriteAnimator.SetTrigger(bumpHash);
            GameController.instance.PlayBumperAudio();
        }

    }
}
