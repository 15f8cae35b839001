// Stand-in for Mobile Native Popups (MNPopup): a native dialog with a title, a message and buttons.
// Show() prints "[popup] title: message [actions]"; no button is pressed, so no action runs.
using System;
using System.Collections.Generic;

public class MNPopup
{
    public string title;
    public string message;
    public List<string> actionNames = new List<string>();
    public List<Action> actions = new List<Action>();
    public Action dismissListener;

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string name, Action action)
    {
        actionNames.Add(name);
        actions.Add(action);
    }

    public void AddDismissListener(Action listener)
    {
        dismissListener = listener;
    }

    public void Show()
    {
        UnityEngine.Player.output.WriteLine("[popup] " + title + ": " + message + " [" + string.Join(", ", actionNames) + "]");
    }
}
