using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every popup that WindowsController opens. Closing returns to preWindow, a window prefab,
/// where one is set and no other window was opened in its place; Escape closes the window.
/// </summary>
public class Window : MonoBehaviour
{
    public Window preWindow;

    public void Close()
    {
        WindowsController.instance.openedWindow = null;
        Destroy(gameObject);
        if (preWindow != null)
            WindowsController.instance.StartCoroutine(Return(preWindow.gameObject));
    }

    private static IEnumerator Return(GameObject window)
    {
        yield return new WaitForEndOfFrame();
        if (WindowsController.instance.openedWindow == null)
            WindowsController.instance.OpenWindow(window);
    }

    public virtual void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
            Close();
    }
}
