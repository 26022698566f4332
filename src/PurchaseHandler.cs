/*
 * Exposes the last awakened instance statically, together with a coin quantity set in the
 * inspector.
 */
using UnityEngine;

public class PurchaseHandler : MonoBehaviour {
	public	static	PurchaseHandler	instance;
	public	int		coinPurchaseQuantity;

	void Awake () {
		instance = this;
	}
}
