/*
 * Splits a bad bit on contact into itself plus a freshly loaded BadBit resource spawned at the
 * same spot and moving the opposite way. Both are marked split, so neither can split again, and
 * the new bit is counted in GameController and added to BitsManager's list.
 */
using UnityEngine;

public class BitSplitter : MonoBehaviour {

    BitController _bitController;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (GameController.instance.gameState == GameController.GameState.GameActive)
        {
            if (GameController.instance.AudioSetting == 1)
            {

            }
        }
        if (other.gameObject.tag == "Bits")
        {
            _bitController = other.gameObject.GetComponent<BitController>();

            if (!_bitController.goodbit && !_bitController.isSplit)
            {
                _bitController.Split();
                Vector2 currentPosition = other.gameObject.transform.position;
                Vector2 currentMomentum = other.gameObject.rigidbody2D.velocity;

                GameObject newBit = Instantiate(Resources.Load("BadBit"), currentPosition, Quaternion.identity) as GameObject;

                _bitController = newBit.GetComponent<BitController>();
                _bitController.Split();

                newBit.rigidbody2D.isKinematic = false;

                GameController.instance.NumberOfBits++;
                BitsManager.instance.allBits.Add(newBit);

                // With the original moving at (3, -2), the copy starts at (-3, 2).
                currentMomentum *= -1;
                newBit.rigidbody2D.velocity = currentMomentum;
            }            
        }
    }

}
