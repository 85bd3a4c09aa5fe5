using UnityEngine;

public class BubbleMover : MonoBehaviour
{
	public float moveSpeed = 2f; // Vertical speed for constant upward movement
	public float horizontalSpeed = 5f; // Speed factor for horizontal movement
	public float cameraSmoothSpeed = 0.2f; // Camera smoothing speed for Lerp
	public Camera mainCamera;
	public ParticleSystem popEffect;

	private Rigidbody2D rb;
	private Vector3 cameraOffset;
	private bool hasFinished = false;

	void Start()
	{
		// Requires a Rigidbody2D on the same object, because every movement step writes its
		// velocity.
		rb = GetComponent<Rigidbody2D>();

		// Ensure the camera follows the object closely
		if (mainCamera == null)
		{
			mainCamera = Camera.main;
		}

		// Keep the camera's offset
		cameraOffset = mainCamera.transform.position - transform.position;
		rb.constraints = RigidbodyConstraints2D.FreezeRotation; // Prevent spinning
	}

	void Update()
	{
		if (hasFinished)
			return; // Stop all movement when finished

		HandleHorizontalMovement();

		// Make the camera follow the bubble closely
		if (mainCamera != null)
		{
			Vector3 targetCameraPosition = transform.position + cameraOffset;
			// At 60 fps the factor is 0.2 × 0.0167 × 10 ≈ 0.033, so the camera closes about 3% of
			// the gap each frame.
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, targetCameraPosition, cameraSmoothSpeed * Time.deltaTime * 10f);
		}
	}

	void FixedUpdate()
	{
		// Only y is rewritten here, so the x velocity set from input in Update survives each
		// physics step.
		if (!hasFinished)
		{
			// Apply constant upward Y movement
			rb.linearVelocity = new Vector2(rb.linearVelocity.x, moveSpeed);
		}
	}

	void HandleHorizontalMovement()
	{
		// Handle horizontal movement from touch or mouse controls
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			// The depth equals the camera's distance to z = 0, so the returned point lies on that
			// plane.
			Vector3 touchPos = mainCamera.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, -mainCamera.transform.position.z));
			MoveHorizontally(touchPos.x);
		}
		// Handle mouse movement for PC control
		else if (Input.GetMouseButton(0))
		{
			Vector3 mousePos = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -mainCamera.transform.position.z));
			MoveHorizontally(mousePos.x);
		}
	}

	/// <summary>
	/// The desired x speed grows with distance. At 2 units away with speed 5 it is 10 units/s,
	/// approached by deltaTime × 5 of the gap per frame.
	/// </summary>
	void MoveHorizontally(float targetX)
	{
		// Apply horizontal X-axis movement while keeping the constant vertical Y net movement
		float newXPosition = Mathf.Lerp(rb.linearVelocity.x, (targetX - transform.position.x) * horizontalSpeed, Time.deltaTime * horizontalSpeed);
		rb.linearVelocity = new Vector2(newXPosition, rb.linearVelocity.y);
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		// Check if the object has reached the boundary
		if (collision.CompareTag("Finish"))
		{
			// Set first so FixedUpdate stops restoring the upward speed during the delay before
			// Destroy.
			hasFinished = true;
			rb.linearVelocity = Vector2.zero; // Stop any further movements
			// Play pop effect and destroy the bubble
			if (popEffect != null)
			{
				Instantiate(popEffect, transform.position, Quaternion.identity);
			}
			Destroy(gameObject, 0.1f); // Destroy the bubble shortly after playing the effect
		}
	}
}
