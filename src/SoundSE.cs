/*
 * Plays one-shot sound effects on the AudioSource attached to this object. The clip comes from
 * soundList by explicit index, at random, or by the event number that a trap wrote to
 * gamemaster.instance.EventNum. The source is fetched in Start, so Start must have run before any
 * play call.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundSE : MonoBehaviour
{
    public List<AudioClip> soundList = new List<AudioClip>();

    private AudioSource effect;
    // Start is called before the first frame update
    void Start()
    {
        // 参照を取得
        effect = this.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //SEの再生
    public void SoundPlay(int n)
    {
        // 指定した効果音を鳴らす
        effect.PlayOneShot(soundList[n]);
    }

    /// <summary>
    /// Several events share clips, and events 11, 13 and any number not listed play nothing; event
    /// 14 needs at least twelve clips in the list.
    /// </summary>
    public void EvSound()
    {
        switch (gamemaster.instance.EventNum)
        {
            case 1:
                effect.PlayOneShot(soundList[1]);//箱
                break;

            case 2:
                effect.PlayOneShot(soundList[2]);//チュ―
                break;

            case 3:
                effect.PlayOneShot(soundList[3]);//猿
                break;

            case 4:
                effect.PlayOneShot(soundList[4]);//犬
                break;

            case 5:
                effect.PlayOneShot(soundList[2]);
                break;

            case 6:
                effect.PlayOneShot(soundList[1]);
                break;

            case 7:
                effect.PlayOneShot(soundList[2]);
                break;

            case 8:
                effect.PlayOneShot(soundList[5]);
                break;

            case 9:
                effect.PlayOneShot(soundList[2]);
                break;

            case 10:
                effect.PlayOneShot(soundList[2]);
                break;

            case 11:
                break;

            case 12:
                effect.PlayOneShot(soundList[10]);//樽
                break;

            case 13:
                break;

            case 14:
                effect.PlayOneShot(soundList[11]);
                break;

        }
    }


    //SEをランダムに再生
    public void RandomSE()
    {
        // The integer Random.Range excludes the maximum, so n is 5, 6 or 7.
        var n = Random.Range(5, 8);
        effect.PlayOneShot(soundList[n]);
    }

    /// <summary>
    /// Same as SoundPlay; Opening and TEXT1 call this form, while Trap calls SoundPlay.
    /// </summary>
    public void SE(int n)
    {
        effect.PlayOneShot(soundList[n]);
    }

}
