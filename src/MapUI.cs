using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map: its canvas for the windows, the top panel with the balance and the level buttons.
/// </summary>
public class MapUI : MonoBehaviour
{
    public static MapUI instance;

    public Canvas mainCanvas;
    public GameObject loading;
    public Text balanceText;

    void Awake()
    {
        instance = this;
        UpdateTopPanel();
    }

    public void ShowLoading()
    {
        loading.SetActive(true);
    }

    public void UpdateTopPanel()
    {
        balanceText.text = UserData.Instance.Balance.ToString();
    }

    public void OnLevelBtn(int levelID)
    {
        UserData.Instance.lastSelectedLevelID = levelID;
        WindowsController.instance.OpenLevelInfo();
    }
}
