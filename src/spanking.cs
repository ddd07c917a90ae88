/*
 * Controls the player character: Z jumps, X kicks, and touching an object tagged otoshiana ends
 * the run through gamemaster. A shared spawait flag blocks new actions until the current action's
 * coroutine frees it. The collider's y offset follows the pose: 50 in the air, -30 in a low jump,
 * -67 on the ground. After a fall the character and its partner are swapped for down versions, and
 * ReStart, called by gamemaster, swaps them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spanking : MonoBehaviour
{
    Animator anim;

    public Animator anim2;

    public Animator anim3;

    BoxCollider2D collider;

    [SerializeField] GameObject Fade;
    [SerializeField] GameObject sensei;
    [SerializeField] GameObject DownChara;
    [SerializeField] GameObject Downsensei;
    [SerializeField] GameObject AttackObje;

    public List<AudioClip> soundList = new List<AudioClip>();

    [SerializeField] GameObject SE;

    AudioSource effect;

    /// <summary>
    /// True for the first 0.15 s of a Z jump; releasing Z within that window turns it into a low
    /// jump.
    /// </summary>
    bool time = false;

    bool lowtime = false;

    //豚のキックモーション変更用
    int random;

    /// <summary>
    /// Action lock: set by Z or X, cleared by WaitZ, Wait, WaitX or ReStart.
    /// </summary>
    bool spawait;



    void Start()
    {
        effect = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        collider = GetComponent<BoxCollider2D>();
    }


    void Update()
    { 
        if (Input.GetKeyDown("z") == true&&spawait == false)
        {
            
            anim2.Play("senseiTataku");
            anim.Play("JumpAnim");
            spawait = true;
            StartCoroutine("WaitFrame");
            StartCoroutine("WaitZ");
            time = true;
            collider.offset = new Vector2(36, 50);
        }
        if (Input.GetKeyDown("x") == true&&spawait == false)
        {
            random = Random.Range(0, 2);
            if (random == 0)
            {
                anim.Play("KickAnim");
            }
            else
            {
                anim.Play("Kick2Anim");
            }
            SE.GetComponent<SoundSE>().SoundPlay(0);
            spawait = true;
            StartCoroutine("WaitX");
            AttackObje.SetActive(true);
            collider.offset = new Vector2(36, 50);
        }
        // Example: Z released after 0.1 s stops WaitZ, drops the collider to -30, and Wait frees
        // the character 0.3 s later instead of 0.65 s after the press.
        if (Input.GetKeyUp("z") == true&&spawait == true&&time == true)
        {
            lowtime = true;
            anim.Play("LowJump");
            StartCoroutine("Wait");
            StopCoroutine("WaitZ");
            collider.offset = new Vector2(36, -30);
            time = false;
        }
    }
    IEnumerator WaitFrame()
    {
        yield return new WaitForSeconds(0.15f);
        time = false;
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.3f);
        collider.offset = new Vector2(36, -67);
        time = false;
        lowtime = false;
        spawait = false;
    }
    IEnumerator WaitZ()
    {
        yield return new WaitForSeconds(0.65f);
        collider.offset = new Vector2(36, -67);
        spawait = false;
    }
    /// <summary>
    /// The attack object is out for 0.45 s, and the lock holds 0.2 s longer, 0.65 s in all.
    /// </summary>
    IEnumerator WaitX()
    {
        
        yield return new WaitForSeconds(0.45f);
        collider.offset = new Vector2(36, -67);
        AttackObje.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        spawait = false;
    }

    public void SundPlay()
    {
        // soundList needs at least 7 clips, since Range(0, 7) gives 0 to 6.
        int A = Random.Range(0, 7);
        effect.PlayOneShot(soundList[A]);
    }

    /// <summary>
    /// Sets gamemaster's stop and Restert together so spawning and scoring halt, and freezes all
    /// three animators.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "otoshiana")
        {
            gamemaster.instance.stop = true;
            gamemaster.instance.Restert = true;
            anim.speed = 0;
            anim2.speed = 0;
            anim3.speed = 0;
            Fade.GetComponent<FadeSC>().kuroku();
            Invoke("Event", 0.5f);
            SE.GetComponent<SoundSE>().EvSound();
            gamemaster.instance.WaitBGStop();
        }
    }
    void Event()
    {
        this.gameObject.SetActive(false);
        sensei.SetActive(false);
        DownChara.SetActive(true);
        Downsensei.SetActive(true);
        DownChara.GetComponent<Yarare>().DownAnim();
        Fade.GetComponent<FadeSC>().alfa0();
        Invoke("Text", 1.5f);
    }

    /// <summary>
    /// Deactivating this GameObject in Event stops its coroutines, so the lock and collider offset
    /// are reset here rather than by WaitZ or WaitX.
    /// </summary>
    public void ReStart()
    {
        this.gameObject.SetActive(true);
        sensei.SetActive(true);
        DownChara.SetActive(false);
        Downsensei.SetActive(false);
        anim.speed = 1;
        anim2.speed = 1;
        anim3.speed = 1;
        spawait = false;
        collider.offset = new Vector2(36, -67);
    }
    void Text()
    {
        gamemaster.instance.Text1();
    }
}
