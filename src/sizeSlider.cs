using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The trim range of the take, in seconds of the clip, from its two sliders.
/// </summary>
public class sizeSlider : MonoBehaviour
{
    public static sizeSlider Instance;
    public Slider startSlider;
    public Slider stopSlider;
    public Text sizeText;
    public Button ShareButton;

    public float StartSound { get { return startSlider.value; } }
    public float StopSound { get { return stopSlider.value; } }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        startSlider.onValueChanged.AddListener(v => SetCastomREcalculateSize());
        stopSlider.onValueChanged.AddListener(v => SetCastomREcalculateSize());
    }

    /// <summary>
    /// Range 0..length with the whole take selected.
    /// </summary>
    public void SetSizeMicrophone(float length)
    {
        startSlider.maxValue = length;
        stopSlider.maxValue = length;
        startSlider.value = 0;
        stopSlider.value = length;
        SetCastomREcalculateSize();
    }

    /// <summary>
    /// Shows the playing length of the range for the selected effect as mm:ss.
    /// </summary>
    public void SetCastomREcalculateSize()
    {
        System.TimeSpan t = System.TimeSpan.FromSeconds((StopSound - StartSound) * Mixer.Instance.GEtPitch());
        sizeText.text = string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
    }
}
