using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The black hole's canvas: the pause button as in a level, and the result, whose score goes to the
/// records server.
/// </summary>
public class BlackHoleUI : MonoBehaviour
{
    public static BlackHoleUI instance;

    public Canvas mainCanvas;
    public GameObject loading;
    public Button pauseBtn;

    void Awake()
    {
        instance = this;
        pauseBtn.onClick.AddListener(() => LevelUI.Pause(pauseBtn));
    }

    public void ShowLoading()
    {
        loading.SetActive(true);
    }

    public void ShowResult()
    {
        Record.instance.UploadRecord(UserData.Instance.lastSelectedBlackHoleID, Player.Instance.Scores);
        WindowsController.instance.OpenBlackHoleResult();
    }
}
