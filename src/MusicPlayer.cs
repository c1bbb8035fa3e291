/*
 * Plays background music on one source and effects on a small pool of sources, and sets both
 * volumes from a scrollbar.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayer : MonoBehaviour
{
    public AudioListener listener;
    public AudioSource backmusic;
    public AudioSource[] sources = new AudioSource[5];
    public AudioClip[] audios = new AudioClip[10];
    public Scrollbar scrollbar; 
    public void PlayMusic(int ID)
    {
        if(ID>=0&&ID<2)
        {
            backmusic.clip = audios[ID];
            backmusic.Play();
        }
    }
    public void PlayAudio(int ID)
    {
        // Sources 0 to 2 form the effect pool: the first idle one takes the clip, and if all three
        // are busy, source 2 is restarted with the new clip.
        for(int i = 0; i<3; i++)
        {
            if (!sources[i].isPlaying)
            {
                sources[i].clip = audios[ID];
                sources[i].Play();
                break;
            }
            else if (i==2)
            {
                sources[i].clip = audios[ID];
                sources[i].Play();
            }
        }
    }

    /// <summary>
    /// Sources 3 and 4 serve the two movement sounds and only start or stop when their state must
    /// change, so repeated calls do nothing.
    /// </summary>
    public void AudioMove1(bool play)
    {
        if(sources[3].isPlaying&&!play)
        {
            sources[3].Stop();
        }
        else if(!sources[3].isPlaying&&play)
        {
            sources[3].Play();
        }
    }
    public void AudioMove2(bool play)
    {
        if (sources[4].isPlaying && !play)
        {
            sources[4].Stop();
        }
        else if (!sources[4].isPlaying && play)
        {
            sources[4].Play();
        }
    }

    //SettingMusicData//

    public void SetMusicVolume(float v)
    {
        backmusic.volume = v;
    }

    public void SetAudioVolume(float v)
    {
        for(int i =0;i<5;i++)
        {
            sources[i].volume = v;
        }
    }

    public void SetVolume()
    {
        // Music gets half the effects level, e.g. a value of 0.8 gives music 0.4 and effects 0.8.
        float v = scrollbar.value;
        SetMusicVolume(v * 0.5f);
        SetAudioVolume(v);
    }
}
