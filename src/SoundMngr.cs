/*
 * Plays a playlist of this object's AudioSource components, one enabled at a time, plus a separate
 * coin sound; the object survives scene loads. The static StartMusic, StopMusic and PlayCoinSound
 * go through instance, which is set only in Start, so they need Start to have run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundMngr : MonoBehaviour
{
    [HideInInspector]
    public AudioSource[] listClips;
    [HideInInspector]
    public AudioSource audioCoin;

    [HideInInspector]
    public static SoundMngr instance;
    [HideInInspector]
    public int iTrackNo;
    [HideInInspector]
    public bool bPlay;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    public void Start()
    {
        instance = gameObject.GetComponent<SoundMngr>();
        
        instance.listClips = gameObject.GetComponents<AudioSource>();

        instance.audioCoin = GameObject.FindGameObjectWithTag("CoinSound").GetComponent<AudioSource>();

        // All tracks begin disabled; only the PlayMusic coroutine enables the current one.
        for (int i = 0; i < listClips.Length; i++)
            instance.listClips[i].enabled = false;

        instance.iTrackNo = 0;
        instance.bPlay = false;

        if (PlayerPrefs.GetInt("bMusic", 1) == 1)
            StartMusic();
    }

    /// <summary>
    /// While a track plays it waits 3 s twice per pass, so a finished track is noticed up to about
    /// 6 s late; then the next index is enabled and played, wrapping to 0 after the last.
    /// </summary>
    IEnumerator PlayMusic()
    {
        bool bChangeMusic = true;

        while (true)
        {
            if (instance.iTrackNo >= 0)
            {
                if (instance.listClips[instance.iTrackNo].isPlaying)
                {
                    bChangeMusic = false;
                    yield return new WaitForSeconds(3f);
                }
                else
                {
                    bChangeMusic = true;
                    instance.listClips[instance.iTrackNo].Stop();
                    instance.listClips[instance.iTrackNo].enabled = false;
                }
            }
        
            if (bChangeMusic)
            {
                instance.iTrackNo++;
                if (instance.iTrackNo > instance.listClips.Length - 1)
                    instance.iTrackNo = 0;

                instance.listClips[instance.iTrackNo].enabled = true;
                instance.listClips[instance.iTrackNo].Play();
                bChangeMusic = false;
            }

            yield return new WaitForSeconds(3f);
        }
    }

    public static void StartMusic()
    {
        instance.bPlay = true;
        // Backs the index up by one so PlayMusic's increment replays it: on first start 0 becomes
        // -1 and then 0; after stopping on track 2 it becomes 1, track 1 is found not playing, and
        // track 2 plays again.
        instance.iTrackNo--;
        // Started by name so StopMusic can stop it with StopCoroutine by the same name.
        instance.StartCoroutine("PlayMusic");
    }

    public static void StopMusic()
    {
        instance.bPlay = false;
        instance.StopCoroutine("PlayMusic");
        if (instance.iTrackNo >= 0)
        {
            instance.listClips[instance.iTrackNo].Stop();
            instance.listClips[instance.iTrackNo].enabled = false;
        }
    }

    /// <summary>
    /// The coin sound plays only while music is on.
    /// </summary>
    public static void PlayCoinSound()
    {
        if (instance.bPlay)
        {
            instance.audioCoin.Play();
        }
    }
}
