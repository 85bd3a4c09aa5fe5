using UnityEngine;

public class ObjectMover : MonoBehaviour
{
    public Vector2 startPoint;
    public Vector2 endPoint;
    /// <summary>
    /// World units per second, scaled by frame time.
    /// </summary>
    public float speed = 2f;

    private Vector2 targetPoint;
    private bool isFlipped = false;

    void Start()
    {
        // Both points are world positions; assigning a Vector2 also sets z to 0.
        transform.position = startPoint; // Set initial position
        targetPoint = endPoint; // Start moving towards the end point
    }

    void Update()
    {
        // Move towards the target point
        transform.position = Vector2.MoveTowards(transform.position, targetPoint, speed * Time.deltaTime);

        // Check if the object has reached the target point
        if (Vector2.Distance(transform.position, targetPoint) < 0.01f)
        {   
            // MoveTowards lands exactly on the target, so this fires once per arrival.
            Vector3 scale = transform.localScale;
            // Negating x scale mirrors the sprite, which should initially face endPoint.
            scale.x *= -1; // Flip the sprite horizontally to face the opposite direction
            transform.localScale = scale;
            // Reverse the target point to create back-and-forth movement
            isFlipped = !isFlipped;
            // targetPoint only ever holds one of the two fields, so this alternates between them.
            targetPoint = targetPoint == startPoint ? endPoint : startPoint;
        }
    }

    // Visualize the start and end points in the editor view
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(startPoint, 0.1f); // Visualize the start point
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(endPoint, 0.1f);   // Visualize the end point
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(startPoint, endPoint); // Show path between points
    }
}
