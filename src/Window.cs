using UnityEngine;

/// <summary>
/// Base of every popup that WindowsController opens. Closing returns to preWindow, a window prefab,
/// where one is set; Escape closes the window.
/// </summary>
public class Window : MonoBehaviour
{
    public Window preWindow;

    public void Close()
    {
        WindowsController.instance.openedWindow = null;
        Destroy(gameObject);
        if (preWindow != null)
            WindowsController.instance.OpenWindow(preWindow.gameObject);
    }

    public virtual void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
            Close();
    }
}
