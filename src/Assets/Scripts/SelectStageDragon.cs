/*
 * Drives the dragon-stage panel: it shows the next stage, starts it, and lets the player spend
 * diamonds to return to the first stage. All state lives in GameManager. key_stageDragon is the
 * zero-based stage, shown as key_stageDragon + 1, and countResetDragon raises each reset's price.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SelectStageDragon : MonoBehaviour
{
    public tk2dTextMesh textMeshLevel;
    public GameObject btnUpgrade;
    public tk2dTextMesh txtCostReset;
    // Use this for initialization
    void Start()
    {
        // From 100 on, the panel shows Max and disables the upgrade button.
        if (GameManager.key_stageDragon < 100)
        {
            textMeshLevel.text = "Stage " + (GameManager.key_stageDragon + 1);
            btnUpgrade.GetComponent<tk2dSprite>().SetSprite("anniu");
            btnUpgrade.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            textMeshLevel.text = "Max";
            btnUpgrade.GetComponent<tk2dSprite>().SetSprite("yilingbut");
            btnUpgrade.GetComponent<BoxCollider>().enabled = false;
        }
        // Reset cost is 100 + 50 × resets so far, for example 200 diamonds after two resets;
        // Update recomputes it every frame so the label follows the count.
        txtCostReset.text = (100 + GameManager.countResetDragon * 50) + "";
    }

	private void Update()
	{
        txtCostReset.text = (100 + GameManager.countResetDragon * 50) + "";
    }
	public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        Destroy(gameObject);
    }

    public void OnClickResetDragon()
    {
		// Only an affordable reset changes state. The current price is deducted before the counter
		// rises, then the stage returns to 0 and the button is re-enabled even if it showed Max.
		// Popup text depends only on whether the system language is Vietnamese, and its handlers
		// do nothing.
		if(GameManager.totalDiamond >= (100 + GameManager.countResetDragon * 50))
		{
            GameManager.totalDiamond -= (100 + GameManager.countResetDragon * 50);
            GameManager.countResetDragon++;
            GameManager.key_stageDragon = 0;
            textMeshLevel.text = "Stage " + (GameManager.key_stageDragon + 1);
            btnUpgrade.GetComponent<tk2dSprite>().SetSprite("anniu");
            btnUpgrade.GetComponent<BoxCollider>().enabled = true;
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				MNPopup popup1 = new MNPopup("Reset thành công!", "Đã thiết lập lại các cửa rồng!!!");
				popup1.AddAction("Ok", delegate {
				});
				popup1.AddDismissListener(delegate {
				});
				popup1.Show();
			}
			else
			{
				MNPopup popup1 = new MNPopup("Success!", "Dragon stages reset successful!!!");
				popup1.AddAction("Ok", delegate {
				});
				popup1.AddDismissListener(delegate {
				});
				popup1.Show();
			}
		}
		else
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				MNPopup popup1 = new MNPopup("Không thành công!", "Bạn không đủ kim cương!!!");
				popup1.AddAction("Ok", delegate {
				});
				popup1.AddDismissListener(delegate {
				});
				popup1.Show();
			}
			else
			{
				MNPopup popup1 = new MNPopup("Error!", "Not enough diamond!!!");
				popup1.AddAction("Ok", delegate {
				});
				popup1.AddDismissListener(delegate {
				});
				popup1.Show();
			}
		}
	}
    void OnclickStart()
    {
        AudioController.Instance.SoundButtonAll();
        // stage and isDragon are set before the scene load so the battle starts at the shown
        // dragon stage.
        GameManager.isDragon = true;
        GameManager.stage = GameManager.key_stageDragon;
        SceneManager.LoadScene("LoadingGamePlay");

    }
}
