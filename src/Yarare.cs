/*
 * Plays the defeat animation that matches the trap event stored in gamemaster.instance.EventNum,
 * moves this object to a fixed position for that animation, then has gamemaster switch the music.
 * Event numbers 1 to 14 each map to one Animator state, and the dog event also depends on the
 * stage. SEPlay and SEPlay2 forward to SoundSE on the SE object; the second picks its clip from
 * the same EventNum.
 */
using UnityEngine;

public class Yarare : MonoBehaviour
{
    [SerializeField]
    private Animator anim;

    [SerializeField]
    private GameObject SE;
    /// <summary>
    /// Only x and y are ever set, so z stays 0 and every placement puts the object at z 0.
    /// </summary>
    private Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DownAnim()
    {
        switch (gamemaster.instance.EventNum)
        {
            case 1:
                anim.Play("TrapAnim");

                //座標調整
                pos.x = -63;
                pos.y = -30;
                // Sets the world position, not the local one; events 1 and 3 share the point (-63,
                // -30).
                transform.position = pos;
                break;

            case 2:
                anim.Play("TrapChu");
                pos.x = 20;
                pos.y = 40;
                transform.position = pos;
                break;

            case 3:
                anim.Play("SaruAnim");
                pos.x = -63;
                pos.y = -30;
                transform.position = pos;
                break;

            case 4:
                anim.Play("DogAnim");

                // Stage 1 places the dog at x -14, and every other stage places it at x 65.
                if (gamemaster.instance.Stage == 1)
                {
                    pos.x = -14;
                    pos.y = 0;
                }
                else
                {
                    pos.x = 65;
                    pos.y = 0;
                }
                transform.position = pos;
                break;

            case 5:
                anim.Play("DustAnim");
                pos.x = 10;
                pos.y = -50;
                transform.position = pos;
                break;

            case 6:
                anim.Play("BoardAnim");
                pos.x = 1;
                pos.y = -37;
                transform.position = pos;
                break;

            case 7:
                anim.Play("HandTrap");
                pos.x = 1;
                pos.y = -156;
                transform.position = pos;
                break;

            case 8:
                anim.Play("RokuroAnim");
                pos.x = 0;
                pos.y = -198;
                transform.position = pos;
                break;

            case 9:
                anim.Play("KasaAnim");
                pos.x = 72;
                pos.y = -21;
                transform.position = pos;
                break;

            case 10:
                anim.Play("TyouAnim");
                pos.x = 0;
                pos.y = -196;
                transform.position = pos;
                break;

            case 11:
                anim.Play("DogezaAnim");
                pos.x = 0;
                pos.y = 2;
                transform.position = pos;
                break;

            case 12:
                anim.Play("OnispaAnim");
                pos.x = 0;
                pos.y = -156;
                transform.position = pos;
                break;

            case 13:
                anim.Play("TengAnim");
                pos.x = 0;
                pos.y = -156;
                transform.position = pos;
                break;

            case 14:
                anim.Play("KeroAnim");
                pos.x = 0;
                pos.y = -116;
                transform.position = pos;
                break;
        }
        // Called after the switch for any EventNum, including numbers with no case, which leave
        // the animation and position unchanged.
        gamemaster.instance.BGMChange();
    }

    public void SEPlay()
    {
        // RandomSE picks clip 5, 6 or 7.
        SE.GetComponent<SoundSE>().RandomSE();
    }

    public void SEPlay2()
    {
        SE.GetComponent<SoundSE>().EvSound();
    }

}
