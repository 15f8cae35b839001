/*
 * Drives the title screen. Start mutes or plays menu music from key_sound, seeds data on first
 * launch and sets the login UI from the PlayerPrefs key login, then starts a blinking tap prompt.
 * Tapping start plays a click and loads LoadingSelectMap after 0.2 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public AudioSource MusicMenu;
    public GameObject taptostart, _loginDialog, _btnLogin;

    void Start()
    {
        SetMusicMenu();
        SetDataInFirstTime();
        StartCoroutine(BlinkTapToStart());
    }

    IEnumerator BlinkTapToStart()
    {
        taptostart.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(.5f);
        taptostart.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);

        // The prompt shows for 0.5 s and hides for 0.2 s, then Continue restarts the coroutine,
        // giving a 0.7 s cycle.
        Invoke("Continue", .2f);
    }

    void Continue()
    {
        StartCoroutine(BlinkTapToStart());
    }

    void OnclickStart()
    {
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(loadScene());
    }

    private void SetMusicMenu()
    {
        //--Key_sound 1 is sound turn on
        if (GameManager.key_sound == 1)
        {
            MusicMenu.mute = false;
        }
        else
        {
            MusicMenu.mute = true;
        }
        MusicMenu.Play();
    }

    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(.2f);
        SceneManager.LoadScene("LoadingSelectMap");
    }

    private void SetDataInFirstTime()
    {
        if (GameManager.countStart == 0)
        {
            // Incrementing countStart makes later starts skip seeding, provided the value is kept:
            // 11 hero entries and 35 items.
            GameManager.countStart++;

            //-------Set Hero Have
            for (int i = 0; i < 11; i++)
            {
                HeroesBag heroes = HeroesBag.Create(i, -1, -1, -1, -1, -1, -1);
                DataController.HeroesBag.Add(heroes);
            }
            //-------Set Items User
            for (int i = 0; i < 35; i++)
            {
                ItemController itemController = ItemController.Create(i, i, 1, 0);
                DataController.Items.Add(itemController);
            }
        }

        //--------Check login
        if (PlayerPrefs.GetInt("login") == 0)
        {
            _loginDialog.SetActive(true);
        }
        else
        {
            _loginDialog.SetActive(false);
        }

        // The login button shows for 0 (never signed in, or a failed create) and for guest (3);
        // Facebook (1) and Google (2) hide it.
        if (PlayerPrefs.GetInt("login") == 0 || PlayerPrefs.GetInt("login") == 3)
        {
            _btnLogin.SetActive(true);
        }
        else
        {
            _btnLogin.SetActive(false);
        }
    }

    public void OpenDialogLogin()
    {
        _loginDialog.SetActive(true);
    }
}
