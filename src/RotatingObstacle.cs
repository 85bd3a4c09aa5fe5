/*
 * Spins its object steadily around the Z axis every frame.
 */
using UnityEngine;

public class RotatingObstacle : MonoBehaviour
{
    [Tooltip("Rotation speed in degrees per second")]
    public float rotationSpeed = 50f;

    /// <summary>
    /// Multiplying by frame time keeps the turning speed independent of frame rate.
    /// </summary>
    void Update()
    {
        // Rotate around the Z-axis
        transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
    }
}
