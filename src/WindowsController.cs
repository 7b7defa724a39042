/*
 * Opens UI windows one at a time. Each public Open method passes its prefab field to OpenWindow,
 * which closes the window tracked in openedWindow, instantiates the prefab and parents it under
 * the canvas of whichever scene UI singleton exists. It then resets the new window's position and
 * scale. The controller persists across scene loads, so the target canvas is looked up on every
 * open.
 */
using UnityEngine;

public class WindowsController : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Set in Awake; a later instance overwrites it.
    /// </summary>
    public static WindowsController instance;

    public GameObject bankWindow;
    public GameObject boostShopWindow;
    public GameObject shipUpgradeWindow;
    public GameObject settingsWindow;
    public GameObject blackHoleWindow;
    public GameObject pauseWindow;
    public GameObject levelInfoWindow;
    public GameObject levelResultWindow;
    public GameObject buyBoostWindow;
    public GameObject communityWindow;
    public GameObject blackHoleResultWindow;

    [HideInInspector]
    public GameObject openedWindow;

    private Canvas canvas;

    #endregion

    #region Methods

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void OpenBank(Window preWindow = null)
    {
        OpenWindow(bankWindow, preWindow);
    }

    public void OpenBoostShop(Window preWindow = null)
    {
        OpenWindow(boostShopWindow, preWindow);
    }

    public void OpenShipUpgrade(Window preWindow = null)
    {
        OpenWindow(shipUpgradeWindow, preWindow);
    }

    public void OpenBlackHoleWindow(Window preWindow = null)
    {
        OpenWindow(blackHoleWindow, preWindow);
    }

    public void OpenSettings(Window preWindow = null)
    {
        OpenWindow(settingsWindow, preWindow);
    }

    public void OpenPause(Window preWindow = null)
    {
        OpenWindow(pauseWindow, preWindow);
    }

    public void OpenLevelInfo(Window preWindow = null)
    {
        OpenWindow(levelInfoWindow, preWindow);
    }

    public void OpenLevelResult(Window preWindow = null)
    {
        OpenWindow(levelResultWindow, preWindow);
    }

    public void OpenBuyBoost(Window preWindow = null)
    {
        OpenWindow(buyBoostWindow, preWindow);
    }

    public void OpenCommunity(Window preWindow = null)
    {
        OpenWindow(communityWindow, preWindow);
    }

    public void OpenBlackHoleResult(Window preWindow = null)
    {
        OpenWindow(blackHoleResultWindow, preWindow);
    }

    public void OpenWindow(GameObject window, Window preWindow = null)
    {
        if (openedWindow != null)
        {
            // Closes the previous window before checking or creating the new one.
            openedWindow.GetComponent<Window>().Close();
        }

        if (window == openedWindow)
            return;

        var ob = Instantiate(window);
        openedWindow = ob;

        // SetParent keeps the world position by default, so SetPosition then resets the anchored
        // position to zero and the scale to one under the canvas.
        ob.transform.SetParent(GetCanvas().transform);
        SetPosition(ob.transform);
        // Only a non-null preWindow is written; otherwise the prefab's own value stays.
        if(preWindow != null) ob.GetComponent<Window>().preWindow = preWindow;
    }

    void SetPosition(Transform transformPos)
    {
        transformPos.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        transformPos.GetComponent<RectTransform>().localScale = Vector3.one;
    }
    Canvas GetCanvas()
    {
        // Checks Map, then Level, then BlackHole UI, and the first existing singleton wins; null
        // comes back when none exists.
        if (MapUI.instance != null) return MapUI.instance.mainCanvas;

        if (LevelUI.instance != null) return LevelUI.instance.mainCanvas;

        if (BlackHoleUI.instance != null) return BlackHoleUI.instance.mainCanvas;

        return null;
    }

    #endregion
}
