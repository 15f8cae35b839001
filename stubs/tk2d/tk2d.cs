// Stand-in for 2D Toolkit: sprites and text meshes keep what the game sets on them (the screen is printed as
// text), a button (tk2dUIItem) sends its message to its target when touched, a scroll area keeps its length.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = new Color(1, 1, 1, 1);
    public Vector3 scale = Vector3.one;

    /// <summary>
    /// Keeps any name; 2D Toolkit looks it up in the sprite collection.
    /// </summary>
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1, 1, 1, 1);
    public Vector3 scale = Vector3.one;

    // the printed screen reads the text as it is: there is no mesh to rebuild
    public void Commit() { }
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    // a touch on the button: the target gets the message, with this item when its method takes one
    public void Click()
    {
        if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
}
