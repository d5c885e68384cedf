/*
 * Plays short sound effects through one AudioSource, reached as a singleton. Every method uses
 * PlayOneShot, so a new clip layers over any clip still playing instead of cutting it off. The
 * named methods each pick their inspector-assigned clip, while PlaySound takes any clip from the
 * caller.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField] private AudioSource audioSource;

    [Header("Audioclips")]
    [SerializeField] private AudioClip buttonSound;
    [SerializeField] private AudioClip winSound;
    [SerializeField] private AudioClip loseSound;
    [SerializeField] private AudioClip buySound;
    [SerializeField] private AudioClip notEnoughMoneySound;
    [SerializeField] private AudioClip hitSound;

    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }

    public void PlayButton()
    {
        audioSource.PlayOneShot(buttonSound);
    }

    public void PlayWin()
    {
        audioSource.PlayOneShot(winSound);
    }

    public void PlayLose()
    {
        audioSource.PlayOneShot(loseSound);
    }

    public void PlayBuy()
    {
        audioSource.PlayOneShot(buySound);
    }
    public void PlayNotEnoughtMoney()
    {
        audioSource.PlayOneShot(notEnoughMoneySound);
    }
    public void PlayHit()
    {
        audioSource.PlayOneShot(hitSound);
    }
}
