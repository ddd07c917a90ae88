/*
 * Links a slider to the mixer's exposed "Master" parameter in both directions.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioVolume : MonoBehaviour
{
    [SerializeField]
    private AudioMixer audioMixer;
    [SerializeField]
    private Slider bgmSlider;
 
    void Start()
    {
        // Added before the value is set, so setting the slider below also writes back to the
        // mixer.
        bgmSlider.onValueChanged.AddListener(SetAudioMixerBGM);

        float nowVolume;
        audioMixer.GetFloat("Master", out nowVolume);

        bgmSlider.value = nowVolume;
    }
 
    public void SetAudioMixerBGM(float value)
    {
        audioMixer.SetFloat("Master", value);
    }
}
