/*
 * Runs the pause panel. It hides replay on stage 120 or in dragon mode and flips the sound
 * setting. Continue resumes through UIGamePlayController.SetTimeScale and removes the panel; the
 * other buttons load a loading scene.
 */
using UnityEngine;
using System.Collections;

public class SystemPauseController : MonoBehaviour {

    public tk2dSprite spriteSound;
    public GameObject _UIGamePlay;


    public GameObject btnReplay;
    void Start()
    {

        if (GameManager.stage == 120 || GameManager.isDragon)
        {
            btnReplay.SetActive(false);
        }
        SetSound();
    }
    void OnclickBtnSound()
    {
        AudioController.Instance.SoundButtonAll();
        // key_sound toggles between 0, shown with the off sprite, and 1; any value other than 0
        // counts as on.
        if (GameManager.key_sound == 0)
        {
            GameManager.key_sound = 1;
        }
        else
        {
            GameManager.key_sound = 0;
        }
        SetSound();
    }
    void SetSound()
    {
        if (GameManager.key_sound == 0)
        {
            spriteSound.SetSprite("soundnot");
        }
        else
        {
            spriteSound.SetSprite("soundopen");
        }
    }
    void OnclickContinue()
    {
        AudioController.Instance.SoundButtonAll();
        _UIGamePlay.GetComponent<UIGamePlayController>().SetTimeScale();
        Destroy(gameObject);
    }
    void OnclickReplay()
    {
        // WaitForSeconds runs on scaled time, so the scale is reset first; at a scale of 0 the 0.2
        // second delay could not elapse.
        Time.timeScale = 1;
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadSceneReplay());
    }
    void OnclickHome()
    {
        Time.timeScale = 1;
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadSceneHome());
    }

    IEnumerator LoadSceneReplay()
    {

        yield return new WaitForSeconds(0.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingGamePlay");
    }
    IEnumerator LoadSceneHome()
    {
        yield return new WaitForSeconds(0.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingSelectMap");
    }
}
