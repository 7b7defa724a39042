// Stand-in for the device's native dialogs: the text is printed; a confirmation waits for the
// host's yes or no.
using System;
using UnityEngine;

public static class DialogsManager
{
    static Action onYes, onNo;

    public static void ShowAlertDialog(string text, Action onOk = null)
    {
        Debug.Log("alert: " + text);
        if (onOk != null) onOk();
    }

    public static void ShowConfirmationDialog(string text, Action onYes, Action onNo = null)
    {
        Debug.Log("confirm: " + text + " (yes/no)");
        DialogsManager.onYes = onYes;
        DialogsManager.onNo = onNo;
    }

    /// <summary>The player's answer to the open confirmation, if there is one.</summary>
    public static void Answer(bool yes)
    {
        var action = yes ? onYes : onNo;
        onYes = onNo = null;
        if (action != null) action();
    }
}
