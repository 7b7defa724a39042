using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offer of a boost inside a level. Each use of instance opens a new window through
/// WindowsController, so the offer works again after a window was closed.
/// </summary>
public class BoostBuyWindow : Window
{
    [SerializeField]
    private Button yesButton;
    [SerializeField]
    private Button noButton;
    [SerializeField]
    private Text text;
    [SerializeField]
    private Text count;
    [SerializeField]
    private Image image;

    public static BoostBuyWindow instance
    {
        get
        {
            WindowsController.instance.OpenBuyBoost();
            return WindowsController.instance.openedWindow.GetComponent<BoostBuyWindow>();
        }
    }

    public void ShowWindow(string text, Action onYes, int count, Sprite sprite)
    {
        this.text.text = text;
        this.count.text = "x" + count;
        image.sprite = sprite;
        yesButton.onClick.AddListener(() => { onYes(); Close(); });
        noButton.onClick.AddListener(Close);
    }
}
