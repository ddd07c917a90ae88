/*
 * Moves an obstacle horizontally by speed per second, default -1200. Once its x drops below 300,
 * it also rises at 1500 per second and is destroyed above y 700. Every collision writes Number to
 * gamemaster.instance.EventNum, and the object is destroyed 0.2 seconds after the game stops.
 */
using UnityEngine;

public class Trap2 : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;

    public int Number;

    private bool Fry = false;

    public float speed = -1200.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (gamemaster.instance.stop == false)
        {
            if (Fry)
            {
                obj.transform.Translate(speed * Time.deltaTime, 1500 * Time.deltaTime, 0);

                if (obj.transform.position.y > 700)
                {
                    end();
                }
            }
            else
            {
                obj.transform.Translate(speed * Time.deltaTime, 0, 0);

                if (obj.transform.position.x < 300)
                {
                    Fry = true;
                }
            }
        }
        else
        {
            Invoke("end", 0.2f);
        }
    }

        // Update is called once per frame
        void Update()
    {
        
    }

    void end()
    {
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        {
            gamemaster.instance.EventNum = Number;

        }
    }
}
