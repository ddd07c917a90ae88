/*
 * Runs the opening cutscene. A coroutine shows one line of dialogue after another in a Text,
 * swapping the picture, playing sound effects by index, fading a FadeSC sprite and changing the
 * music, and finally loads the Stage1 scene. Once bul is set, Update also moves this object
 * through a fixed chain of target points. Pressing Space skips ahead: it fades to black, lowers
 * the music and loads Stage1 0.7 seconds later, and the Scene flag keeps it from triggering twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Opening : MonoBehaviour
{
    [SerializeField]
    private Text text;

    [SerializeField]
    private SpriteRenderer PIX;

    [SerializeField]
    private GameObject SE;

    [SerializeField]
    private GameObject BGM;

    [SerializeField]
    private GameObject Fade;

    public bool bul;

    public List<Sprite> OpPix = new List<Sprite>();

    /// <summary>
    /// First movement target; Update replaces it each time the object arrives at a known y.
    /// </summary>
    private Vector3 targetPos = new Vector3(25, 110, 0);

    private bool Scene;


    void Start()
    {
        StartCoroutine("OPText");
    }

    void Update()
    {
        if (bul)
        {
            // MoveTowards lands exactly on the target once it is within one step (700 units per
            // second times the frame time), which is what lets the exact y comparisons below
            // detect arrival. The path runs (25,110), (-50,80), (35,109), then (0,97), where no
            // branch matches and the object stays.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * 700.0f);
            if (transform.position.y == 110)
            {
                targetPos.x = -50;
                targetPos.y = 80;
            }
            else if (transform.position.y == 80)
            {
                targetPos.x = 35;
                targetPos.y = 109;
            }
            else if (transform.position.y == 109)
            {
                targetPos.x = 0;
                targetPos.y = 97;
            }
        }
        
        if(Input.GetKeyDown(KeyCode.Space) && Scene == false)
        {
            Scene = true;
            Fade.GetComponent<FadeSC>().kuroku();
            BGM.GetComponent<BGMSC>().Down();
            // A higher sorting order draws the black fade sprite over the rest of the scene before
            // the load.
            Fade.GetComponent<SpriteRenderer>().sortingOrder = 20;
            Invoke("End", 0.7f);
        }
    }

    private IEnumerator OPText()
    {
        //クラスの用意
        WaitForSeconds wait = new WaitForSeconds(3f);

        // The wait object carries over between steps, so a case that assigns no new one keeps the
        // previous delay. For example, case 9 keeps the 4 seconds from case 8, and cases 17 and 19
        // to 22 keep the 0.3 seconds set in cases 16 and 18.
        int i = 0;

        text.text = "ここは忍者養成学校";
        
        while (true)
        {
            // Each pass waits first and then applies step i, so every line stays up for the delay
            // that its own case chose; the first line stays for 3 seconds.
            yield return wait;

            switch (i)
            {
                case 0:
                    text.text = "生徒たちは日々厳しい修行に明け暮れていた";
                    wait = new WaitForSeconds(4f);
                    break;

                case 1:
                    text.text = "「ねぇ聞いた？新しく来た先生の話」";
                    wait = new WaitForSeconds(3f);
                    break;

                case 2:
                    text.text = "「とんでもなく厳しくて、一年生が実技の授業で何人も医務室送りになったって。」";
                    wait = new WaitForSeconds(5f);
                    break;

                case 3:
                    text.text = "「へー、大人げない先生だね」";
                    wait = new WaitForSeconds(4f);
                    break;

                case 4:
                    text.text = "「お前ら何をサボっている！！！」";
                    // OpPix must hold at least three sprites, because steps 4, 7 and 20 use
                    // indexes 0, 1 and 2.
                    PIX.sprite = OpPix[0];
                    wait = new WaitForSeconds(3f);
                    SE.GetComponent<SoundSE>().SE(0);
                    // The music fades down here, and BGMChange in the next step starts clip 0 and
                    // fades it back up.
                    BGM.GetComponent<BGMSC>().Down();
                    bul = true;
                    break;

                case 5:
                    text.text = "「今すぐ外へ出ろ！！」";
                    BGM.GetComponent<BGMSC>().BGMChange();
                    break;

                case 6:
                    // Fades toward opaque for 0.3 seconds; the next step calls usuku to fade back.
                    Fade.GetComponent<FadeSC>().kuroku();
                    wait = new WaitForSeconds(0.3f);
                    break;

                case 7:
                    text.text = "「あなただれですか！？」" + "\n「いきなりなに！？」";
                    Fade.GetComponent<FadeSC>().usuku();
                    PIX.sprite = OpPix[1];
                    wait = new WaitForSeconds(3f);
                    break;

                case 8:
                    text.text = "「私は新しくこの科の教管となった”陰飛”だ」";
                    wait = new WaitForSeconds(4f);
                    break;

                case 9:
                    text.text = "「あなたね、新しく来た暴力教師って！」";
                    break;

                case 10:
                    text.text = "「私は前任の教官のように甘くはないぞ」";
                    wait = new WaitForSeconds(3f);
                    break;

                case 11:
                    text.text = "「たるみ切ってるお前らに気合を入れてやる」";
                    break;

                case 12:
                    text.text = "「早く表に出ろ、まずは走り込みだ！」";
                    break;

                case 13:
                    text.text = "「ちょっと何様よアンタ！」";
                    break;

                case 14:
                    text.text = "「誰がアンタなんかに従うもんで……」";
                    wait = new WaitForSeconds(2f);
                    break;

                case 15:
                    text.text = "「きゃあ！！」";
                    Fade.GetComponent<FadeSC>().kuroku();
                    //se
                    SE.GetComponent<SoundSE>().SE(4);
                    wait = new WaitForSeconds(1f);
                    break;

                case 16:
                    SE.GetComponent<SoundSE>().SE(1);
                    wait = new WaitForSeconds(0.3f);
                    break;

                case 17:
                    SE.GetComponent<SoundSE>().SE(2);
                    break;

                case 18:
                    SE.GetComponent<SoundSE>().SE(3);
                    wait = new WaitForSeconds(0.3f);
                    break;

                case 19:
                    text.text = "「ひっ！！」";
                    SE.GetComponent<SoundSE>().SE(1);
                    break;

                case 20:
                    text.text = "「いだっ！！！」";
                    PIX.sprite = OpPix[2];
                    SE.GetComponent<SoundSE>().SE(3);
                    break;

                case 21:
                    text.text = "「ぎゃあっ！！！」";
                    SE.GetComponent<SoundSE>().SE(3);
                    break;

                case 22:
                    //se
                    SE.GetComponent<SoundSE>().SE(5);
                    break;

                case 23:
                    Fade.GetComponent<FadeSC>().usuku();
                    text.text = "「話にならん！」";
                    wait = new WaitForSeconds(3f);
                    break;

                case 24:
                    text.text = "「よし、今日はまずお前の方からしごいてやる」";
                    break;

                case 25:
                    text.text = "「来い！死ぬ寸前まで走らせてやる」";
                    break;

                case 26:
                    Fade.GetComponent<FadeSC>().kuroku();
                    // Ends the same way as the Space skip; the next step loads Stage1 after the
                    // 3-second wait carried over from case 23.
                    Fade.GetComponent<SpriteRenderer>().sortingOrder = 20;
                    BGM.GetComponent<BGMSC>().Down();
                    break;
                case 27:
                    SceneManager.LoadScene("Stage1");
                    yield break;
            }
            i++;
        }
    }

    /// <summary>
    /// Reached only through Invoke from the Space key path in Update.
    /// </summary>
    void End()
    {
        SceneManager.LoadScene("Stage1");
    }
}
