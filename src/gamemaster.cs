/*
 * Runs each play session: Space starts or restarts a run, traps spawn on a timer that keeps
 * rescheduling itself, a counter shows the score, and every 60 seconds the stage and its
 * backgrounds change. One instance is kept in the static field. The player script uses it to raise
 * stop and Restert on a fall, to halt the stage clock, and to call Text1 once its down animation
 * has played. The normal course ends after stage 4, or after the single Stage 21 course, by
 * showing an ending. END1, END2 and Stage21 then start a new round, return to the start screen or
 * launch that course. Score-attack mode draws traps from every stage, cycles random backgrounds
 * and music, and keeps a high score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gamemaster : MonoBehaviour
{
    /// <summary>
    /// Set to the first gamemaster to wake; any later copy destroys its own GameObject in Awake, so
    /// other scripts reach this one through gamemaster.instance.
    /// </summary>
    public static gamemaster instance;

    //stop...ゲームオーバーかどうか
    public bool stop;

    /// <summary>
    /// Current stage: 1 to 4 in the normal course, 21 for the single second course, 100 after the
    /// ending. Insta and BGChange switch on it; a value with no case spawns nothing and leaves the
    /// backgrounds as they are.
    /// </summary>
    public int Stage = 1;

    /// <summary>
    /// Spawn point for every trap: x stays 1000 and z stays 0, while Insta and enemy overwrite y
    /// just before each Instantiate.
    /// </summary>
    Vector3 v = new Vector3(1000, 0, 0);

    /// <summary>
    /// Counts completed courses; RoundTextChange shows it from 2 upward, and SecondRound turns on
    /// RandomTrap when it moves to 3.
    /// </summary>
    public int Round = 1;

    //Restert..最初もしくはオーバーになった時に処理ストップフラグ
    private bool Stage2;
    /// <summary>
    /// Set true at game over, at the ending and again during an Escape reset. Text1 clears it, so
    /// Space and Escape are ignored until the down animation and the restart prompt have appeared.
    /// </summary>
    public bool Restert;

    public int EventNum;

    int random;

    int random2;

    //second...時間計測用
    private float second;

    /// <summary>
    /// Reset to -1200 for a fresh start, set to -1350 by SecondRound and -1400 by Stage21; nothing
    /// in this class reads it.
    /// </summary>
    public float TrapSpeed = -1200;

    //トラップの発生間隔用
    public float mintime = 1;
    /// <summary>
    /// Upper bound of the random gap before the next trap; every start and restart path sets it
    /// back to 3, while mintime (0.5 or 0.7) is set per trap just before the draw.
    /// </summary>
    public float hitime = 3;
    /// <summary>
    /// Delay that Wait sleeps before the next Insta, drawn as a float between mintime and hitime;
    /// if Insta matches no trap it keeps its previous value.
    /// </summary>
    private float randomtime;

    //リスタート関数前の処理フラグ
    private bool StartRetarn;

    /// <summary>
    /// When true, Insta ignores Stage and picks any of the 14 traps in enemy; score attack sets it,
    /// and so does reaching round 3.
    /// </summary>
    public bool RandomTrap;

    /// <summary>
    /// Score-attack flag, toggled by ScoreAttackButton; it changes the Escape reset, the 60-second
    /// stage step, and whether Text1 records a high score.
    /// </summary>
    public bool ScoAta;

    /// <summary>
    /// Best floored score seen by HiScore, which only ever raises it.
    /// </summary>
    public float highScore;


    //UI系にリンク
    [SerializeField] private Transform pos;
    [SerializeField] GameObject Chara;
    [SerializeField] Text Score;
    [SerializeField] Text RoundText;
    [SerializeField] Text ModeText;
    [SerializeField] GameObject BG1;
    [SerializeField] GameObject BG2;
    [SerializeField] GameObject BG3;
    [SerializeField] GameObject Panel;
    [SerializeField] GameObject BGM;
    [SerializeField] GameObject StartPanel;
    [SerializeField] GameObject StartText;
    [SerializeField] GameObject ENDPanel;
    [SerializeField] GameObject SoundPanel;

    [SerializeField] GameObject HIGHSCORE;


    //トラップ格納用
    public List<GameObject> Trap = new List<GameObject>();

    /// <summary>
    /// Background sprites in sets of three per stage, indices 0-2 for stage 1 up to 9-11 for stage
    /// 4, so BGChange and RundomBGChange need at least 12 entries.
    /// </summary>
    public List<Sprite> BGimage = new List<Sprite>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Shows stage 1's backgrounds before any key is pressed, since Stage starts at 1.
        BGChange();
    }


    void Update()
    {
        // Both mode branches run the same steps, so ScoAta does not change how Space is handled.
        if (!ScoAta)
        {
            //ゲーム開始時処理
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // StartRetarn false means no run has begun since load or the last reset, so Space
                // starts the first run; it stays true through game overs until RetarnStert, Stage1
                // or Normal clears it.
                if (StartRetarn == false)
                {              
                    //一回目のinstance
                    Invoke("Insta", 2);
                    StartRetarn = true;
                    // WaitSecond resets the score to 0 and WaitBGChange starts a fresh 60-second
                    // stage clock; the first trap comes 2 s after the key, through Insta.
                    StartCoroutine("WaitSecond");
                    StartCoroutine("WaitBGChange");
                    StartPanel.SetActive(false);
                    StartText.SetActive(false);
                    SoundPanel.SetActive(false);
                    GameObject.Find("SE").GetComponent<SoundSE>().SoundPlay(12);
                }
                //リスタート時処理
                else
                {
                    // Stage is not reset here, so play resumes on the stage where the fall
                    // happened, with the backgrounds moving again and the character restored by
                    // ReStart.
                    if (stop == true && Restert == false)
                    {
                        stop = false;
                        BG1.GetComponent<BackGroundMover>().Move();
                        BG2.GetComponent<BackGroundMover>().Move();
                        BG3.GetComponent<BackGroundMover>().Move();
                        hitime = 3;
                        StartText.SetActive(false);
                        StartCoroutine("WaitSecond");
                        StartCoroutine("WaitBGChange");
                        Chara.GetComponent<spanking>().ReStart();
                        Invoke("Insta", 2);
                    }
                }
            }
        }

        else
        {
            //ゲーム開始時処理
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (StartRetarn == false)
                {
                    //一回目のinstance
                    Invoke("Insta", 2);
                    StartRetarn = true;
                    StartCoroutine("WaitSecond");
                    StartCoroutine("WaitBGChange");
                    StartPanel.SetActive(false);
                    StartText.SetActive(false);
                    SoundPanel.SetActive(false);
                    GameObject.Find("SE").GetComponent<SoundSE>().SoundPlay(12);
                }
                //リスタート時処理
                else
                {
                    if (stop == true && Restert == false)
                    {
                        stop = false;
                        BG1.GetComponent<BackGroundMover>().Move();
                        BG2.GetComponent<BackGroundMover>().Move();
                        BG3.GetComponent<BackGroundMover>().Move();
                        hitime = 3;
                        StartText.SetActive(false);
                        StartCoroutine("WaitSecond");
                        StartCoroutine("WaitBGChange");
                        Chara.GetComponent<spanking>().ReStart();

                        Invoke("Insta", 2);
                    }
                }
            }
        }
        //リスタート
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Before any run has started, Escape fades to black, lowers the music and loads the
            // Opening scene 1 s later.
            if (StartRetarn == false)
            {
                GameObject.Find("anmaku").GetComponent<FadeSC>().kuroku();
                BGM.GetComponent<BGMSC>().Down();
                Invoke("Title", 1f);
            }
            else
            {
                if (stop == true && Restert == false)
                {
                    // Normal-mode reset: back to stage 1, round 1 and stage-based traps;
                    // RetarnStert finishes the job after the 1 s fade.
                    if (!ScoAta)
                    {
                        stop = false;

                        GameObject.Find("anmaku").GetComponent<FadeSC>().kuroku();
                        RandomTrap = false;


                        hitime = 3;
                        Round = 1;
                        
                        Restert = true;
                        BGM.GetComponent<BGMSC>().Down();
                        Stage = 1;
                        Invoke("RetarnStert", 1f);
                        RoundTextChange();
                    }
                    else
                    {
                        // Score attack keeps its round and RandomTrap and does not lower the
                        // music, and RetarnStert matches this by skipping the music raise and the
                        // stage backgrounds.
                        stop = false;
                        GameObject.Find("anmaku").GetComponent<FadeSC>().kuroku();

                        hitime = 3;

                        Restert = true;
                        Stage = 1;
                        Invoke("RetarnStert", 1f);
                    }

                }
            }
        }
    }


    /// <summary>
    /// Second half of the Escape reset, run after the fade. It puts the start screen back and
    /// clears StartRetarn, so the next Space takes the first-start path, which does not look at
    /// Restert.
    /// </summary>
    void RetarnStert()
    {
            if (!ScoAta)
            {
                BGM.GetComponent<BGMSC>().Up();

                BGChange();
            }
            BG1.GetComponent<BackGroundMover>().Move();
            BG2.GetComponent<BackGroundMover>().Move();
            BG3.GetComponent<BackGroundMover>().Move();


        StartRetarn = false;
        GameObject.Find("anmaku").GetComponent<FadeSC>().usuku();
        SoundPanel.SetActive(true);

        Chara.GetComponent<spanking>().ReStart();
        StartText.GetComponent<Text>().text = ("SPACEKEY GAMESTERT");
        StartPanel.SetActive(true);

        TrapSpeed = -1200;

    }

    void Title()
    {
        SceneManager.LoadScene("Opening");
    }

    //無限ループ生成
    IEnumerator Wait()
    {
        // With Insta this forms the spawn loop: Insta spawns a trap and restarts Wait, and Wait
        // sleeps randomtime, then calls Insta. Checking stop after the sleep ends the chain on
        // game over; WaitBGChange also stops it by name during a stage change.
        yield return new WaitForSeconds(randomtime);
        if (stop == true)
        {
            yield break;
        }
        Insta();
    }

    /// <summary>
    /// Spawns one trap chosen by Stage, or from all traps when RandomTrap is set, sets the delay
    /// for the next one, and keeps the chain going unless stop is set. Trap needs at least 15
    /// prefabs, indices 0 to 14. Example: Stage 2 with random 1 spawns Trap[4] at (1000, -240, 0)
    /// and draws a gap between 0.7 and hitime.
    /// </summary>
    void Insta()
    {
        if (RandomTrap == false)
        {
            switch (Stage)
            {
                //1面↓のランダム
                case 1:

                    // Random.Range with ints excludes the maximum, so this yields 0, 1 or 2, one
                    // value per trap of the stage.
                    random = Random.Range(0, 3);
                    if (random == 0)
                    {
                        v.y = -360;
                        Instantiate(Trap[0], v, Quaternion.identity);
                        // The first trap of each stage allows a shorter 0.5 s gap; the others use
                        // 0.7.
                        mintime = 0.5f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 1)
                    {
                        v.y = -240;
                        Instantiate(Trap[1], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 2)
                    {
                        v.y = 150;
                        Instantiate(Trap[2], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    break;

                //2面↓のランダム
                case 2:

                    random = Random.Range(0, 3);
                    if (random == 0)
                    {
                        v.y = -336;
                        Instantiate(Trap[3], v, Quaternion.identity);
                        mintime = 0.5f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 1)
                    {
                        v.y = -240;
                        Instantiate(Trap[4], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 2)
                    {
                        v.y = -168;
                        Instantiate(Trap[5], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    break;

                //3面↓のランダム
                case 3:

                    random = Random.Range(0, 4);
                    if (random == 0)
                    {
                        v.y = -336;
                        Instantiate(Trap[6], v, Quaternion.identity);
                        mintime = 0.5f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 1)
                    {
                        v.y = -240;
                        Instantiate(Trap[7], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 2)
                    {
                        v.y = -100;
                        Instantiate(Trap[9], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 3)
                    {
                        v.y = -150;
                        Instantiate(Trap[8], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    break;

                //4面↓のランダム
                case 4:

                    // Stage 4 draws from five traps, Trap[10] to Trap[14].
                    random = Random.Range(0, 5);
                    if (random == 0)
                    {
                        v.y = -250;
                        Instantiate(Trap[10], v, Quaternion.identity);
                        mintime = 0.5f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 1)
                    {
                        v.y = -157;
                        Instantiate(Trap[11], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 2)
                    {
                        v.y = 280;
                        Instantiate(Trap[12], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 3)
                    {
                        v.y = 280;
                        Instantiate(Trap[13], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    if (random == 4)
                    {
                        v.y = -143;
                        Instantiate(Trap[14], v, Quaternion.identity);
                        mintime = 0.7f;
                        randomtime = Random.Range(mintime, hitime);
                    }
                    break;

                //先にこのStageの面
                case 21:
                    // Stage 21 flips a coin: on 0 it spawns a stage 1 trap, on 1 any of the 14
                    // traps through enemy.
                    random = Random.Range(0, 2);
                    if (random == 0)
                    {
                        random = Random.Range(0, 3);
                        if (random == 0)
                        {
                            v.y = -360;
                            Instantiate(Trap[0], v, Quaternion.identity);
                            mintime = 0.5f;
                            randomtime = Random.Range(mintime, hitime);
                        }
                        if (random == 1)
                        {
                            v.y = -240;
                            Instantiate(Trap[1], v, Quaternion.identity);
                            mintime = 0.7f;
                            randomtime = Random.Range(mintime, hitime);
                        }
                        if (random == 2)
                        {
                            v.y = 150;
                            Instantiate(Trap[2], v, Quaternion.identity);
                            mintime = 0.7f;
                            randomtime = Random.Range(mintime, hitime);
                        }
                        // This break leaves the switch, so the else branch and the outer break are
                        // skipped on this path; control still reaches the stop check below.
                        break;
                    }
                    else {
                        random = Random.Range(0, 14);
                        enemy(random);
                    }
                    break;
            }
        }
        else
        {
            // Range(0, 14) gives 0 to 13, the full set of enemy's cases.
            random = Random.Range(0, 14);
            enemy(random);
        }
        // Only a running game schedules the next trap; after a fall the chain ends here or in
        // Wait.
        if (stop == false)
        {
            StartCoroutine("Wait");
        }
    }

    /// <summary>
    /// Applies the current stage's three background sprites; Stage 21 reuses stage 1's set, and any
    /// other value leaves the sprites unchanged.
    /// </summary>
    void BGChange()
    {
        switch (Stage)
        {
            case 1:
                BG1.GetComponent<Image>().sprite = BGimage[0];
                BG2.GetComponent<Image>().sprite = BGimage[1];
                BG3.GetComponent<Image>().sprite = BGimage[2];
                break;
            case 2:
                BG1.GetComponent<Image>().sprite = BGimage[3];
                BG2.GetComponent<Image>().sprite = BGimage[4];
                BG3.GetComponent<Image>().sprite = BGimage[5];
                break;
            case 3:
                BG1.GetComponent<Image>().sprite = BGimage[6];
                BG2.GetComponent<Image>().sprite = BGimage[7];
                BG3.GetComponent<Image>().sprite = BGimage[8];
                break;
            case 4:
                BG1.GetComponent<Image>().sprite = BGimage[9];
                BG2.GetComponent<Image>().sprite = BGimage[10];
                BG3.GetComponent<Image>().sprite = BGimage[11];
                break;
            case 21:
                BG1.GetComponent<Image>().sprite = BGimage[0];
                BG2.GetComponent<Image>().sprite = BGimage[1];
                BG3.GetComponent<Image>().sprite = BGimage[2];
                break;
        }
    }

    /// <summary>
    /// Score counter: every 0.1 s it adds 1.11 to second and shows the floor. Example: after 10
    /// ticks second is 11.1 and Score shows 11. Because stop is checked before the wait, one more
    /// tick can land after a fall.
    /// </summary>
    IEnumerator WaitSecond()
    {
        float A = 0;
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        // Each start path launches a new copy, so the score restarts at 0 for every run or
        // restart.
        second = 0;
        while (true)
        {
            if (stop == true)
            {
                yield break;
            }

            yield return wait;
            second += 1.11f;
            A = Mathf.Floor(second);
            Score.text = ("" + A);
        }
    }

    /// <summary>
    /// Shows the ending after the last stage: clears the fade, raises the music, and hands over to
    /// the ending panel's TEXT1.ENDING.
    /// </summary>
    void end()
    {
        GameObject.Find("anmaku").GetComponent<FadeSC>().alfa0();
        BGM.GetComponent<BGMSC>().Up();
        ENDPanel.SetActive(true);
        ENDPanel.GetComponent<TEXT1>().ENDING();
    }

    public void BGMChange()
    {
        BGM.GetComponent<BGMSC>().BGMUP();
    }

    /// <summary>
    /// Called by the player script 1.5 s after its down animation begins; puts up the restart
    /// prompt and, in score attack, records the run's score.
    /// </summary>
    public void Text1()
    {
        StartText.GetComponent<Text>().text = ("SPACEKEY RE:STERT");
        StartText.SetActive(true);
        Restert = false;
        if (ScoAta)
        {
            HiScore();
        }
    }

    /// <summary>
    /// Returns to the start screen after the ending, reached from END2 after its fade: stage 1,
    /// round 1, normal speed and stage-based traps. StartRetarn goes false, so the next Space is a
    /// first start.
    /// </summary>
    public void Stage1()
    {
        GameObject.Find("anmaku").GetComponent<FadeSC>().alfa0();

        Stage = 1;
        ENDPanel.SetActive(false);

        stop = false;

        StartRetarn = false;
        BG1.GetComponent<BackGroundMover>().Move();
        BG2.GetComponent<BackGroundMover>().Move();
        BG3.GetComponent<BackGroundMover>().Move();
        hitime = 3;

        TrapSpeed = -1200;

        StartPanel.SetActive(true);
        SoundPanel.SetActive(true);
        StartText.SetActive(true);

        Round = 1;
        RoundTextChange();

        StartText.GetComponent<Text>().text = ("SPACEKEY GAMESTERT");
        RandomTrap = false;
        BGChange();
    }


    //Stage2
    public void Stage21()
    {
        // Starts the Stage 21 course at once with faster traps (-1400), restarting the score and
        // the stage clock, with spawning from 2 s on.
        Stage = 21;
        ENDPanel.SetActive(false);

        stop = false;

        //障害物の流れる速さ
        TrapSpeed = -1400;

        BG1.GetComponent<BackGroundMover>().Move();
        BG2.GetComponent<BackGroundMover>().Move();
        BG3.GetComponent<BackGroundMover>().Move();
        hitime = 3;

        StartText.SetActive(false);
        StartCoroutine("WaitSecond");
        StartCoroutine("WaitBGChange");

        BGChange();

        Chara.GetComponent<spanking>().ReStart();
        Invoke("Insta", 2);
    }

    //Stage2終了後
    public void SecondRound()
    {
        // Round steps 1 to 2, then 2 to 3, which also turns on RandomTrap, then up by one per
        // call.
        if (Round == 1)
        {
            Round = 2;
        }
        else if (Round == 2)
        {
            RandomTrap = true;
            Round = 3;
        }
        else
        {
            Round += 1;
        }
        

        GameObject.Find("anmaku").GetComponent<FadeSC>().alfa0();

        Stage = 1;
        ENDPanel.SetActive(false);

        stop = false;

        // Rounds after the first scroll traps at -1350 instead of -1200.
        TrapSpeed = -1350;

        BG1.GetComponent<BackGroundMover>().Move();
        BG2.GetComponent<BackGroundMover>().Move();
        BG3.GetComponent<BackGroundMover>().Move();
        hitime = 3;
        StartText.SetActive(false);
        StartCoroutine("WaitSecond");
        StartCoroutine("WaitBGChange");
        BGChange();
        Chara.GetComponent<spanking>().ReStart();
        BGM.GetComponent<BGMSC>().Up();

        RoundTextChange();
        Invoke("Insta", 2);
    }

    /// <summary>
    /// Fades to black and, only in round 1, starts the next round 3 s later; in other rounds
    /// nothing more is scheduled here.
    /// </summary>
    public void END1()
    {
        GameObject.Find("anmaku").GetComponent<FadeSC>().kuroku();
        if (Round == 1)
        {
            Invoke("SecondRound", 3f);
        }
    }

    /// <summary>
    /// Fades to black and returns to the start screen through Stage1 after 3 s.
    /// </summary>
    public void END2()
    {
        GameObject.Find("anmaku").GetComponent<FadeSC>().kuroku();
        Invoke("Stage1", 3f);
    }


    /// <summary>
    /// Flat table of the 14 spawnable traps, matching Insta's per-stage choices: 0-2 are stage 1's,
    /// 3-4 are Trap[4] and Trap[5] from stage 2, 5-8 are stage 3's and 9-13 are stage 4's. Trap[3]
    /// is not reachable from here. Any other n spawns nothing and leaves randomtime unchanged.
    /// </summary>
    void enemy(int n)
    {
        switch (n)
        {
            case 0:
                v.y = -360;
                Instantiate(Trap[0], v, Quaternion.identity);
                mintime = 0.5f;
                randomtime = Random.Range(mintime, hitime);
                break;

            case 1:
                v.y = -240;
                Instantiate(Trap[1], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 2:
                v.y = 150;
                Instantiate(Trap[2], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;

            case 3:
                v.y = -240;
                Instantiate(Trap[4], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 4:
                v.y = -168;
                Instantiate(Trap[5], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 5:
                v.y = -336;
                Instantiate(Trap[6], v, Quaternion.identity);
                mintime = 0.5f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 6:
                v.y = -240;
                Instantiate(Trap[7], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 7:
                v.y = -150;
                Instantiate(Trap[8], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 8:
                v.y = -100;
                Instantiate(Trap[9], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 9:
                v.y = -250;
                Instantiate(Trap[10], v, Quaternion.identity);
                mintime = 0.5f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 10:
                v.y = -157;
                Instantiate(Trap[11], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 11:
                v.y = 280;
                Instantiate(Trap[12], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 12:
                v.y = 280;
                Instantiate(Trap[13], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
            case 13:
                v.y = -143;
                Instantiate(Trap[14], v, Quaternion.identity);
                mintime = 0.7f;
                randomtime = Random.Range(mintime, hitime);
                break;
        }
    }

    /// <summary>
    /// Example: Round 3 shows "Round3"; round 1 clears the label.
    /// </summary>
    public void RoundTextChange()
    {
        if (Round == 1)
        {
            RoundText.text = ("");
        }
        else
        {
            RoundText.text = ("Round" + Round);
        }
}


    //ScoreAttackスタート
    public void ScoreAttackButton()
    {
        // Toggles the mode under a fade to black, and the new screen is built 1.5 s later by
        // ScoreAttack or Normal.
        if (ScoAta == false)
        {
            GameObject.Find("anmaku").GetComponent<FadeSC>().kuroku();
            ScoAta = true;
            Invoke("ScoreAttack", 1.5f);
        }
        else
        {
            GameObject.Find("anmaku").GetComponent<FadeSC>().kuroku();
            // RandomBGM is stopped by name, so the music cycle ends along with score attack.
            StopCoroutine("RandomBGM");
            ScoAta = false;
            Invoke("Normal", 1.5f);
        }
    }

    /// <summary>
    /// Sets up score attack on the start screen: random backgrounds, the high-score label, the 70 s
    /// music cycle, and traps from every stage. The mode label is set to the other mode, the one
    /// the button switches to.
    /// </summary>
    void ScoreAttack()
    {
        RundomBGChange();
        HIGHSCORE.SetActive(true);
        StartCoroutine("RandomBGM");
        RandomTrap = true;
        GameObject.Find("anmaku").GetComponent<FadeSC>().alfa0();
        Stage = 1;
        hitime = 3;
        ModeText.text = ("ノーマルモード");
    }

    /// <summary>
    /// Restores the normal start screen as Stage1 does, but also hides the high score and raises
    /// the music; Round is not reset here.
    /// </summary>
    void Normal()
    {

        ModeText.text = ("スコアアタック");
        GameObject.Find("anmaku").GetComponent<FadeSC>().alfa0();
        BGM.GetComponent<BGMSC>().Up();
        Stage = 1;
        ENDPanel.SetActive(false);

        stop = false;

        StartRetarn = false;
        BG1.GetComponent<BackGroundMover>().Move();
        BG2.GetComponent<BackGroundMover>().Move();
        BG3.GetComponent<BackGroundMover>().Move();
        hitime = 3;

        StartPanel.SetActive(true);
        SoundPanel.SetActive(true);
        StartText.SetActive(true);

        StartText.GetComponent<Text>().text = ("SPACEKEY GAMESTERT");
        RandomTrap = false;
        HIGHSCORE.SetActive(false);
        TrapSpeed = -1200;

        BGChange();
    }

    //無限ループ
    IEnumerator WaitBGChange()
    {
        // Stage clock: every 60 s it halts the spawn loop, fades the panel out, and 3 s later runs
        // WautBGChange2. It loops until WaitBGStop stops it by name, which the player script does
        // on a fall.
        while (true)
        {
            yield return new WaitForSeconds(60);
            // Stopping Wait keeps new traps from appearing during the fade; WautBGChange2 restarts
            // the chain through Insta.
            StopCoroutine("Wait");
            Panel.GetComponent<Fade2>().isFadeOut = true;
            Invoke("WautBGChange2", 3);
        }
    }

    /// <summary>
    /// Example in normal mode: Stage 2 becomes 3 with new backgrounds and music, and traps resume 2
    /// s later; from Stage 4 or 21 the run ends instead.
    /// </summary>
    void WautBGChange2()
    {
        Panel.GetComponent<Fade2>().isFadeIn = true;

        //ゲームoverだと止める
        if (stop == false)
        {
            // Score attack never advances or ends the course; only the background changes, since
            // RandomTrap already draws traps from every stage.
            if (ScoAta)
            {
                RundomBGChange();
            }
            // The last stage (4, or Stage21's single course) ends the run as a game over does and
            // shows the ending; the ending's buttons clear stop.
            else if (Stage == 4 || Stage == 21)
            {
                stop = true;
                Restert = true;
                WaitBGStop();
                // Stage 100 has no case in Insta or BGChange, so no stage content is chosen while
                // the ending shows.
                Stage = 100;
                end();
                return;
            }
            else
            {
                Stage += 1;
                BGChange();
                BGM.GetComponent<BGMSC>().Up();
            }
            // Restarts the spawn loop that WaitBGChange stopped, 2 s after the new stage appears.
            Invoke("Insta", 2);
        }
    }

    /// <summary>
    /// When called after a fall, any WautBGChange2 already invoked still runs, but with stop set it
    /// only fades the panel in.
    /// </summary>
    public void WaitBGStop()
    {
        StopCoroutine("WaitBGChange");
    }
    /// <summary>
    /// Score-attack music cycle: every 70 s the music is lowered, and 2 s later a random track is
    /// raised.
    /// </summary>
    IEnumerator RandomBGM()
    {
        while (true)
        {
            yield return new WaitForSeconds(70);
            BGM.GetComponent<BGMSC>().Down();
            yield return new WaitForSeconds(2);
            BGM.GetComponent<BGMSC>().RandomBGMUP();
        }
    }

    void RundomBGChange()
    {
            // Range(1, 5) gives 1 to 4, one of the four stage sprite sets.
            random2 = Random.Range(1, 5);
            switch (random2)
            {
                case 1:
                    BG1.GetComponent<Image>().sprite = BGimage[0];
                    BG2.GetComponent<Image>().sprite = BGimage[1];
                    BG3.GetComponent<Image>().sprite = BGimage[2];
                    break;
                case 2:
                    BG1.GetComponent<Image>().sprite = BGimage[3];
                    BG2.GetComponent<Image>().sprite = BGimage[4];
                    BG3.GetComponent<Image>().sprite = BGimage[5];
                    break;
                case 3:
                    BG1.GetComponent<Image>().sprite = BGimage[6];
                    BG2.GetComponent<Image>().sprite = BGimage[7];
                    BG3.GetComponent<Image>().sprite = BGimage[8];
                    break;
                case 4:
                    BG1.GetComponent<Image>().sprite = BGimage[9];
                    BG2.GetComponent<Image>().sprite = BGimage[10];
                    BG3.GetComponent<Image>().sprite = BGimage[11];
                    break;
            }
    }
    /// <summary>
    /// Keeps the best score-attack score and shows it as Score shows the run's, floored.
    /// </summary>
    public void HiScore()
    {
        float S = Mathf.Floor(second);
        if (S > highScore)
        {
            highScore = S;
        }
        HIGHSCORE.GetComponent<Text>().text = ("" + highScore);
    }


}
