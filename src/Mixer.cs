/*
 * Keeps one persistent set of AudioMixers, one per voice effect, whose exposed parameters are
 * named "e" + index + one of Echo, Pitch, Dist, FL, Low. On the first launch (mixStat missing or
 * 0–2) Start copies each flagged parameter's value into PlayerPrefs and sets mixStat to 3. Later
 * reads treat those values as defaults. SetEffector recomputes many effects from one slider value,
 * ResetParams restores the stored defaults, and LinerySpeed and WaveSpeed tween a pitch over the
 * length of a clip. mGroup is indexed up to 30, and mixParametrs must have an entry for each
 * mixer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Mixer : MonoBehaviour
{
    public List<AudioMixer> mGroup;
    public Slider eventSlider;
    public List<float> startParametrs;
    public int choose;
    public static Mixer Instance;

    /// <summary>
    /// Effect indices whose Pitch parameter changes playback length; GEtPitch checks membership
    /// here.
    /// </summary>
    public List<int> needContainsRecalculate; // размеры которых надо перевычислить

    /// <summary>
    /// Per-mixer flags telling which of the five parameter names exist; the index matches mGroup.
    /// </summary>
    [SerializeField] public List<aMixGroupWarningHide> mixParametrs;
    public int DrinkedCjoose;
    public float DoScale = 1.05f;
    /// <summary>
    /// The first instance is kept and survives scene loads; any later copy destroys itself, so
    /// state set here persists across scenes.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            Application.targetFrameRate = 30;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        if (!PlayerPrefs.HasKey("mixStat") || PlayerPrefs.GetInt("mixStat") == 0 ||
            PlayerPrefs.GetInt("mixStat") == 1 || PlayerPrefs.GetInt("mixStat") == 2)
        {
            for (int i = 0; i < mGroup.Count; i++)
            {
                aMixGroupWarningHide flags = mixParametrs[i];
                
                if (flags.Echo)
                {
                    float value;
                    // GetFloat returns false when the mixer does not expose that name, and then
                    // nothing is stored.
                    bool stat = mGroup[i].GetFloat("e" + i + "Echo", out value);
                    if (stat)
                    {
                        PlayerPrefs.SetFloat("e" + i + "Echo", value);
                    }
                }
                
                if (flags.Pitch)
                {
                    float value;
                    bool stat = mGroup[i].GetFloat("e" + i + "Pitch", out value);
                    if (stat)
                    {
                        PlayerPrefs.SetFloat("e" + i + "Pitch", value);
                    }
                }
                
                if (flags.Dist)
                {
                    float value;
                    bool stat = mGroup[i].GetFloat("e" + i + "Dist", out value);
                    if (stat)
                    {
                        PlayerPrefs.SetFloat("e" + i + "Dist", value);
                    }
                }
                
                if (flags.FL)
                {
                    float value;
                    bool stat = mGroup[i].GetFloat("e" + i + "FL", out value);
                    if (stat)
                    {
                        PlayerPrefs.SetFloat("e" + i + "FL", value);
                    }
                }
                
                if (flags.Low)
                {
                    float value;
                    bool stat = mGroup[i].GetFloat("e" + i + "Low", out value);
                    if (stat)
                    {
                        PlayerPrefs.SetFloat("e" + i + "Low", value);
                    }
                }
            }
            // Marks the snapshot as taken so later launches keep the stored defaults.
            PlayerPrefs.SetInt("mixStat", 3);
        }
    }


    public void SetEffector(float sVal, int chooseVal)
    {
        choose = chooseVal;
        StartCoroutine(coroLoader(sVal));
    }

    /// <summary>
    /// Each value is linear in sVal. Example for e1Pitch: sVal 0 gives 1, sVal 1 gives 0.7.
    /// Yielding each bool result resumes the coroutine a frame later, so the updates are spread
    /// across frames. Mixers 8, 15, 16, 23 and 24 are left alone.
    /// </summary>
    IEnumerator coroLoader(float sVal)
    {
        float val = 1f - 0.3f * sVal;

        yield return mGroup[1].SetFloat("e1Pitch", val); // alien

        val = 0.7f - 0.3f * sVal;
        yield return mGroup[2].SetFloat("e2Pitch", val); // Chinese
        val = 0.7f - 0.3f * sVal;
        yield return mGroup[3].SetFloat("e3Pitch", val); // Claime
        val = 1.5f + 0.5f * sVal;
        yield return mGroup[4].SetFloat("e4Pitch", val); // Clown

        val = 1f + 0.4f * sVal;
        yield return mGroup[5].SetFloat("e5Pitch", val); // Dolphin

        // The only effect offset from its stored default rather than from a constant.
        val = PlayerPrefs.GetFloat("e6Dist") + 0.2f * sVal;
        yield return mGroup[6].SetFloat("e6Dist", val); // dwarf

        val = 1f - 0.3f * sVal;
        yield return mGroup[7].SetFloat("e7Pitch", val); // GhosT

        val = 1.3f + 0.5f * sVal;
        yield return mGroup[9].SetFloat("e9Pitch", val); // Kids

        val = 0.7f - 0.4f * sVal;
        yield return mGroup[10].SetFloat("e10Pitch", val); // drunk

        val = 1f + 0.4f * sVal;
        yield return mGroup[11].SetFloat("e11Pitch", val); // girl

        val = 1.4f + 0.4f * sVal;
        yield return mGroup[12].SetFloat("e12Pitch", val); // cat

        val = 0.8f + 0.2f * sVal;
        yield return mGroup[13].SetFloat("e13Dist", val); // Michael

        val = 4f - 3f * sVal;
        yield return mGroup[14].SetFloat("e14Low", val); // old


        val = 0.65f - 0.25f * sVal;
        yield return mGroup[17].SetFloat("e17Pitch", val); // Снеговик
        
        val = 1.4f + 0.3f * sVal;
        yield return mGroup[18].SetFloat("e18Pitch", val); // Insect
        
        val = 1f + 0.2f * sVal;
        yield return mGroup[19].SetFloat("e19Dist", val); // L

        val = 1f - 0.2f * sVal;
        yield return mGroup[20].SetFloat("e20Dist", val); // R

        val = 1f + 0.2f * sVal;
        yield return mGroup[21].SetFloat("e21Dist", val); // U

        val = 1f - 0.2f * sVal;
        yield return mGroup[22].SetFloat("e22Dist", val); // D
        val = 0.7f - 0.2f * sVal;
        yield return mGroup[25].SetFloat("e25Pitch", val); // hamster

        val = 10f + 5f * sVal;
        yield return mGroup[26].SetFloat("e26Pitch", val); // tremolo

        val = 4500f + 4000f * sVal;
        yield return mGroup[27].SetFloat("e27Pitch", val); // wateretfect

        val = 26f + 3f * sVal;
        yield return mGroup[28].SetFloat("e28Pitch", val); // timelaps

        val = 1.8f + 0.4f * sVal;
        yield return mGroup[29].SetFloat("e29Pitch", val); // Time Blend

        val = 1.2f + 0.3f * sVal;
        yield return mGroup[30].SetFloat("e30Pitch", val); // Epilator

        // Resizing the slider needs both controllers, so the method stops when there is no
        // MainController.
        if (MainController.instnance == null) yield break;
        MicrophoneInput.Instance.sSlider.SetCastomREcalculateSize();
    }

    /// <summary>
    /// For effects that change speed, returns the reciprocal of the current pitch, so pitch 0.7
    /// gives about 1.43 as a length factor; other effects return 1.
    /// </summary>
    public float GEtPitch()
    {
        if (needContainsRecalculate.Contains(MainController.instnance.SelectedChoose))// находим в массиве
        {
            float v = 0f;
            mGroup[MainController.instnance.SelectedChoose].GetFloat("e" + MainController.instnance.SelectedChoose + "Pitch", out v); // Если изменения происходили через микс
            return 1 / v;
        }
        return 1;
    }

    public void LinerySpeed(bool isUp, AudioSource asrc)
    {
        StartCoroutine(coroSpeed(asrc, isUp));
    }
    IEnumerator coroSpeed(AudioSource initedsrc, bool isUp)
    {
        if (isUp)
        {
            // Kills running tweens on this mixer after completing them, so their OnComplete resets
            // fire first.
            mGroup[19].DOKill(true);
            yield return mGroup[19].SetFloat("e19Pitch", 1f); // начальна яточка
            // Raises pitch from 1 to 1.5 over the clip's full length, e.g. 4 s for a 4-second
            // clip, then snaps back to 1.
            mGroup[19].DOSetFloat("e19Pitch", 1.5f, initedsrc.clip.length).OnComplete(() =>
            {
                mGroup[19].SetFloat("e19Pitch", 1f);
            });
        }
        else
        {
            mGroup[20].DOKill(true);
            yield return mGroup[20].SetFloat("e20Pitch", 1f); // начальна яточка
            mGroup[20].DOSetFloat("e20Pitch", 0.5f, initedsrc.clip.length).OnComplete(() =>
            {
                mGroup[20].SetFloat("e20Pitch", 1f);
            });
        }
    }

    public void WaveSpeed(bool isUp, AudioSource asrc)
    {
        StartCoroutine(coroWaveSpeed(asrc, isUp));
    }

    IEnumerator coroWaveSpeed(AudioSource initedsrc, bool isUp)
    {
        // Each of the four legs takes a quarter of the clip. With an 8-second clip, up runs
        // 1→1.5→0.5→1.5→1 at 2 s per leg.
        float mod = initedsrc.clip.length / 4;
        if (isUp)
        {
            // Unlike the other branches, this kills without completing, so an interrupted chain's
            // OnComplete steps do not run.
            mGroup[21].DOKill(false);
            yield return mGroup[21].SetFloat("e21Pitch", 1f); // начальна яточка
            mGroup[21].DOSetFloat("e21Pitch", 1.5f, mod).OnComplete(() =>
            {
                mGroup[21].DOSetFloat("e21Pitch", 0.5f, mod).OnComplete(() =>
                {
                    mGroup[21].DOSetFloat("e21Pitch", 1.5f, mod).OnComplete(() =>
                    {
                        mGroup[21].DOSetFloat("e21Pitch", 1f, mod);
                    });
                });
            });
        }
        else
        {
            mGroup[22].DOKill(true);

            yield return mGroup[22].SetFloat("e22Pitch", 1f); // начальна яточка
            // Mirror of the up path: 1→0.5→1.5→0.5→1.
            mGroup[22].DOSetFloat("e22Pitch", 0.5f, mod).OnComplete(() =>
            {
                mGroup[22].DOSetFloat("e22Pitch", 1.5f, mod).OnComplete(() =>
                {
                    mGroup[22].DOSetFloat("e22Pitch", 0.5f, mod).OnComplete(() =>
                    {
                        mGroup[22].DOSetFloat("e22Pitch", 1, mod);
                    });
                });
            });
        }
    }

    public void ResetParams()
    {
        StartCoroutine(coroReset());
    }
    /// <summary>
    /// Stops any update or reset in progress partway, leaving the mixers partly changed.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator coroReset()
    {
        // Waits one frame before restoring.
        yield return null;
        for (int i = 0; i < mGroup.Count; i++)
        {
            float val = 0;
            aMixGroupWarningHide flags = mixParametrs[i];
            // The current value is read first and passed as the PlayerPrefs fallback, so a
            // parameter with no stored default keeps its present value.
            if (flags.Echo)
                if (mGroup[i].GetFloat("e" + i + "Echo", out val))
                    yield return mGroup[i].SetFloat("e" + i + "Echo", PlayerPrefs.GetFloat("e" + i + "Echo", val));

            if (flags.Pitch)
                if (mGroup[i].GetFloat("e" + i + "Pitch", out val))
                    yield return mGroup[i].SetFloat("e" + i + "Pitch", PlayerPrefs.GetFloat("e" + i + "Pitch", val));

            if (flags.Dist)
                if (mGroup[i].GetFloat("e" + i + "Dist", out val))
                    yield return mGroup[i].SetFloat("e" + i + "Dist", PlayerPrefs.GetFloat("e" + i + "Dist", val));
            if (flags.FL)
                if (mGroup[i].GetFloat("e" + i + "FL", out val))
                    yield return mGroup[i].SetFloat("e" + i + "FL", PlayerPrefs.GetFloat("e" + i + "FL", val));
            if (flags.Low)
                if (mGroup[i].GetFloat("e" + i + "Low", out val))
                    yield return mGroup[i].SetFloat("e" + i + "Low", PlayerPrefs.GetFloat("e" + i + "Low", val));
        }
    }
}
