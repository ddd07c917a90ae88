/*
 * Sets one of three fixed windowed resolutions and saves its width and height as XSave and YSave
 * in PlayerPrefs, which TestInitialize reads at startup to restore the window size. ON toggles a
 * settings panel.
 */
using UnityEngine;

public class Scrinsize : MonoBehaviour
{
    [SerializeField]
    private GameObject ScrinPanel;

    /// <summary>
    /// True means the next ON call shows the panel, so the first call shows it.
    /// </summary>
    bool swiithi = true;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void waid()
    {
        Screen.SetResolution(1408, 792,  false);

        // 縦横サイズを保存しておく
        PlayerPrefs.SetFloat("XSave", 1408);
        PlayerPrefs.SetFloat("YSave", 792);
        PlayerPrefs.Save();
    }

    //半分
    public void smal()
    {
        Screen.SetResolution(1024, 576, false);

        // 縦横サイズを保存しておく
        PlayerPrefs.SetFloat("XSave", 1024);
        PlayerPrefs.SetFloat("YSave", 576);
        PlayerPrefs.Save();
    }

    //3/4
    public void midi()
    {
        Screen.SetResolution(1152, 648, false);

        // 縦横サイズを保存しておく
        PlayerPrefs.SetFloat("XSave", 1152);
        PlayerPrefs.SetFloat("YSave", 648);
        PlayerPrefs.Save();
    }

    public void ON()
    {
        if (swiithi)
        {
            ScrinPanel.SetActive(true);
            swiithi = false;
        }
        else
        {
            ScrinPanel.SetActive(false);
            swiithi = true;
        }
    }

}
