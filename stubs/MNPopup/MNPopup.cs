// Stand-in for Mobile Native Popups (MNPopup): a native dialog with a title, a message and buttons.
// Show() prints "[popup] title: message [actions]"; no button is pressed, so no action runs.
using System;
using System.Collections.Generic;

public class MNPopup
{
    public string title;
    public string message;
    public List<string> actionNames = new List<string>();

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string name, Action action)
    {
        actionNames.Add(name);
    }

    // The popup is never dismissed here, so the listener is not kept.
    public void AddDismissListener(Action listener)
    {
    }

    public void Show()
    {
        UnityEngine.Player.output.WriteLine("[popup] " + title + ": " + message + " [" + string.Join(", ", actionNames) + "]");
    }
}
