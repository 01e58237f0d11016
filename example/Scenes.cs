// The three scenes as the engine would load them from the build: 0 splash, 1 "Start" (the menu),
// 2 the game. Each is built out of GameObjects and the app's components, with the inspector values
// set. Art and sound clips are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scenes are rebuilt from these builders on each load, so every field a component reads in its
/// Awake or Start has to be assigned here before the builder returns.
/// </summary>
public static class Scenes
{
    // The mixer parameters each effect's AudioMixer exposes, with their values.
    static readonly string[] exposed = {
        "", "Pitch 1", "Pitch 0.7", "Pitch 0.7", "Pitch 1.5", "Pitch 1", "Dist 0.5", "Pitch 1", "", "Pitch 1.3",
        "Pitch 0.7", "Pitch 1", "Pitch 1.4", "Dist 0.8", "Low 4", "", "", "Pitch 0.65", "Pitch 1.4", "Dist 1 Pitch 1",
        "Dist 1 Pitch 1", "Dist 1 Pitch 1", "Dist 1 Pitch 1", "", "", "Pitch 0.7", "Pitch 10", "Pitch 4500", "Pitch 26", "Pitch 1.8",
        "Pitch 1.2" };

    /// <summary>
    /// The name "Start" given here is the one ScreenController.Back passes to
    /// SceneManager.LoadScene to get back to the menu.
    /// </summary>
    public static void Register()
    {
        // The density is set before any scene is built, so scripts read a nonzero value instead of
        // the stub's 0.
        Screen.dpi = 420;
        Engine.AddScene(0, "Splash", Splash);
        Engine.AddScene(1, "Start", Menu);
        Engine.AddScene(2, "Game", Game);
    }

    static void Splash()
    {
        Obj("Loading", null).AddComponent<MyLoading>();
        // The three components share one GameObject, so each can reach the others through
        // GetComponent.
        var node = Obj("RewardNode", null);
        node.AddComponent<Constant>();
        node.AddComponent<RewardNode>();
        node.AddComponent<NativeFeatues>();
    }

    static void Menu()
    {
        var canvas = Obj("Canvas", null);
        var bg = Obj("Background", canvas);
        var menu = canvas.AddComponent<MainMenuControll>();
        // Tap with a key also adds a child label whose L18n key is that string, so these three
        // buttons carry localized captions.
        menu._Do = Tap("Play", canvas, "play");
        menu._More = Tap("More", canvas, "mg");
        menu._PrivPolice = Tap("PrivPolice", canvas, "PrivPolice");
        menu.moving_bg = (RectTransform)bg.transform;
        var title = Label("Title", canvas, "Voice Changer");
        ((RectTransform)title.transform).rect = new Rect(0, 0, 600, 80);
        title.gameObject.AddComponent<LocalizeText>().text_ru = "Изменить NEWLINE голос";
        title.gameObject.AddComponent<FontFitter>();
        var logo = Obj("Logo", canvas);
        logo.AddComponent<Image>().sprite = Blank("logo");
        logo.AddComponent<ImageLocalizer>().russian = Blank("logo_ru");
        // Menu and Game each build their own SoundController; its Awake sets
        // SoundController.Instance, so the instance always belongs to the scene loaded last.
        Sounds();
        var es = Obj("EventSystem", null);
        es.AddComponent<EventSystem>();
        es.AddComponent<DragCorrector>();
    }

    static void Game()
    {
        var canvas = Obj("Canvas", null);
        var main = Obj("Main", null);
        var mc = main.AddComponent<MainController>();
        var sc = main.AddComponent<ScreenController>();
        // The listener sits on the same object as MainController and ScreenController, so the
        // stub's mixer sends each mixed block to their OnAudioFilterRead.
        main.AddComponent<AudioListener>();

        var rec = Obj("RecordMenu", canvas);
        var recordButton = Tap("record", rec, null);
        var time = Label("Time", rec, "00:00");
        var needle = Obj("Needle", rec);
        var wave = Obj("Wave", rec).AddComponent<LineRenderer>();
        // The waveform starts as 9 points at x from -4 to 4, all at y 0.
        wave.positionCount = 9;
        for (int i = 0; i < 9; i++) wave.SetPosition(i, new Vector3(i - 4, 0, 0));
        var tl = Obj("TimeLine", rec);
        tl.AddComponent<LineRenderer>();
        var tlReverse = Obj("TimeLineReverse", rec);
        tlReverse.AddComponent<LineRenderer>();

        var micObj = Obj("Microphone", canvas);
        micObj.AddComponent<AudioSource>();
        var mic = micObj.AddComponent<MicrophoneInput>();
        mic.recordButton = recordButton;
        mic.maxValue = 0.1f;
        mic.renderWave = wave;
        mic.step = 0.05f;
        mic.grafSens = 10;
        mic.mrd = 0.1f;
        mic.arrow = (RectTransform)needle.transform;
        mic.tlGenerator = tl.AddComponent<LineGeneration>();
        mic.tlGeneratorReverse = tlReverse.AddComponent<LineGeneration>();
        // The reverse generator differs from the other only in isDown.
        mic.tlGeneratorReverse.isDown = true;

        var menu = Obj("GameMenu", canvas);
        // 31 effects, effect0 to effect30, each with the same child layout: play, text, image,
        // save and lock.
        for (int i = 0; i < 31; i++)
        {
            var e = Obj("effect" + i, menu);
            e.AddComponent<AudioSource>();
            e.AddComponent<Button>();
            e.AddComponent<Image>();
            // Only effects 1, 11 and 16 get a reverb filter, and it is added disabled.
            if (i == 1 || i == 11 || i == 16) e.AddComponent<AudioReverbFilter>().enabled = false;
            var eb = e.AddComponent<effect_button>();
            // A null key gives the play and save buttons an image but no label.
            Tap("play", e, null);
            Label("text", e, "");
            Obj("image", e).AddComponent<Image>();
            Tap("save", e, null);
            eb.lock_object = Obj("lock", e);
            eb.lock_object.AddComponent<Image>().sprite = Blank("lock");
        }
        var strength = Obj("Strength", menu).AddComponent<Slider>();
        // The strength slider reports its value to MainController.SetSliderEffect whenever it
        // changes.
        strength.onValueChanged.AddListener(mc.SetSliderEffect);
        var size = Obj("SizeSlider", menu);
        var ss = size.AddComponent<sizeSlider>();
        ss.startSlider = Obj("Start", size).AddComponent<Slider>();
        ss.stopSlider = Obj("Stop", size).AddComponent<Slider>();
        ss.sizeText = Label("Text", size, "00:00");
        ss.ShareButton = Tap("Share", size, "share");
        mic.sSlider = ss;
        // The effect menu starts hidden. GameObject.Find ignores inactive objects, so typed clicks
        // on effects fail until ScreenController shows the menu.
        menu.SetActive(false);

        // Effects 26 to 30 come out true and 0 to 25 false, so five effects start locked.
        mc.lockNumeric = Enumerable.Range(0, 31).Select(i => i >= 26).ToList();
        mc.soundSprites = Enumerable.Range(0, 31).Select(i => Blank("sound" + i)).ToList();
        mc.microphone = mic;
        mc.time = time;
        mc.effectSlide = strength;
        mc.buttonActive = Blank("record_active");
        mc.buttonNorm = Blank("record");
        mc.playSP = Blank("play");
        mc.stopSP = Blank("stop");
        mc.sl_list = new List<slider_changer>();
        sc.recordMenu = rec;
        sc.gameMenu = menu;

        var pop = Obj("Popup", canvas);
        var p = pop.AddComponent<popup>();
        var panel = Obj("Panel", pop);
        panel.AddComponent<Image>();
        p.StatObj = panel;
        p.bg_ = panel;
        p.do_ = Tap("do", panel, "do");
        p.close_ = Tap("close", panel, "close_t");
        p.DescriptionText = Label("Text", panel, "");
        p.DescriptionText.gameObject.AddComponent<L18n>().key = "ShowAdDesc";
        // The popup's panel stays hidden until popup activates it.
        panel.SetActive(false);

        // This scene has two objects named Canvas. The reward canvas sits under InGameManager, so
        // a lookup by the bare name can land on either one.
        var rewardCanvas = Obj("Canvas", Obj("InGameManager", null));
        var reward = rewardCanvas.AddComponent<MyReward>();
        reward.lockall = Obj("Lock", rewardCanvas);
        reward.lockall.AddComponent<Image>().sprite = Blank("lockall");
        // The UnlockAll button has no key, so it has no label. Clicking it calls
        // MyReward.lockAllBuy.
        Tap("UnlockAll", rewardCanvas, null).onClick.AddListener(reward.lockAllBuy);

        var mixer = Obj("Mixer", null).AddComponent<Mixer>();
        mixer.mGroup = new List<AudioMixer>();
        mixer.mixParametrs = new List<aMixGroupWarningHide>();
        for (int i = 0; i < exposed.Length; i++)
        {
            var m = new AudioMixer { name = "e" + i };
            // RemoveEmptyEntries turns an empty entry into zero words, so its mixer exposes
            // nothing and all three flags end up false.
            string[] w = exposed[i].Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < w.Length; j += 2)
                m.exposed["e" + i + w[j]] = float.Parse(w[j + 1], System.Globalization.CultureInfo.InvariantCulture);
            mixer.mGroup.Add(m);
            mixer.mixParametrs.Add(new aMixGroupWarningHide { index = i, Pitch = w.Contains("Pitch"), Dist = w.Contains("Dist"), Low = w.Contains("Low") });
        }
        mixer.needContainsRecalculate = new List<int> { 4, 9, 12, 18 };

        Sounds();
        Obj("LanguageController", null).AddComponent<LanguageController>();
    }

    static void Sounds()
    {
        var g = Obj("SoundController", null);
        g.AddComponent<AudioSource>();
        // SoundController.Play finds its clip by name, so these names must match what it is asked
        // for. At 44100 Hz, "click" lasts 4410 samples and each "rec" clip lasts 22050.
        g.AddComponent<SoundController>().clips = new List<AudioClip> { Silence("click", 0.1f), Silence("rec0", 0.5f), Silence("rec1", 0.5f) };
    }

    static GameObject Obj(string name, GameObject parent)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the scene root.
        if (parent) g.transform.SetParent(parent.transform);
        return g;
    }

    // A button with its image and, given a key, an L18n label.
    static Button Tap(string name, GameObject parent, string key)
    {
        var g = Obj(name, parent);
        // The button's sprite is named after the button, which lets Typist's show command identify
        // it.
        g.AddComponent<Image>().sprite = Blank(name);
        if (key != null) Label("Label", g, "").gameObject.AddComponent<L18n>().key = key;
        return g.AddComponent<Button>();
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Sprite Blank(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// A mono clip at 44100 Hz with seconds times 44100 samples, truncated to a whole number; its
    /// data is all zeros.
    /// </summary>
    static AudioClip Silence(string name, float seconds) { return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false); }
}
