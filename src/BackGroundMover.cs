/*
 * Scrolls the texture of this object's UI Image material to loop a background, updating the offset
 * every 0.05 seconds until gamemaster.instance.stop becomes true, then resetting it 0.2 seconds
 * later; Move restarts the scrolling.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Sprites;
using UnityEngine.UI;
using UnityEngine.Events;


public class BackGroundMover : MonoBehaviour
{
    const float k_maxLength = 1f;
    const string k_propName = "_MainTex";
	
	//loop spite
	[SerializeField] public Vector2 m_offsetSpeed;
  
    Material m_material;
    
    
    void Start()
    {
    	Image image = GetComponent<Image>();
        if (image != null)
        {
            m_material = image.material;
        }
        StartCoroutine("WaitProcess");
    }

    
    void Update()
    {
    }
    void OnDestroy()
    {
        if (m_material)
        {
            m_material.SetTextureOffset(k_propName, Vector2.zero);
        }
    }
    private IEnumerator WaitProcess()
    {

        var wait = new WaitForSeconds(0.05f);
        // A do-while, so at least one offset update happens even if stop is already true.
        do
        {
            yield return wait;

            if (m_material)
            {
                // Elapsed time times speed, wrapped into 0 to 1: with a speed x of 0.1 at 12.5
                // seconds, 1.25 wraps to 0.25.
                float x = Mathf.Repeat(Time.time * m_offsetSpeed.x, k_maxLength);
                float y = Mathf.Repeat(Time.time * m_offsetSpeed.y, k_maxLength);

                Vector2 offcet = new Vector2(x, y);
                m_material.SetTextureOffset(k_propName, offcet);
            }
            
        } while (gamemaster.instance.stop == false) ;
        
        Invoke("Over", 0.2f);
    }

    void Over()
    {
        m_material.SetTextureOffset(k_propName, Vector2.zero);
    }

    public void Move()
    {
        StartCoroutine("WaitProcess");
    }
}
