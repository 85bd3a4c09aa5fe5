/*
 * Shows a panel when the scene starts and lets public methods hide or reshow it.
 */
using UnityEngine;

public class StartGameChange : MonoBehaviour
{
    public GameObject Panel;
    private void Start()
    {
        Panel.SetActive(true);
    }
   public void StartGame()
    {
        Panel.SetActive(false);
    }
    public void Back()
    {
        Panel.SetActive(true);
    }
}
