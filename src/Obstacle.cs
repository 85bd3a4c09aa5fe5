using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    [Tooltip("Optional particle effect to play when the bubble is destroyed")]
    public GameObject destroyEffect;
    public GameObject gameOverPanel;

    private void Start()
    {
        // Must be assigned, or Start throws and the panel stays visible.
        gameOverPanel.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Bubble")) // Check if the object is a bubble
        {
            // Destroy the bubble on collision
            Destroy(collision.gameObject);

            // Spawn a particle effect on destruction (if assigned)
            if (destroyEffect != null)
            {
                // Destroy is deferred to the end of the frame, so the bubble's position is still
                // readable here.
                Instantiate(destroyEffect, collision.transform.position, Quaternion.identity);
            }

            // Log for debugging
            Debug.Log("Bubble destroyed by obstacle.");
            // Runs on this obstacle, so disabling or destroying it first cancels the panel.
            StartCoroutine(ActivatePanelAfterDelay(1f));
        }
    }
    private IEnumerator ActivatePanelAfterDelay(float delay)
    {
        // Uses scaled time; with timeScale at 0 this never finishes.
        yield return new WaitForSeconds(delay);
        gameOverPanel.SetActive(true);
        Debug.Log("Panel activated after delay.");
    }
}
