/*
 * Records from the default microphone into a looping clip that is played back through this
 * object's AudioSource, so live spectrum data can drive the visuals. StartRecord begins capture
 * and starts two coroutines: one bends the LineRenderer into a wave, and one samples loudness
 * every frame into timeList. Update turns the needle from the same loudness. StopRecord must
 * follow StartRecord: it ends capture, freezes the timeline into the two generators, trims silence
 * into cutClip and sizes the slider from the start/stop times. GetClip returns that trimmed clip
 * and is null until the first StopRecord.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class MicrophoneInput : MonoBehaviour
{
    /// <summary>
    /// Last-awakened instance; other classes reach the recorder through it.
    /// </summary>
    public static MicrophoneInput Instance;
    public float loudness;
    public int sensitivity = 100;
    float maxVolume;
    AudioClip clip;
    public Button recordButton;
    [SerializeField] public List<TimeLine> timeList;
    bool isStarted;
    private bool isUp = true;
    public float maxValue;
    public float CalculatedVaue;
    public sizeSlider sSlider;
    AudioClip cutClip;
    public LineRenderer renderWave;
    public float step;
    public float maxY;
    public float miny;
    public int grafSens;

    Coroutine coroREnderWave;

    public float mrd; // скорость вращения стелки
    public float mmd;
    public RectTransform arrow;

    public System.DateTime startRec, stopRec;
    Coroutine coroTLRec;
    public LineGeneration tlGenerator, tlGeneratorReverse;
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        recordButton.onClick.AddListener(RecordFunction);
    }

    /// <summary>
    /// Button handler: without the record permission it only asks for it; with it, it hands off to
    /// MainController.StopRecording.
    /// </summary>
    void RecordFunction()
    {
        if (!PermisionRequest())
        {
            return;
        }
        MainController.instnance.StopRecording();
    }

    public void StartRecord()
    {
        maxVolume = 0;
        CalculatedVaue = 0;
        // Default device, a 10-second looping buffer at 44.1 kHz; the buffer wraps, so longer
        // takes overwrite the start.
        GetComponent<AudioSource>().clip = Microphone.Start(null, true, 10, 44100);
        // Spins on the main thread until the device has written its first sample, so playback
        // starts on captured data; a device that writes nothing for a second is given up on.
        System.DateTime giveUp = System.DateTime.Now.AddSeconds(1);
        while (Microphone.GetPosition(null) <= 0 && System.DateTime.Now < giveUp) { }
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
        isStarted = true;
        StartCoroutine(coroToLinerender());
        StartTLRecord();
    }

    /// <summary>
    /// Returns true only if permission is already held. Otherwise it starts the request and returns
    /// false; a later grant re-enters RecordFunction through the callback.
    /// </summary>
    bool PermisionRequest()
    {
        if (UniAndroidPermission.IsPermitted(AndroidPermission.RECORD_AUDIO))
        {
            return true;
        }

        bool rtn = false;
        UniAndroidPermission.RequestPremission(AndroidPermission.RECORD_AUDIO, () =>
        {
            RecordFunction(); // После того как разрешение дано можно записывать
        }, () =>
        {
            rtn = false;
        });

        return rtn;
    }

    public bool StopRecord()
    {
        isStarted = false;

        // Capture must end before the AudioSource stops and the clip is trimmed below.
        Microphone.End(null);
        // CalculatedVaue is only raised by Update when loudness passes maxValue, so a take that
        // never got that loud counts as short. Example: maxValue 0.5, peak 0.7, so CalculatedVaue
        // is 0.7 and the method returns true.
        if (CalculatedVaue < maxValue)
        {
            NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("short_track_record"));
        }
        // Sets stopRec, which GetTrackTime reads in the slider call two lines down.
        StopTLRecord();
        GetComponent<AudioSource>().Stop();
        cutClip = SaveWav.TrimSilence(GetComponent<AudioSource>().clip, 0);
        sSlider.SetSizeMicrophone(GetTrackTime);
        return CalculatedVaue >= maxValue;
    }

    public AudioClip GetClip()
    {
        return cutClip;
    }

    /// <summary>
    /// Endpoints keep their shape; every inner point gets loud divided by its distance from the
    /// middle, with the sign flipped on even indices. Example with 11 points and loud 2: index 5
    /// (distance 0, raised to 1) is +2, index 4 is -2, index 3 is +1.
    /// </summary>
    IEnumerator coroToLinerender()
    {
        Vector3[] positions = new Vector3[renderWave.positionCount];
        renderWave.GetPositions(positions);
        while (isStarted)
        {
            int halfCount = positions.Length / 2;
            float loud = GetAveragedVolume() * grafSens;
            for (int i = 1; i < positions.Length - 1; i++)
            {
                if (halfCount > i)
                {
                    int distance = halfCount - i;
                    if (distance <= 0) distance = 1;
                    float height = loud / distance;
                    if (i % 2 == 0) height *= -1;
                    positions[i].y = height;
                }
                else
                {
                    int distance = i - halfCount;
                    if (distance <= 0) distance = 1;
                    float height = loud / distance;
                    if (i % 2 == 0) height *= -1;
                    positions[i].y = height;
                }
            }
            renderWave.SetPositions(positions);
            yield return new WaitForSeconds(step);
        }
        // Once recording stops, the wave is flattened to zero.
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i].y = 0;
        }
        renderWave.SetPositions(positions);
    }


    private void Update()
    {
        loudness = GetAveragedVolume() * sensitivity;

        // Needle angle is -100 times loudness, held at -180. Loudness 0.9 gives -90; loudness 2.5
        // would give -250 and is held at -180.
        arrow.DOLocalRotate(new Vector3(0, 0, ((-100 * loudness) >= -180) ? (-100 * loudness) : -180), mrd);



        if (isStarted)
        {
            if (loudness > maxValue)
            {
                CalculatedVaue = loudness;
            }

        }
    }

    /// <summary>
    /// Mean magnitude of 256 spectrum bins from channel 0; 0 when no AudioSource is found.
    /// </summary>
    public float GetAveragedVolume()
    { // используем функцию для получения громкости
        float[] data = new float[256];
        float sum = 0;

        if (GetComponent<AudioSource>() == null)
        {
            return 0;
        }

        GetComponent<AudioSource>().GetSpectrumData(data, 0, FFTWindow.Rectangular);
        foreach (float s in data)
        {
            sum += Mathf.Abs(s);
        }


        return sum / data.Length;
    }

    void StartTLRecord()
    {
        startRec = System.DateTime.Now;
        // A fresh list each take, so samples from an earlier recording never mix in.
        timeList = new List<TimeLine>();
        coroTLRec = StartCoroutine(coroTimeLine());
    }

    /// <summary>
    /// Seconds between start and stop, e.g. 2500 ms gives 2.5; only meaningful after StopTLRecord
    /// has set stopRec.
    /// </summary>
    public float GetTrackTime
    {
        get
        {
            System.TimeSpan tspn = stopRec - startRec;
            return (float)tspn.TotalMilliseconds / 1000;
        }
    }

    void StopTLRecord()
    {
        stopRec = System.DateTime.Now;
        if (coroTLRec != null)
        {
            StopCoroutine(coroTLRec);
        }
        tlGenerator.GenerateLT(timeList);
        tlGeneratorReverse.GenerateLT(timeList);
    }

    /// <summary>
    /// One sample per rendered frame, numbered from 0, scaled the same way as loudness; runs until
    /// StopTLRecord stops it.
    /// </summary>
    IEnumerator coroTimeLine()
    {
        int ind = 0;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            TimeLine TLTemp = new TimeLine();
            TLTemp.numeric = ind;
            TLTemp.dbValue = GetAveragedVolume() * sensitivity;
            timeList.Add(TLTemp);
            ind++;
        }
    }
}
