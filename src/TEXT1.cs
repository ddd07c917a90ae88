/*
 * Plays the ending dialogue once ENDING is called. A coroutine replaces the Text every 5 seconds
 * and picks one of three scripts by gamemaster.instance.Round: 1, 2, or any other value. Each
 * script has seven steps. The sixth step swaps the END sprite and plays sound effect 2 through the
 * object named SE. The seventh shows the button panel, sets the text to END and stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TEXT1 : MonoBehaviour
{
    [SerializeField]
    private Text text;

    [SerializeField]
    private GameObject ButtonPanel;

    [SerializeField]
    private Sprite ENDPIX;

    [SerializeField]
    private SpriteRenderer END;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ENDING()
    {
        // The string form of StartCoroutine runs the private EndText by name; each call starts
        // another sequence from the first line.
        StartCoroutine("EndText");
    }

    private IEnumerator EndText()
    {
        // Every step reuses this single 5-second wait, so the first line shows for 5 seconds and
        // END appears after seven waits, 35 seconds after ENDING.
        WaitForSeconds wait;
        int i = 0;
        text.text = "「ゼェ…ゼェ…」";
        wait = new WaitForSeconds(5f);


        while (true)
        {
            yield return wait;
            // Round is read again on every step rather than once, so a change to it mid-sequence
            // switches scripts at the same step index.
            if (gamemaster.instance.Round == 1)
            {
                switch (i)
                {
                    case 0:
                        text.text = "「よくここまではしりきったな！」";
                        break;

                    case 1:
                        text.text = "「気分はどうだ？」";
                        break;

                    case 2:
                        text.text = "「三途の川が…見えました…」";
                        break;

                    case 3:
                        text.text = "「ふむ。しかしまだまだ遅い！」";
                        break;

                    case 4:
                        text.text = "「次はもっと速度を上げて走るぞ！」";
                        break;

                    case 5:
                        text.text = "「じゃ、解散。明日も遅れるな！」";
                        END.GetComponent<SpriteRenderer>().sprite = ENDPIX;
                        // GameObject.Find looks the object up by name on each call. It must exist
                        // and carry a SoundSE whose soundList holds at least three clips.
                        GameObject.Find("SE").GetComponent<SoundSE>().SE(2);
                        break;

                    case 6:
                        ButtonPanel.SetActive(true);
                        text.text = "END";
                        // yield break leaves before i++ and ends the coroutine.
                        yield break;
                }

            }

            else if (gamemaster.instance.Round == 2)
            {
                switch (i)
                {
                    case 0:
                        text.text = "「おおこの速度でよく走り切った！」";
                        break;

                    case 1:
                        text.text = "「やればできるじゃないか！」";
                        break;

                    case 2:
                        text.text = "「もうだめ…しぬ…」";
                        break;

                    case 3:
                        text.text = "「いやお前はまだまだ行ける！」";
                        break;

                    case 4:
                        text.text = "「明日はもっと危険な道を行こう」";
                        break;

                    case 5:
                        text.text = "「じゃ、解散。明日も遅れるな！」";
                        END.GetComponent<SpriteRenderer>().sprite = ENDPIX;
                        GameObject.Find("SE").GetComponent<SoundSE>().SE(2);
                        break;

                    case 6:
                        ButtonPanel.SetActive(true);
                        text.text = "END";
                        yield break;
                }
            }


            else
            {
                switch (i)
                {
                    case 0:
                        text.text = "「まさかこれもクリアするとは」";
                        break;

                    case 1:
                        text.text = "「お前はすごい！」";
                        break;

                    case 2:
                        text.text = "「もう勘弁して…」";
                        break;

                    case 3:
                        text.text = "「すまないがこれ以上難しい道はないのだ」";
                        break;

                    case 4:
                        text.text = "「もう私に教えれる事はないかもしれないな」";
                        break;

                    case 5:
                        text.text = "「じゃ、明日もこの道を走るぞ！」";
                        END.GetComponent<SpriteRenderer>().sprite = ENDPIX;
                        GameObject.Find("SE").GetComponent<SoundSE>().SE(2);
                        break;

                    case 6:
                        ButtonPanel.SetActive(true);
                        text.text = "END";
                        yield break;
                }
            }
            // Reached only for steps 0 to 5, because step 6 leaves with yield break.
            i++;
        }
    }

}
