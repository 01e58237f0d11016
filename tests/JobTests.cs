// One test for each thing a user does, run from the example's start as a user would.
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class JobTests : AppTest
{
    [Fact]
    public void Splash_loads_the_menu_after_one_second()
    {
        Engine.Boot(0);
        // The menu must not exist at 0.7 s and must exist by 1.2 s, which brackets the one-second
        // splash.
        Run("wait 0.7");
        Assert.Null(GameObject.Find("Canvas/Play"));
        Run("wait 0.5");
        Assert.NotNull(GameObject.Find("Canvas/Play"));
        Assert.NotNull(GameObject.Find("RewardNode"));
    }

    [Fact]
    public void Menu_opens_urls_moves_the_background_keeps_awake_and_quits()
    {
        // A stored session time marks an install that ran before, so this boot must raise
        // newupdate.
        PlayerPrefs.SetString("unity.player_session_elapsed_time", "120");
        Engine.Boot(1);
        Get<MainMenuControll>("Canvas").time = 0.5f;
        Run("wait 0.01", "click Canvas/More", "click Canvas/PrivPolice", "wait 0.5");
        Assert.Contains("Application.OpenURL market://search?q=pub:NorriRel+Apps", output.ToString());
        Assert.Contains("Application.OpenURL https://privacy.example/policy", output.ToString());
        // With the menu's time set to 0.5 s, the background is still off to the right here and
        // must come in under 600 within the next half second.
        Assert.True(Get<RectTransform>("Canvas/Background").localPosition.x > 1000);
        Run("wait 0.5");
        Assert.True(Get<RectTransform>("Canvas/Background").localPosition.x < 600);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(1, PlayerPrefs.GetInt("newupdate"));
        Assert.Equal(1, PlayerPrefs.GetInt("firststart"));
        Run("key Escape", "wait 0.1");
        Assert.Contains("Application.Quit", output.ToString());
        // A second boot checks that Play loads the main scene.
        Engine.Boot(1);
        Run("wait 0.01", "click Canvas/Play", "wait 0.1");
        Assert.NotNull(GameObject.Find("Main"));
    }

    [Fact]
    public void Record_shows_time_needle_and_wave_then_the_grid()
    {
        ToGame();
        // Recording starts only after the permission answer, so 1.8 s of waiting gives a timer of
        // 00:01 and a clip of 1.1 to 1.6 s.
        Run("click Canvas/RecordMenu/record", "wait 1.8");
        Assert.Contains("Permission asked: RECORD_AUDIO granted", output.ToString());
        Assert.Equal("00:01", Get<Text>("Canvas/RecordMenu/Time").text);
        Assert.Equal("record_active", Get<Image>("Canvas/RecordMenu/record").sprite.name);
        Assert.True(Get<RectTransform>("Canvas/RecordMenu/Needle").localEulerAngles.z < -10);
        Assert.NotEqual(0, Get<LineRenderer>("Canvas/RecordMenu/Wave").GetPosition(4).y);
        Run("click Canvas/RecordMenu/record", "wait 0.1");
        Assert.True(Active("Canvas/GameMenu"));
        Assert.False(Active("Canvas/RecordMenu"));
        Assert.InRange(MicrophoneInput.Instance.GetClip().length, 1.1f, 1.6f);
        Assert.True(Get<LineRenderer>("Canvas/RecordMenu/TimeLine").positionCount > 3 * 20);
    }

    [Fact]
    public void Grid_names_31_effects_selects_the_first_and_locks_from_lockNumeric()
    {
        ToGame();
        Record();
        // Unknown keys localise to "parse error", so all 31 names must be real and different.
        var names = Enumerable.Range(0, 31).Select(i => Get<Text>("Canvas/GameMenu/effect" + i + "/text").text).ToList();
        Assert.Equal("普通", names[0]);
        Assert.Equal(31, names.Distinct().Count(n => n != "parse error"));
        Assert.Equal(1f, Get<Image>("Canvas/GameMenu/effect0").color.a);
        Assert.True(Get<Image>("Canvas/GameMenu/effect1").color.a < 0.01f);
        // Effects 26 to 30 start locked on a fresh install.
        for (int i = 0; i < 31; i++) Assert.Equal(i >= 26, Active("Canvas/GameMenu/effect" + i + "/lock"));
    }

    [Fact]
    public void Play_asks_storage_selects_and_ends_after_the_trim_range()
    {
        ToGame();
        Record();
        // With the start handle at half, play begins partway into the take, so 0.2 s later its
        // time lies between 0.6 and 0.9.
        Run("slide Canvas/GameMenu/SizeSlider/Start 0.5", "click Canvas/GameMenu/effect3/play", "wait 0.2");
        Assert.Contains("Permission asked: WRITE_EXTERNAL_STORAGE granted", output.ToString());
        var src = Get<AudioSource>("Canvas/GameMenu/effect3");
        Assert.True(src.isPlaying);
        Assert.InRange(src.time, 0.6f, 0.9f);
        Assert.Equal(3, MainController.instnance.SelectedChoose);
        Assert.True(Get<Image>("Canvas/GameMenu/effect0").color.a < 0.01f);
        // A further 1.2 s passes the end of the trimmed range, so both the source and the
        // controller must have stopped.
        Run("wait 1.2");
        Assert.False(src.isPlaying);
        Assert.False(MainController.instnance.isPlaying);
    }

    [Fact]
    public void Save_streams_the_take_and_writes_its_header_at_the_end()
    {
        ToGame();
        Record();
        // Tapping the effect itself while its take plays starts the take and its count anew.
        Run("click Canvas/GameMenu/effect0/play", "wait 0.5", "click Canvas/GameMenu/effect0", "wait 2");
        var wav = ReadWav(SaveWavEffect.GetFilePath());
        Assert.Equal(44100, wav.hz);
        Assert.Equal(2, wav.channels);
        // Stereo at 4 bytes a frame is 16-bit, and the RIFF size counts the 44-byte header less
        // its first 8 bytes: one second gives 176400 and 176436.
        Assert.Equal(wav.left.Length * 4, wav.dataSize);
        Assert.Equal(36 + wav.dataSize, wav.riffSize);
        int frames = MicrophoneInput.Instance.GetClip().samples;
        // The written frames may differ from the clip by up to three 1024-frame blocks either way.
        Assert.InRange(wav.left.Length, frames - 3 * 1024, frames + 3 * 1024);

        // A take whose voice ends in a pause and a click ends too, on the stop timer.
        Run("key Escape", "wait 0.1");
        Record(3);
        Run("click Canvas/GameMenu/effect0/play", "wait 4");
        Assert.False(MainController.instnance.isPlaying);
        wav = ReadWav(SaveWavEffect.GetFilePath());
        Assert.Equal(wav.left.Length * 4, wav.dataSize);
    }

    [Fact]
    public void Share_sends_the_language_text_with_the_wav()
    {
        ToGame();
        Record();
        Run("click Canvas/GameMenu/effect0/play", "wait 2", "click Canvas/GameMenu/effect0/save", "wait 0.1");
        // The share line carries the language text and then the file path, each followed by " | ".
        Assert.Contains("Share: Change your voice in app Change Voice Joke #norrirelapps https://link.example/app | "
            + SaveWavEffect.GetFilePath() + " | ", output.ToString());
    }

    [Fact]
    public void Strength_slider_sets_mixer_and_counts_and_stops_a_playing_take()
    {
        ToGame();
        Record();
        // At half strength the controller and the mixer groups take these exact values, and moving
        // the slider also stops the playing take.
        Run("click Canvas/GameMenu/effect15/play", "wait 0.1", "slide Canvas/GameMenu/Strength 0.5", "wait 1.2");
        float pitch, water;
        Mixer.Instance.mGroup[1].GetFloat("e1Pitch", out pitch);
        Mixer.Instance.mGroup[27].GetFloat("e27Pitch", out water);
        Assert.Equal(0.85f, pitch, 4);
        Assert.Equal(6500f, water);
        Assert.Equal(0.1f, MainController.instnance.repeatTime, 4);
        Assert.Equal(4f, MainController.instnance.repeatCount);
        Assert.Equal(6f, MainController.instnance.changerCount);
        Assert.False(Get<AudioSource>("Canvas/GameMenu/effect15").isPlaying);
        Assert.Contains("forece stop", output.ToString());
    }

    [Fact]
    public void Locked_effect_popup_video_reward_unlocks_it_for_good()
    {
        ToGame();
        Record();
        Run("click Canvas/GameMenu/effect28", "wait 0.1");
        Assert.True(Active("Canvas/Popup/Panel"));
        // A locked effect opens the popup with the ShowAdDesc text, and asking for the video alone
        // does not unlock it.
        Assert.Equal(Localization.inst.GetString("ShowAdDesc"), Get<Text>("Canvas/Popup/Panel/Text").text);
        Run("click Canvas/Popup/Panel/do");
        Assert.Contains("Android currentActivity.openVideo()", output.ToString());
        Assert.False(Active("Canvas/Popup/Panel"));
        Assert.True(Active("Canvas/GameMenu/effect28/lock"));
        // Only the reward callback lifts the lock.
        Get<RewardNode>("RewardNode").RewardSuccess();
        Assert.False(Active("Canvas/GameMenu/effect28/lock"));
        Run("click Canvas/GameMenu/effect28", "wait 0.1");
        Assert.True(Get<AudioSource>("Canvas/GameMenu/effect28").isPlaying);
        // Saving from a still-locked effect opens the popup too, which close must hide.
        Run("click Canvas/GameMenu/effect29/save", "wait 0.1", "click Canvas/Popup/Panel/close");
        Assert.False(Active("Canvas/Popup/Panel"));
        Run("key Escape", "wait 0.1");
        // After a new take the unlock holds, stored as "False" under the effect's key.
        Record();
        Assert.False(Active("Canvas/GameMenu/effect28/lock"));
        Assert.Equal("False", PlayerPrefs.GetString("button mumeric 28"));
    }

    [Fact]
    public void Unlock_all_is_unpaid_until_the_billing_callback()
    {
        ToGame();
        Run("click InGameManager/Canvas/UnlockAll");
        // The pay request alone leaves the lock shown; buySuccess removes it.
        Assert.Contains("Android currentActivity.pay(0)", output.ToString());
        Assert.True(Active("InGameManager/Canvas/Lock"));
        Get<RewardNode>("RewardNode").buySuccess();
        Assert.False(Active("InGameManager/Canvas/Lock"));
        Record();
        Assert.False(Active("Canvas/GameMenu/effect30/lock"));
        Run("key Escape", "wait 0.1", "key Escape", "wait 0.1");
        Get<RewardNode>("RewardNode").buySuccess();
        Assert.Equal(3, PlayerPrefs.GetInt("skincount"));
    }

    [Fact]
    public void Mixer_stores_defaults_on_first_run_and_restores_them_on_leaving()
    {
        ToGame();
        // The first entry to the game stores the mixer defaults, among them 1.5 for e4Pitch, which
        // full strength raises to 2 and leaving the game restores.
        Assert.Equal(3, PlayerPrefs.GetInt("mixStat"));
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("e4Pitch"));
        Assert.Equal(4f, PlayerPrefs.GetFloat("e14Low"));
        Record();
        Run("slide Canvas/GameMenu/Strength 1", "wait 1.2");
        AudioMixer clown = Mixer.Instance.mGroup[4];
        float v;
        clown.GetFloat("e4Pitch", out v);
        Assert.Equal(2f, v);
        Run("key Escape", "wait 0.1", "key Escape", "wait 1.5");
        Assert.NotNull(GameObject.Find("Canvas/Play"));
        clown.GetFloat("e4Pitch", out v);
        Assert.Equal(1.5f, v);
    }

    [Fact]
    public void Escape_goes_from_the_grid_to_the_record_screen_then_the_menu()
    {
        ToGame();
        Record();
        Run("key Escape", "wait 0.1");
        Assert.True(Active("Canvas/RecordMenu"));
        Assert.False(Active("Canvas/GameMenu"));
        Run("key Escape", "wait 0.1");
        Assert.NotNull(GameObject.Find("Canvas/Play"));
    }

    [Fact]
    public void Russian_phone_localises_menu_texts_logo_and_language()
    {
        System.Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "Russian");
        Engine.Boot(1);
        Run("wait 0.1");
        Assert.Equal("Изменить \n голос", Get<Text>("Canvas/Title").text);
        Assert.Equal("logo_ru", Get<Image>("Canvas/Logo").sprite.name);
        Assert.Equal("Начать", Get<Text>("Canvas/Play/Label").text);
        Run("click Canvas/Play", "wait 0.1");
        Assert.Equal(0, LanguageController.langNum);
    }

    [Fact]
    public void Constant_calls_reach_the_activity_with_their_arguments()
    {
        Engine.Boot(0);
        Run("wait 0.05");
        var c = Constant.instance;
        Assert.Equal(0, c.getStatus());
        Assert.False(c.getReward());
        Assert.False(c.getJiFei());
        c.exit(); c.openVideo(); c.openInsert(2); c.openBanner(); c.destroyBanner(); c.budan(); c.pay(1); c.gameOver(); c.changeState(3);
        // The list includes setScene calls that no line here makes directly, and budan reaches the
        // activity as init2().
        string[] calls = { "getStatus()", "getReward()", "getJiFei()", "exit()", "openVideo()", "openInsert(2)", "setScene(1)", "openBanner()",
            "setScene(0)", "destroyBanner()", "init2()", "pay(1)", "gameOver()", "changeState(3)" };
        // Substring(24) drops "Android currentActivity.", which is 24 characters; Trim removes any
        // trailing carriage return.
        var printed = output.ToString().Split('\n').Where(l => l.StartsWith("Android currentActivity.")).Select(l => l.Trim().Substring(24));
        Assert.Equal(calls, printed);
    }

    [Fact]
    public void UI_helpers_fit_fonts_drag_pool_hide_and_set_the_selected_source()
    {
        Engine.Boot(1);
        // A pool of one: an active object is not handed out again until Reset.
        var pool = new GOStack(null, new GameObject("template"), 1);
        new GameObject("hidden").AddComponent<Mynoshow>();
        Run("wait 0.1");
        Assert.Equal(80, Get<Text>("Canvas/Title").fontSize);
        Assert.Equal(10, Get<EventSystem>("EventSystem").pixelDragThreshold);
        Assert.False(Engine.Find("hidden", true).activeSelf);
        var first = pool.Get();
        first.SetActive(true);
        var second = pool.Get();
        Assert.NotSame(first, second);
        pool.Reset();
        Assert.Same(first, pool.Get());

        ToGame();
        var mc = MainController.instnance;
        // SetPitch before any source is selected must not throw.
        mc.SetPitch(2);
        mc.selected_objects = Get<AudioSource>("Canvas/GameMenu/effect0");
        mc.SetPitch(0.5f);
        mc.setEcho(0.3f);
        mc.setReverb(0.7f);
        Assert.Equal(0.5f, mc.selected_objects.pitch);
        Assert.Equal(0.3f, mc.selected_objects.dopplerLevel);
        Assert.InRange(mc.selected_objects.spread, 0, 359);
        Assert.Equal(0.7f, mc.selected_objects.reverbZoneMix);
    }
}
