using UnityEngine;

/// <summary>
/// Holds no behaviour; its Start is empty.
/// </summary>
public class Kick : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

}
