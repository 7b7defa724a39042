using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's canvas: the pause button, which stops time and opens PauseWindow, and the result.
/// </summary>
public class LevelUI : MonoBehaviour
{
    public static LevelUI instance;

    public Canvas mainCanvas;
    public GameObject loading;
    public Button pauseBtn;
    public Sprite completeStar;

    void Awake()
    {
        instance = this;
        pauseBtn.onClick.AddListener(() => Pause(pauseBtn));
    }

    public static void Pause(Button pauseBtn)
    {
        pauseBtn.gameObject.SetActive(false);
        Time.timeScale = 0;
        Player.Instance.Deactivate();
        WindowsController.instance.OpenPause();
    }

    public void ShowLoading()
    {
        loading.SetActive(true);
    }

    public void ShowResult()
    {
        WindowsController.instance.OpenLevelResult();
    }
}
