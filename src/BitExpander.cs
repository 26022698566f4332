/*
 * When a bit of either tag collides with this object, its BitController grows by one step if
 * isExpander is set and shrinks by one step otherwise, within the limits BitController enforces.
 */
using UnityEngine;

public class BitExpander : MonoBehaviour {

    public bool isExpander;

    BitController _bitController;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (GameController.instance.gameState == GameController.GameState.GameActive)
        {
            if (GameController.instance.AudioSetting == 1)
            {

            }
        }
        if (other.gameObject.tag == "Bits" || other.gameObject.tag == "GoodBit")
        {
            _bitController = other.gameObject.GetComponent<BitController>();

            if (isExpander)
            {
                _bitController.Expand();
            }
            else
            {
                _bitController.Shrink();
            }
        }
    }
}
