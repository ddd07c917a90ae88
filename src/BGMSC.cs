/*
 * Plays background music through one AudioSource and fades its volume in steps of 0.02 every 0.1
 * seconds, down to 0 or up to 0.12. Each public call sets the shared on flag and then starts a
 * fade coroutine. A fade already running the other way sees the flag change after its next step
 * and stops, so the newest request wins. The clip comes from the stage number, a fixed index or a
 * random index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGMSC : MonoBehaviour
{
    public List<AudioClip> soundList = new List<AudioClip>();

    [SerializeField]
    private AudioSource bgm;

    private bool on;

    private int random;

    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
    }

    //- ソースを徐々に静かにさせる
    public void Down()
    {
        on = false;
        StartCoroutine("VolumeDown");
    }

    public void Up()
    {
        on = true;
        StartCoroutine("VolumeUp");

        // Stages 1 to 4 play clips 0 to 3 and stage 100 plays clip 5; any other stage keeps the
        // current clip and does not restart it.
        switch (gamemaster.instance.Stage)
        { 
            case 1:
                bgm.clip = soundList[0];
                bgm.Play();
                break;
            case 2:
                bgm.clip = soundList[1];
                bgm.Play();
                break;
            case 3:
                bgm.clip = soundList[2];
                bgm.Play();
                break;
            case 4:
                bgm.clip = soundList[3];
                bgm.Play();
                break;
            case 100:
                bgm.clip = soundList[5];
                bgm.Play();
                break;
        }
      
    
    }

    IEnumerator VolumeDown()
    {
        while (bgm.volume > 0)
        {
            bgm.volume -= 0.02f;
            yield return new WaitForSeconds(0.1f);

            if (on == true)
            {
                break;
            }
        }
    }

    IEnumerator VolumeUp()
    {
        while (bgm.volume < 0.12f)
        {
            bgm.volume += 0.02f;
            yield return new WaitForSeconds(0.1f);

            if (on == false)
            {
                break;
            }
        }
    }


    public void BGMChange()
    {
        on = true;
        StartCoroutine("VolumeUp");
        bgm.clip = soundList[0];
        bgm.Play();
    }
    public void BGMUP()
    {
        on = true;
        StartCoroutine("VolumeUp");
    }

    public void RandomBGMUP()
    {
        // The integer Random.Range excludes the maximum, so the index is 0 to 9 and the list needs
        // at least ten clips.
        random = Random.Range(0, 10);

        bgm.clip = soundList[random];
        bgm.Play();

        on = true;
        StartCoroutine("VolumeUp");
    }

}
