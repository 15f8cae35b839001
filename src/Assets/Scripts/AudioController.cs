/*
 * A scene component that plays one-shot sound effects and hero voices. Awake publishes itself in
 * the static Instance and uses the AudioSource on the same object when none is assigned in the
 * inspector. Each public Sound method passes one inspector clip to PlaySound. PlaySound stays
 * silent when sound is off, when there is no source, or when that clip is unassigned.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake: it is null until an AudioController wakes, and if two exist the one that
    /// woke last wins; a call through Instance before any Awake throws NullReferenceException.
    /// </summary>
    public static AudioController Instance;

    /// <summary>
    /// May be left empty in the inspector; Awake then looks it up on the same GameObject.
    /// </summary>
    public AudioSource audioSource;
    /// <summary>
    /// Clips for interface and result sounds; any left unassigned simply play nothing.
    /// </summary>
    public AudioClip clipButtonAll, clipSuccess, clipCoin, clipDiamond, clipCrossBow, clipWin, clipLose;
    /// <summary>
    /// Attack and skill clips per hero, each played by the Sound method of the same name.
    /// </summary>
    public AudioClip clipHeroWinAtk1, clipHeroWinAtk2, clipHeroWinSkill;
    public AudioClip clipHeroZeusAtk1, clipHeroZeusAtk2, clipHeroZeusSkill;
    public AudioClip clipHeroRexxaAtk1, clipHeroRexxaAtk2, clipHeroRexxaSkill;
    /// <summary>
    /// Mirana has only one attack clip, so there is no SoundHeroMiranaAtk2.
    /// </summary>
    public AudioClip clipHeroMiranaAtk1, clipHeroMiranaSkill;
    public AudioClip clipHeroYurAtk1, clipHeroYurAtk2, clipHeroYurSkill;
    public AudioClip clipHeroPandaAtk1, clipHeroPandaAtk2, clipHeroPandaSkill;
    /// <summary>
    /// Miss has only a first attack clip and no skill clip.
    /// </summary>
    public AudioClip clipHeroMissAtk1;
    public AudioClip clipHeroRylaiAtk1, clipHeroRylaiAtk2, clipHeroRylaiSkill;
    public AudioClip clipHeroOmniAtk1, clipHeroOmniAtk2, clipHeroOmniSkill;
    public AudioClip clipHeroDemonAtk1, clipHeroDemonAtk2, clipHeroDemonSkill;
    public AudioClip clipHeroTraxexAtk1, clipHeroTraxexAtk2, clipHeroTraxexSkill;
    /// <summary>
    /// Voice clips, one per hero plus Win, played by the SoundVoice methods.
    /// </summary>
    public AudioClip clipVoiceWin, clipVoiceZeus, clipVoiceRexxa, clipVoiceMirana, clipVoiceYur, clipVoicePanda, clipVoiceMiss, clipVoiceRylai, clipVoiceOmni, clipVoiceDemon, clipVoiceTraxex;

    void Awake()
    {
        Instance = this;
        if (audioSource == null)
        {
            // GetComponent returns null when no AudioSource is attached; PlaySound then stays
            // silent instead of throwing.
            audioSource = GetComponent<AudioSource>();
        }
    }

    /// <summary>
    /// The single place where every sound is filtered, so the sound setting and the null checks
    /// hold for all the public methods.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        //--Key_sound 0 is sound turn off
        if (GameManager.key_sound == 0 || audioSource == null || clip == null)
        {
            return;
        }
        // PlayOneShot leaves audioSource.clip unchanged and lets several clips overlap instead of
        // cutting each other off.
        audioSource.PlayOneShot(clip);
    }

    /// <summary>
    /// These public no-argument methods can be bound to UI events or called through Instance from
    /// other scripts.
    /// </summary>
    public void SoundButtonAll()
    {
        PlaySound(clipButtonAll);
    }

    public void SoundSuccess()
    {
        PlaySound(clipSuccess);
    }

    public void SoundCoin()
    {
        PlaySound(clipCoin);
    }

    public void SoundDiamond()
    {
        PlaySound(clipDiamond);
    }

    public void SoundCrossBow()
    {
        PlaySound(clipCrossBow);
    }

    public void SoundWin()
    {
        PlaySound(clipWin);
    }

    public void SoundLose()
    {
        PlaySound(clipLose);
    }

    /// <summary>
    /// Hero sounds go through the same sound-off check as interface sounds.
    /// </summary>
    public void SoundHeroWinAtk1()
    {
        PlaySound(clipHeroWinAtk1);
    }

    public void SoundHeroWinAtk2()
    {
        PlaySound(clipHeroWinAtk2);
    }

    public void SoundHeroWinSkill()
    {
        PlaySound(clipHeroWinSkill);
    }

    public void SoundHeroZeusAtk1()
    {
        PlaySound(clipHeroZeusAtk1);
    }

    public void SoundHeroZeusAtk2()
    {
        PlaySound(clipHeroZeusAtk2);
    }

    public void SoundHeroZeusSkill()
    {
        PlaySound(clipHeroZeusSkill);
    }

    public void SoundHeroRexxaAtk1()
    {
        PlaySound(clipHeroRexxaAtk1);
    }

    public void SoundHeroRexxaAtk2()
    {
        PlaySound(clipHeroRexxaAtk2);
    }

    public void SoundHeroRexxaSkill()
    {
        PlaySound(clipHeroRexxaSkill);
    }

    public void SoundHeroMiranaAtk1()
    {
        PlaySound(clipHeroMiranaAtk1);
    }

    public void SoundHeroMiranaSkill()
    {
        PlaySound(clipHeroMiranaSkill);
    }

    public void SoundHeroYurAtk1()
    {
        PlaySound(clipHeroYurAtk1);
    }

    public void SoundHeroYurAtk2()
    {
        PlaySound(clipHeroYurAtk2);
    }

    public void SoundHeroYurSkill()
    {
        PlaySound(clipHeroYurSkill);
    }

    public void SoundHeroPandaAtk1()
    {
        PlaySound(clipHeroPandaAtk1);
    }

    public void SoundHeroPandaAtk2()
    {
        PlaySound(clipHeroPandaAtk2);
    }

    public void SoundHeroPandaSkill()
    {
        PlaySound(clipHeroPandaSkill);
    }

    public void SoundHeroMissAtk1()
    {
        PlaySound(clipHeroMissAtk1);
    }

    public void SoundHeroRylaiAtk1()
    {
        PlaySound(clipHeroRylaiAtk1);
    }

    public void SoundHeroRylaiAtk2()
    {
        PlaySound(clipHeroRylaiAtk2);
    }

    public void SoundHeroRylaiSkill()
    {
        PlaySound(clipHeroRylaiSkill);
    }

    public void SoundHeroOmniAtk1()
    {
        PlaySound(clipHeroOmniAtk1);
    }

    public void SoundHeroOmniAtk2()
    {
        PlaySound(clipHeroOmniAtk2);
    }

    public void SoundHeroOmniSkill()
    {
        PlaySound(clipHeroOmniSkill);
    }

    public void SoundHeroDemonAtk1()
    {
        PlaySound(clipHeroDemonAtk1);
    }

    public void SoundHeroDemonAtk2()
    {
        PlaySound(clipHeroDemonAtk2);
    }

    public void SoundHeroDemonSkill()
    {
        PlaySound(clipHeroDemonSkill);
    }

    public void SoundHeroTraxexAtk1()
    {
        PlaySound(clipHeroTraxexAtk1);
    }

    public void SoundHeroTraxexAtk2()
    {
        PlaySound(clipHeroTraxexAtk2);
    }

    public void SoundHeroTraxexSkill()
    {
        PlaySound(clipHeroTraxexSkill);
    }

    /// <summary>
    /// Voice lines play on the same AudioSource as the effects, so they can overlap an attack
    /// sound.
    /// </summary>
    public void SoundVoiceWin()
    {
        PlaySound(clipVoiceWin);
    }

    public void SoundVoiceZeus()
    {
        PlaySound(clipVoiceZeus);
    }

    public void SoundVoiceRexxa()
    {
        PlaySound(clipVoiceRexxa);
    }

    public void SoundVoiceMirana()
    {
        PlaySound(clipVoiceMirana);
    }

    public void SoundVoiceYur()
    {
        PlaySound(clipVoiceYur);
    }

    public void SoundVoicePanda()
    {
        PlaySound(clipVoicePanda);
    }

    public void SoundVoiceMiss()
    {
        PlaySound(clipVoiceMiss);
    }

    public void SoundVoiceRylai()
    {
        PlaySound(clipVoiceRylai);
    }

    public void SoundVoiceOmni()
    {
        PlaySound(clipVoiceOmni);
    }

    public void SoundVoiceDemon()
    {
        PlaySound(clipVoiceDemon);
    }

    public void SoundVoiceTraxex()
    {
        PlaySound(clipVoiceTraxex);
    }
}
