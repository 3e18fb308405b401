/*
 * Plays short sound effects on one AudioSource and background music on another. Each source is
 * muted on its own when MessageManager dispatches a bool under MuteBgMusic or MuteSound. Listeners
 * are added in Awake and removed in OnDestroy, so MessageManager.Instance must exist at both
 * points.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance
    {
        get;
        private set;
    }

    [SerializeField] private AudioClip clip_Click;

    [SerializeField] private AudioClip clip_Correct;

    [SerializeField] private AudioClip clip_Wrong;

    [SerializeField] private AudioClip clip_Win;

    [SerializeField] private AudioSource audioSouceBg;
    [SerializeField] private AudioSource audioOtherSound;

    private void Awake ( )
    {
        Instance = this;
        // A true payload mutes the source and false unmutes it.
        MessageManager.Instance.AddListener<bool>(MusicType.MuteBgMusic, MuteBgMusic);
        MessageManager.Instance.AddListener<bool>(MusicType.MuteSound, MuteSound);
    }

    private void MuteBgMusic(bool t1)
    {
        audioSouceBg.mute = t1;
    }

    private void MuteSound(bool t1)
    {
        audioOtherSound.mute = t1;
    }

    public void PlaySound(MusicType mType)
    {
        // A MusicType outside the four cases below leaves this clip null.
        AudioClip audioclip = null;
        switch (mType)
        {
            case MusicType.Click:
                audioclip = clip_Click;
                break;
            case MusicType.Correct:
                audioclip = clip_Correct;
                break;
            case MusicType.Wrong:
                audioclip = clip_Wrong;
                break;
            case MusicType.Win:
                audioclip = clip_Win;
                break;
        }
        // PlayOneShot lets overlapping effects share one source without cutting each other off.
        audioOtherSound.PlayOneShot(audioclip);
    }
    
    private void OnDestroy ( )
    {
        MessageManager.Instance.RemoveListener<bool>( MusicType.MuteBgMusic , MuteBgMusic );
        MessageManager.Instance.RemoveListener<bool>( MusicType.MuteSound , MuteSound );
    }
}
