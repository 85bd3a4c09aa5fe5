/*
 * Closes the running application when its public Quit method is called.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
