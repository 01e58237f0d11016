/*
 * Drives a voice-effects screen: it records a short microphone take, loads it into every effect
 * item of the game menu, and plays one item at a time while capturing the audio output to a WAV
 * file through SaveWavEffect. StopRecording acts as a toggle. The first call waits for a start
 * sound and then begins recording. The second call stops recording and wires each item's buttons,
 * reading each item's lock state from PlayerPrefs and writing it back. PlaySound opens a new file
 * and starts playback, a stop timer and any per-effect coroutines. OnAudioFilterRead, called by
 * Unity on the audio thread, appends blocks while isPlaying is set, and FinishSave writes the
 * header. The samples list is the lock object both threads share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class MainController : MonoBehaviour
{
    [Header("список закрытых элементов где true закрыто")]
    public List<bool> lockNumeric;
    /// <summary>
    /// The number of sprites sets how many "effectN" children StopRecording, PlaySound and Reset
    /// walk over, starting at effect0.
    /// </summary>
    public List<Sprite> soundSprites = new List<Sprite>();
    public GameObject audios;
    public MicrophoneInput microphone;
    /// <summary>
    /// Index of the item last passed to PlaySound, or -1 after Reset. Update and FinishSave rebuild
    /// the child name "effect" + choose from it.
    /// </summary>
    public int choose = -1;
    public Text time;

    /// <summary>
    /// Seconds into the current recording. Update advances it, and it returns to zero when
    /// recording starts and in Reset.
    /// </summary>
    float timer = 0;
    string curTime;
    public GameObject effect;
    /// <summary>
    /// Assigned in Start, so GetInstance returns null until this component's Start has run.
    /// </summary>
    public static MainController instnance;

    public static MainController GetInstance()
    {
        return instnance;
    }

    void Start()
    {
        // MainMenuControll.Awake sets this flag. Clearing every default lock makes StopRecording
        // treat each item as unlocked and store "False" for it.
        if (PlayerPrefs.GetInt("newupdate") > 0)
        {
            for (int i = 0; i < lockNumeric.Count; i++)
            {
                lockNumeric[i] = false;
            }
        }
        instnance = this;
        Reset();
        effectSlide.value = 0;
    }

    private void OnDisable()
    {
        // The Mixer singleton may already be gone during teardown, hence the null check.
        if (Mixer.Instance != null)
            Mixer.Instance.ResetParams();
    }
   public void setChoose(int ch)
    {
    }
    public string filePath;
    public bool isGlobalPlay;
    public Slider effectSlide;
    public int SelectedChoose;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GetComponent<ScreenController>().Back();
        }
        if (isRecording)
        {
            timer += Time.deltaTime;
            System.TimeSpan t = System.TimeSpan.FromSeconds(timer);
            // Only arguments 1 and 2 are used, so hours never show: a timer of 7.4 s gives
            // "00:07".
            curTime = string.Format("{1:00}:{2:00}",
                          t.Hours, t.Minutes, t.Seconds);
            time.text = curTime;

            // Caps a take at 10 seconds. StopRecording takes its stop branch here because
            // isRecording is still true.
            if (t.TotalSeconds >= 10)
            {
                StopRecording();
            }
        }
        if (isPlaying)
        {
            // Sized to the last block length seen by OnAudioFilterRead, which is 2048 before the
            // first callback.
            float[] samples = new float[currentSize];
            AudioListener.GetOutputData(samples, 0);

            // The save is closed only once the chosen item's source has stopped and the first
            // sample read back from the listener is not exactly zero.
            if (!SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + choose).GetComponent<AudioSource>().isPlaying)
            {
                if (samples[0] != 0)
                {
                    FinishSave();
                }
            }

        }
    }
    bool isRecording = false;
    public bool isPlaying;
    public Sprite buttonActive;
    public Sprite buttonNorm;
    #region save
    /// <summary>
    /// Ends a capture. It cancels the CoroStopWait timer, restores the play icon and clears both
    /// play flags. It then writes the WAV header with a frame count of samples.Count divided by the
    /// channel count, so 88200 floats in stereo give 44100 frames.
    /// </summary>
    void FinishSave()
    {
        if (forceCoro != null)
        {
            StopCoroutine(forceCoro);
            forceCoro = null;
        }
        SFun.getChildGameObject(SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + choose), "play").GetComponent<Image>().sprite = playSP;
        isPlaying = false;
        isGlobalPlay = false;

        // The sample rate comes from the SelectedChoose item's clip. Every item gets the same
        // microphone clip in StopRecording, so the rate matches the one being played.
        var asrc = SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + SelectedChoose).GetComponent<AudioSource>();
        Debug.Log("sample: " + currentSize + " " + currentChannels + " " + asrc.clip.frequency + " " + asrc.clip.channels + " samples " + samples.Count);
        // Holding the lock keeps the audio thread from appending between the header write and the
        // clear.
        lock (samples)
        {
            SaveWavEffect.WriteHeader(asrc.clip.frequency, currentChannels, (samples.Count / currentChannels));

            samples.Clear();
        }
    }

    IEnumerator coroAsync()
    {
        yield return new System.Threading.WaitHandleCannotBeOpenedException();
    }

    /// <summary>
    /// These three fields are written from the audio thread and read on the main thread.
    /// </summary>
    private int currentSize = 2048;
    private int currentChannels = 2;
    private System.Collections.Generic.List<float> samples = new System.Collections.Generic.List<float>();
      /// <summary>
      /// Unity passes an interleaved block and its channel count. The block's size and channel
      /// count are kept for Update and FinishSave. The data is collected only while isPlaying is
      /// set, both into the list (which is used just for its count) and into the open file.
      /// </summary>
      private void OnAudioFilterRead(float[] data, int channels)
    {
        
        currentSize = data.Length;
        currentChannels = channels;
        // The main thread takes the same lock before it closes or starts the file.
        lock (samples)
        if (isPlaying)
        {
            for (int i = 0; i < data.Length; i++)
            {
                samples.Add(data[i]);
            }
            SaveWavEffect.ConvertAndWrite(data);
        }
    }
    #endregion
    /// <summary>
    /// Handler for SoundController.EndSndStarter. It unsubscribes itself, so each start request
    /// begins exactly one recording.
    /// </summary>
    private void Instance_EndSndStarter()
    {
        isRecording = true;
        timer = 0;
        microphone.StartRecord();
        SFun.getChildGameObject(GetComponent<ScreenController>().recordMenu, "record").GetComponent<Image>().sprite = buttonActive;
        SoundController.Instance.EndSndStarter -= Instance_EndSndStarter;
    }
    
    /// <summary>
    /// Acts as a toggle. While idle it subscribes the handler and plays the "rec0" start sound, and
    /// the recording begins when that event fires. While recording it stops, and on success
    /// rebuilds the game menu around the new take.
    /// </summary>
    public void StopRecording()
    {
        if (!isRecording)
        {
            SoundController.Instance.EndSndStarter += Instance_EndSndStarter;
            SoundController.Instance.startCoro("rec0");
        }
        else
        {
            // Rebuilt in the loop below. SetSelectionStatus uses it to deselect every other item.
            temp_button_list.Clear();
            isRecording = false;
            bool rtn = microphone.StopRecord();
            SoundController.Instance.Play("rec1");
            SFun.getChildGameObject(GetComponent<ScreenController>().recordMenu, "record").GetComponent<Image>().sprite = buttonNorm;
            // A false result leaves the game screen unopened and the items unchanged.
            if (!rtn)
            {
                return;
            }
            Reset();
            StartCoroutine(GetComponent<ScreenController>().showScreen(Enums.ScreenState.GameScreen));
            effectSlide.value = 0;
            for (int i = 0; i < soundSprites.Count; i++)
            {
                var addedObject = SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + i);
                microphone.sSlider.ShareButton.gameObject.SetActive(false);
                SFun.getChildGameObject(addedObject, "play").GetComponent<Image>().sprite = stopSP;
                SFun.getChildGameObject(addedObject, "text").GetComponent<Text>().text = Localization.inst.GetString((i + 1) + "_call_name");
                SFun.getChildGameObject(addedObject, "image").GetComponent<Image>().sprite = soundSprites[i];
                if (i == 0)
                {
                    SelectedChoose = 0;
                    addedObject.GetComponent<effect_button>().SetSelected(true);
                }
                else
                {
                    addedObject.GetComponent<effect_button>().SetSelected(false);
                }
                // Every item gets the same recorded clip, and only the effect applied differs.
                addedObject.GetComponent<AudioSource>().clip = microphone.GetClip();
                // The for loop shares one i across iterations, so each listener captures its own
                // copy instead of the final value.
                int ii = i;
                bool isLock = false;
                if (lockNumeric[i])
                {
                    // A stored preference overrides the default lock, and "unlockall" == 1 clears
                    // it. Items whose default is false skip this check and are always unlocked.
                    isLock = PlayerPrefs.HasKey("button mumeric " + i) ? bool.Parse(PlayerPrefs.GetString("button mumeric " + i)) : lockNumeric[i];
                    if (PlayerPrefs.GetInt("unlockall") == 1)
                    {
                        isLock = false;
                    }
                }
                temp_button_list.Add(addedObject);
                // The result is written back, so the stored value is present on every later run.
                PlayerPrefs.SetString("button mumeric " + i, isLock.ToString());
                addedObject.GetComponent<effect_button>().setLockStatus(isLock);
                // Item 8 plays in reverse: its pitch is negative and it starts from the clip's
                // end.
                if (i == 8)
                {
                    addedObject.GetComponent<AudioSource>().pitch = -1;
                    addedObject.GetComponent<AudioSource>().time = addedObject.GetComponent<AudioSource>().clip.length;
                }
                addedObject.GetComponent<Button>().onClick.RemoveAllListeners();
                // isLock is captured when the listener is wired. Unlock replaces these listeners
                // rather than changing the captured value.
                addedObject.GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (isLock)
                    {
                        popup.inst.Init(ii, addedObject);
                    }
                    else
                    {
                        // The item body passes force = true, which restarts playback. The play
                        // button passes false, so a second press while playing goes to the stop
                        // branch.
                        PlayStop(ii, true); // playind sounds
                    }
                });
                SFun.getChildGameObject(addedObject, "play").GetComponent<Button>().onClick.RemoveAllListeners();
                SFun.getChildGameObject(addedObject, "play").GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (isLock)
                    {
                        popup.inst.Init(ii, addedObject);
                    }
                    else
                    {
                        PlayStop(ii, false); // playind sounds
                    }
                });
                SFun.getChildGameObject(addedObject, "save").GetComponent<Button>().onClick.RemoveAllListeners();
                SFun.getChildGameObject(addedObject, "save").GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundController.Instance.Play("click");
                    if (isLock)
                    {
                        popup.inst.Init(ii, addedObject);
                    }
                    else
                    {
                        Share();
                    }
                });
            }
        }
    }
    /// <summary>
    /// Runs only when storage permission allows. It marks the item selected before starting or
    /// stopping it.
    /// </summary>
    public void PlayStop(int ch, bool force = false)
    {
        if (!permitedPlayStop(ch))
            return;

        SetSelectionStatus(ch);
        PlaySound(ch, force);
    }

    /// <summary>
    /// Returns true only when permission is already granted. Otherwise it requests permission and
    /// returns false, and a grant later retries PlayStop with force set.
    /// </summary>
    private bool permitedPlayStop(int ch)
    {
        if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
            return true;

        bool rtn = false;
        UniAndroidPermission.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE,
            () => { PlayStop(ch, true); },
            () => { rtn = false; });

        return rtn;
    }

    /// <summary>
    /// Selects the given item, deselects every other item in temp_button_list, and asks the slider
    /// to recalculate.
    /// </summary>
    public void SetSelectionStatus(int index)
    {
        if (SelectedChoose != index)
        {
            SelectedChoose = index;
        }
        var addedObject = SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + index);
        addedObject.GetComponent<effect_button>().SetSelected(true);
        foreach (var i in temp_button_list.Where(t => t != addedObject))
        {
            i.GetComponent<effect_button>().SetSelected(false);
        }
        microphone.sSlider.SetCastomREcalculateSize();
    }
    public List<GameObject> temp_button_list = new List<GameObject>();
    /// <summary>
    /// These three setters act on selected_objects and do nothing while it is unset.
    /// </summary>
    public void SetPitch(float value)
    {
        if (selected_objects == null)
            return;
        selected_objects.pitch = value;
    }
    public void setEcho(float value)
    {
        if (selected_objects == null)
            return;
        selected_objects.dopplerLevel = value;
        // Random.Range with int arguments excludes the maximum, so spread lands between 0 and 359
        // on each call.
        selected_objects.spread = UnityEngine.Random.Range(0, 360);
    }

    public void setReverb(float value)
    {
        if (selected_objects == null)
            return;
        selected_objects.reverbZoneMix = value;
    }
    public AudioSource selected_objects;

    public List<slider_changer> sl_list;
    public RectTransform noda_settings;
    public float end_noda_position = 850;
    public Sprite openSP;
    public Sprite closeSP;
    public Image image_open;

    public Text desription_open_text;
    bool sOpen = false;
    public Sprite playSP;
    public Sprite stopSP;

    bool mute = false;
    IEnumerator muteCor;
    private Coroutine forceCoro;
    private IEnumerator coroRepeatPartValuer;
    private IEnumerator coroChangePositionValuer;

    /// <summary>
    /// repeatTime is the mute toggle period for items 15 and 17. repeatCount is the loop count in
    /// coroRepeatPart, and changerCount divides the clip in coroChangePosition.
    /// </summary>
    public float repeatTime = 0.15f;
    public float repeatCount = 3;
    public float changerCount = 5;
    /// <summary>
    /// For a value of 0.5, repeatTime becomes 0.1 (only while item 15 or 17 is selected),
    /// repeatCount 4 and changerCount 6. Any playback in progress is stopped so the next play uses
    /// the new values.
    /// </summary>
    public void SetSliderEffect(float value)
    {
        if (SelectedChoose == 15 || SelectedChoose == 17)
        {
            repeatTime = 0.15f - 0.1f * value;
        }
        repeatCount = 3 + 2 * value;
        changerCount = 5 + 2 * value;
        Mixer.Instance.SetEffector(value, SelectedChoose);
        if (isGlobalPlay)
        {
            ForceStop();
        }
    }
    /// <summary>
    /// Stores the item as unlocked and rewires its three buttons without the lock check. obj is the
    /// item object whose listeners are replaced.
    /// </summary>
    public void Unlock(int ind , GameObject obj)
    {
        PlayerPrefs.SetString("button mumeric " + ind, false.ToString());
        var addedObject = SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + ind);
        addedObject.GetComponent<effect_button>().setLockStatus(false);
        obj.GetComponent<Button>().onClick.RemoveAllListeners();
        obj.GetComponent<Button>().onClick.AddListener(() =>
        {
            PlayStop(ind,true); // playind sounds
        });
        SFun.getChildGameObject(obj, "play").GetComponent<Button>().onClick.RemoveAllListeners();
        SFun.getChildGameObject(obj, "play").GetComponent<Button>().onClick.AddListener(() =>
        {
            PlayStop(ind,false); // playind sounds
        });
        SFun.getChildGameObject(obj, "save").GetComponent<Button>().onClick.RemoveAllListeners();
        SFun.getChildGameObject(obj, "save").GetComponent<Button>().onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            Share();
        });
    }
    /// <summary>
    /// Flips mute every repeatTime seconds and restarts itself while the source plays. When
    /// playback has ended it leaves the source unmuted.
    /// </summary>
    IEnumerator muteNum(int ch)
    {
        yield return new WaitForSeconds(repeatTime);
        if (mute)
        {
            mute = false;
            SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + ch).GetComponent<AudioSource>().mute = false;
        }
        else
        {
            mute = true;
            SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + ch).GetComponent<AudioSource>().mute = true;
        }
        if (SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + ch).GetComponent<AudioSource>().isPlaying)
        {
            muteCor = muteNum(ch);
            StartCoroutine(muteCor);
        }
        else
        {
            mute = false;
            SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + ch).GetComponent<AudioSource>().mute = false;
        }
    }

    /// <summary>
    /// Stops every playing source in the game menu and closes the save; with nothing playing and
    /// no take open it does nothing, so the file is not finalised twice.
    /// </summary>
    public void ForceStop()
    {
        // Gathers every source in the game menu that is currently playing, whichever item it
        // belongs to.
        List<AudioSource> sources = GetComponent<ScreenController>().gameMenu.GetComponentsInChildren<AudioSource>().Where(t => t.isPlaying).ToList();
        if (sources.Count > 0 || isPlaying)
        {
            foreach (var i in sources)
            {
                i.Stop();
                if (i.GetComponent<AudioReverbFilter>())
                {
                    i.GetComponent<AudioReverbFilter>().enabled = false;
                }
            }
            Debug.Log("forece stop ");
            isGlobalPlay = false;
            FinishSave();
        }
    }
    /// <summary>
    /// Starts the chosen item when forcePlay is set or nothing is playing. Otherwise it stops that
    /// item and closes the save.
    /// </summary>
    public void PlaySound(int ch , bool forcePlay = false)
    {
        choose = ch;
        if (forcePlay || !isPlaying)
        {
            // The file is reset, created and armed under the lock, so the audio thread never
            // writes into a file that is half set up.
            lock (samples)
            {
                SaveWavEffect.Reset();
                SaveWavEffect.CreateFile();
                samples.Clear();
                isPlaying = true;
            }
            // Every item's source is stopped first, so only the chosen one feeds the capture.
            for (int i = 0; i < soundSprites.Count; i++)
            {
                var addedObject = SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + i);
                SFun.getChildGameObject(addedObject, "play").GetComponent<Image>().sprite = stopSP;
                sizeSlider.Instance.ShareButton.gameObject.SetActive(false);
                if (addedObject.GetComponent<AudioSource>().isPlaying)
                {
                    addedObject.GetComponent<AudioSource>().Stop();
                }
            }
            // Items 19 and 20 use LinerySpeed, and 21 and 22 use WaveSpeed. The boolean argument
            // is true for the lower index of each pair.
            if (choose > 18 && choose < 21)
            {
                Mixer.Instance.LinerySpeed(choose == 19, SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + choose).GetComponent<AudioSource>());
            }
            if (choose > 20 && choose < 23)
            {
                Mixer.Instance.WaveSpeed(choose == 21, SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + choose).GetComponent<AudioSource>());
            }

            var asrc = SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + choose).GetComponent<AudioSource>();

            // Playback starts at the slider's StartSound. For reversed item 8 it is taken from the
            // end: a 6 s clip with start 1 begins at 5.
            asrc.time = sizeSlider.Instance.StartSound;
            if (choose == 8)
            {
                asrc.time = asrc.clip.length - asrc.time;
            }
            asrc.Play();
            if (forceCoro != null)
            {
                StopCoroutine(forceCoro);
                forceCoro = null;
            }

            // Any earlier timer is cancelled above, so exactly one CoroStopWait ends this
            // playback.
            forceCoro = StartCoroutine(CoroStopWait());
            isGlobalPlay = true;
            // Item 23 jumps around the clip and item 24 repeats a section. Both earlier coroutines
            // are stopped so they cannot move this source.
            if (choose > 22 && choose < 25)
            {
                if (coroChangePositionValuer != null)
                    StopCoroutine(coroChangePositionValuer);

                if (coroRepeatPartValuer != null)
                    StopCoroutine(coroRepeatPartValuer);

                if (choose == 23)
                {
                    coroChangePositionValuer = coroChangePosition(asrc);
                    StartCoroutine(coroChangePositionValuer);
                }
                else
                {
                    coroRepeatPartValuer = coroRepeatPart(asrc);
                    StartCoroutine(coroRepeatPartValuer);
                }
            }
            if (SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + choose).GetComponent<AudioReverbFilter>())
            {
                SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + choose).GetComponent<AudioReverbFilter>().enabled = true;
            }
            // Items 15 and 17 get the mute stutter, and any running stutter is stopped first.
            if (choose == 17 || choose == 15)
            {
                if (muteCor != null)
                    StopCoroutine(muteCor);
                muteCor = muteNum(choose);
                StartCoroutine(muteCor);
            }
        }
        else
        {
            var asrc = SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + choose).GetComponent<AudioSource>();
            if (asrc.isPlaying)
            {
                asrc.Stop();
            }
            isGlobalPlay = false;
            if (forceCoro != null)
            {
                StopCoroutine(forceCoro);
                forceCoro = null;
            }
            if (asrc.GetComponent<AudioReverbFilter>())
            {
                asrc.GetComponent<AudioReverbFilter>().enabled = false;
            }

            // Closes the file even if the source had already stopped.
            FinishSave();
        }
    }
    /// <summary>
    /// Scales the selected span by the mixer's pitch value: StartSound 1, StopSound 4 and pitch 0.5
    /// wait 1.5 s before ForceStop.
    /// </summary>
    IEnumerator CoroStopWait()
    {
        float endtime = ((sizeSlider.Instance.StopSound - sizeSlider.Instance.StartSound) * Mixer.Instance.GEtPitch());

        Debug.Log("start " + sizeSlider.Instance.StartSound + " stop " + sizeSlider.Instance.StopSound 
            + " debuf " + Mixer.Instance.GEtPitch()+" ended valuer "+ endtime);
        yield return new WaitForSeconds(endtime);
        ForceStop();
    }


    /// <summary>
    /// Jumps to the clip's midpoint and waits a quarter length, which plays the third quarter once
    /// per loop, then stops. An 8 s clip with repeatCount 4.2 plays the 4–6 s part four times.
    /// </summary>
    IEnumerator coroRepeatPart(AudioSource asrc)
    {
        float stepKey = asrc.clip.length / 4;
        for (int i = 0; i < (int)repeatCount; i++)
        {
            if (!asrc.isPlaying)
                yield break;
            asrc.time = stepKey * 2;
            yield return new WaitForSeconds(stepKey);
        }

        if (!asrc.isPlaying)
            yield break;

        asrc.Stop();
    }

    /// <summary>
    /// Waits one frame, then after each step of length divided by changerCount jumps to steps 0, 3,
    /// 2 and 4, then stops. A 10 s clip with changerCount 5 jumps to 0, 6, 4 and 8 s.
    /// </summary>
    IEnumerator coroChangePosition(AudioSource src)
    {
        yield return null;
        float lngth = src.clip.length;
        float step = lngth / changerCount;

        yield return new WaitForSeconds(step);
        if (!src.isPlaying)
            yield break;
        src.time = step * 0;
        yield return new WaitForSeconds(step);
        if (!src.isPlaying)
            yield break;
        src.time = step * 3;
        yield return new WaitForSeconds(step);
        if (!src.isPlaying)
            yield break;
        src.time = step * 2;
        yield return new WaitForSeconds(step);
        if (!src.isPlaying)
            yield break;
        src.time = step * 4;
        yield return new WaitForSeconds(step);
        if (!src.isPlaying)
            yield break;
        src.Stop();
    }
    /// <summary>
    /// Shares localized text together with the saved WAV path. The share waits for the end of the
    /// frame.
    /// </summary>
    public void Share()
    {
        StartCoroutine(ShareWait());
    }

    IEnumerator ShareWait()
    {
        yield return new WaitForEndOfFrame();
        string url = "#norrirelapps https://link.example/app";
        var st = LanguageController.shareS[LanguageController.langNum] + " " + url;
        global::Share.Instance.OnShareTextWithAudio(st, SaveWavEffect.GetFilePath());
    }
    /// <summary>
    /// Returns the screen to idle: it stops and un-reverbs every item, clears the record and play
    /// state, and resets the WAV writer under the lock.
    /// </summary>
    public void Reset()
    {

        SFun.getChildGameObject(GetComponent<ScreenController>().recordMenu, "record").GetComponent<Image>().sprite = buttonNorm;

        isRecording = false;
        timer = 0;
        mute = false;
        time.text = "00:00";
        choose = -1;
        isPlaying = false;
        lock (samples)
            SaveWavEffect.Reset();
        isGlobalPlay = false;
        for (int i = 0; i < soundSprites.Count; i++)
        {
            var addedObject = SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + i);
            if (addedObject.GetComponent<AudioSource>().isPlaying)
            {
                addedObject.GetComponent<AudioSource>().Stop();
            }
            if (addedObject.GetComponent<AudioReverbFilter>())
            {
                addedObject.GetComponent<AudioReverbFilter>().enabled = false;
            }
        }
        // Both stutter items are unmuted, whatever state the stopped coroutine left.
        SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + 17).GetComponent<AudioSource>().mute = false;
        SFun.getChildGameObject(GetComponent<ScreenController>().gameMenu, "effect" + 15).GetComponent<AudioSource>().mute = false;
        // Stops the mute and position-jump coroutines when they exist.
        if (muteCor != null)
        {
            StopCoroutine(muteCor);
        }
        if (coroChangePositionValuer != null)
        {
            StopCoroutine(coroChangePositionValuer);
        }
    }
}
