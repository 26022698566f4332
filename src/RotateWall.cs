/*
 * Spins the attached object steadily around its local back axis.
 */
using UnityEngine;

public class RotateWall : MonoBehaviour
{
    public float speed = 1f;

    void Update()
    {
        // Scaling by deltaTime makes speed a rate in degrees per second.
        transform.Rotate(Vector3.back * (Time.deltaTime * speed));
    }
}
