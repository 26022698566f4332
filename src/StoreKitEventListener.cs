/*
 * A component with no fields or methods of its own.
 */
using UnityEngine;
using U3DXT.iOS.NativeStore;

public class StoreKitEventListener : MonoBehaviour
{
}
