/*
 * Moves an obstacle by speed per second, default -1200. Once x is below 450, it drops at 1500 per
 * second until y reaches -200, then keeps sliding until x reaches -1000 and is destroyed. Every
 * collision writes Number to gamemaster.instance.EventNum, and the object is destroyed 0.2 seconds
 * after the game stops.
 */
using UnityEngine;

public class Trap3 : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;

    public int Number;

    private bool Down = false;

    public float speed = -1200.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (gamemaster.instance.stop == false)
        {
            if (Down)
            {
                // Horizontal motion continues during the drop, so the object moves diagonally.
                if (obj.transform.position.y > -200)
                {
                    obj.transform.Translate(speed * Time.deltaTime, -1500 * Time.deltaTime, 0);
                }
                else if (obj.transform.position.x > -1000)
                {
                    obj.transform.Translate(speed * Time.deltaTime, 0, 0);

                }
                else
                {
                    end();
                }
            }
            else
            {
                obj.transform.Translate(speed * Time.deltaTime, 0, 0);

                if (obj.transform.position.x < 450)
                {
                    Down = true;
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
