/*
 * Builds the Menu scene from code: a camera, the audio controller, and a root carrying
 * MenuController with its music, title and buttons. The login dialog is a child of the root and
 * starts inactive. Its buttons send their messages to the dialog's LoginDialog, while the menu
 * buttons send theirs to MenuController.
 */
using UnityEngine;

// The Menu scene: the title, "tap to start", the login button and the login dialog.
public static class MenuScene
{
    public static void Build()
    {
        global::Build.MainCamera();
        global::Build.Sounds();

        GameObject root = global::Build.Obj("Menu", null);
        MenuController menu = root.AddComponent<MenuController>();
        menu.MusicMenu = global::Build.Audio("MusicMenu", root.transform, "MusicMenu");
        global::Build.Sprite("Title", root.transform, "title", 0, 1.5f);
        menu.taptostart = global::Build.Sprite("TapToStart", root.transform, "taptostart", 0, -2f).gameObject;
        // The Start button sits at the origin with no index and no sprite; only its collider takes
        // the touch.
        global::Build.Button("Start", root.transform, root, "OnclickStart");
        menu._btnLogin = global::Build.Button("Login", root.transform, root, "OpenDialogLogin", -1, 5f, 3f);
        global::Build.Sprite("Icon", menu._btnLogin.transform, "btnLogin");

        GameObject dialog = global::Build.Obj("LoginDialog", root.transform, 0, 0);
        menu._loginDialog = dialog;
        // The dialog is made inactive before its parts are added, so none of them shows until it
        // is opened.
        dialog.SetActive(false);
        LoginDialog login = dialog.AddComponent<LoginDialog>();
        global::Build.Sprite("BG", dialog.transform, "bgLogin");
        global::Build.Text("Title", dialog.transform, "Save your progress", 0, 2f);
        // The dialog's buttons target the dialog, so LoginWithGuest and the other login messages
        // reach LoginDialog.
        global::Build.Button("Guest", dialog.transform, dialog, "LoginWithGuest", -1, 0, 1f);
        global::Build.Text("Text", global::Build.Obj("Facebook", dialog.transform).transform, "Facebook");
        // Facebook is built as a text first and turned into a button afterwards. Find looks up the
        // direct child by that name.
        global::Build.AddButton(dialog.transform.Find("Facebook").gameObject, dialog, "LoginWithFacebook");
        GameObject google = global::Build.Button("Google", dialog.transform, dialog, "LoginWithGoogle", -1, 0, -1f);
        login._googleBtn = google.AddComponent<tk2dSprite>();
        login._googleLogo = global::Build.Sprite("Logo", google.transform, "");
        login._googleTitle = global::Build.Text("Title", google.transform);
        login._googleDes = global::Build.Text("Description", google.transform);
        global::Build.Button("Close", dialog.transform, dialog, "CloseLoginDialog", -1, 3f, 2f);
        // The loading overlay is a child of the dialog and starts hidden.
        login._loadingDialog = global::Build.Obj("Loading", dialog.transform);
        global::Build.Text("Text", login._loadingDialog.transform, "Loading...");
        login._loadingDialog.SetActive(false);
    }
}
