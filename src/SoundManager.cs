using UnityEngine;

/// <summary>
/// Gameplay scene sounds: one AudioSource each for the button click, the gameplay music, level
/// complete and level failed.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource buttonClick;
    public AudioSource gamePlaySound;
    public AudioSource levelCompleteSound;
    public AudioSource levelFailedSound;

    //Button click sound
    public void playButtonSound()
    {
        buttonClick.Play();
    }

    //Gameplay music, stopped behind the pause and level-end panels
    public void PlayGamePlaySound()
    {
        gamePlaySound.Play();
    }

    public void StopGamePlaySound()
    {
        gamePlaySound.Stop();
    }

    //Level end sounds
    public void PlayLevelCompleteSound()
    {
        levelCompleteSound.Play();
    }

    public void PlayLevelFailedSound()
    {
        levelFailedSound.Play();
    }
}
