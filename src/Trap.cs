/*
 * Moves an obstacle across the screen and destroys it when it goes out of range or the game stops.
 * Until it is hit, it slides along x by gamemaster.instance.TrapSpeed per second. After an Attack
 * hit, numbers 3, 6, 10 and 14 play sound 8, switch sprite and fly off toward positive x and y.
 * Any collision not tagged Attack writes Number to EventNum, which SoundSE and Yarare read.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;

    [SerializeField]
    private SpriteRenderer mySprite;

    [SerializeField]
    private Sprite pix;

    public int Number;
    private bool Damage = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (gamemaster.instance.stop == false)
        {
            if (Damage)
            {
                // Moves 2500 units per second in x and 600 in y; the object is destroyed once it
                // passes x 1000.
                obj.transform.Translate(2500 * Time.deltaTime, 600 * Time.deltaTime, 0);

                if (obj.transform.position.x > 1000)
                {
                    end();
                }
            }
            else
            {
                obj.transform.Translate(gamemaster.instance.TrapSpeed * Time.deltaTime, 0, 0);

                if (obj.transform.position.x < -1000)
                {
                    end();
                }
            }
        }
        else
        {
            // Runs on every fixed step while stopped; the first queued call destroys the object
            // 0.2 seconds after the stop is seen.
            Invoke("end", 0.2f);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Attack")
        {
            switch (Number)
            {
                case 3://猿

                    GameObject.Find("SE").GetComponent<SoundSE>().SoundPlay(8);
                    Damage = true;
                    mySprite.sprite = pix;
                    break;

                case 6://ほうき

                    GameObject.Find("SE").GetComponent<SoundSE>().SoundPlay(8);
                    Damage = true;
                    mySprite.sprite = pix;
                    break;

                case 10://蝋燭

                    GameObject.Find("SE").GetComponent<SoundSE>().SoundPlay(8);
                    Damage = true;
                    mySprite.sprite = pix;
                    break;

                case 14://カエル

                    GameObject.Find("SE").GetComponent<SoundSE>().SoundPlay(8);
                    Damage = true;
                    mySprite.sprite = pix;
                    break;
            }
        }
        else
        {
            gamemaster.instance.EventNum = Number;

        }
    }

    void end()
    {
        Destroy(gameObject);
    }
}
