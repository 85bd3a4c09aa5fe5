/*
 * Spawns one bubble at the spawn point on start and grows it from zero to unit scale over
 * growthDuration seconds, then adds BubbleMover so movement starts only after inflation.
 */
using System.Collections;
using UnityEngine;

public class BubbleInflator : MonoBehaviour
{
	public GameObject bubblePrefab;
	public GameObject spawnPoint;
	public float growthDuration = 1.5f;

	private GameObject spawnedBubble;

	void Start()
	{
		SpawnBubble();
	}

	void SpawnBubble()
	{
		spawnedBubble = Instantiate(bubblePrefab, spawnPoint.transform.position, Quaternion.identity);
		StartCoroutine(GrowBubble(spawnedBubble.transform));
	}

	IEnumerator GrowBubble(Transform bubbleTransform)
	{
		Vector3 initialScale = Vector3.zero;
		Vector3 targetScale = Vector3.one * 1f; // Desired final size
		float elapsedTime = 0f;

		// If growthDuration is zero or negative, the loop is skipped and the bubble jumps straight
		// to full size.
		while (elapsedTime < growthDuration)
		{
			bubbleTransform.localScale = Vector3.Lerp(initialScale, targetScale, elapsedTime / growthDuration);
			elapsedTime += Time.deltaTime;
			yield return null;
		}

		// The loop ends before the lerp fraction reaches one.
		bubbleTransform.localScale = targetScale; // Ensure the final scale

		// Add the BubbleMover script once inflation is complete
		bubbleTransform.gameObject.AddComponent<BubbleMover>();
	}
}
