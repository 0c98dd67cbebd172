/*
 * Central access point for the game's sounds. Scenes and items call its methods, which pass the
 * chosen clip to BackgroundSoundHandle for music or to SoundEffectHandle for one-shot effects.
 * Awake stores the static instance, so callers need this object to have woken before they use it.
 */
using UnityEngine;
using AlmeVik;

public class SoundController : MonoBehaviour {

    public AudioClip menuBG;
    public AudioClip choosePaulBG;
    public AudioClip[] gameBG;
    public AudioClip winBG;

    public AudioClip clickSfx;
    public AudioClip picktrueSfx;
    public AudioClip pickfalseSfx;
    public AudioClip successSfx;

    public static SoundController instance;
    int random;

    void Awake()
    {
        // A later SoundController replaces an earlier one as instance.
        instance = this;
    }

    public void PlayMenuBackGround()
    {
        BackgroundSoundHandle.instance.Play(menuBG, true);
    }

    public void PlayChoosePaulBackGround()
    {
        BackgroundSoundHandle.instance.Play(choosePaulBG, true);
    }

    public void PlayGameBackGround()
    {
        // A game track is picked on each call; with three clips the index is 0, 1 or 2.
        random = UnityEngine.Random.Range(0, gameBG.Length);
        BackgroundSoundHandle.instance.Play(gameBG[random], true);
    }

    public void PlayWinBackGround()
    {
        BackgroundSoundHandle.instance.Play(winBG, true);
    }

    public void PlayClickSfx()
    {
        SoundEffectHandle.instance.PlayOneShot(clickSfx);
    }
    public void PlayPickTrueSfx()
    {
        SoundEffectHandle.instance.PlayOneShot(picktrueSfx);
    }

    public void PlayPickFalseSfx()
    {
        SoundEffectHandle.instance.PlayOneShot(pickfalseSfx);
    }

    public void PlaySuccessSfx()
    {
        SoundEffectHandle.instance.PlayOneShot(successSfx);
    }
}
