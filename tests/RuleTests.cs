// The rules, branches and error paths the jobs rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests game rules by driving the scene with text commands through Run, then checking scene
/// objects, PlayerPrefs, the captured output log and the WAV file written by SaveWavEffect.
/// </summary>
public class RuleTests : AppTest
{
    [Fact]
    public void Refused_microphone_permission_starts_nothing()
    {
        ToGame();
        // With refuse set, the RECORD_AUDIO request is denied, so after the record click the timer
        // must stay at 00:00 and the button must keep its "record" sprite.
        UniAndroidPermission.refuse = true;
        Run("click Canvas/RecordMenu/record", "wait 1");
        Assert.Contains("Permission asked: RECORD_AUDIO refused", output.ToString());
        Assert.Equal("00:00", Get<Text>("Canvas/RecordMenu/Time").text);
        Assert.Equal("record", Get<Image>("Canvas/RecordMenu/record").sprite.name);
    }

    [Fact]
    public void A_take_ends_by_itself_at_ten_seconds()
    {
        ToGame();
        // The wait of 10.8 seconds runs past the ten-second limit, so the screen must already be
        // GameMenu and the track time must fall between 9.9 and 10.3 seconds.
        Run("click Canvas/RecordMenu/record", "wait 10.8");
        Assert.True(Active("Canvas/GameMenu"));
        Assert.InRange(MicrophoneInput.Instance.GetTrackTime, 9.9f, 10.3f);
    }

    [Fact]
    public void A_quiet_take_warns_and_stays_on_the_record_screen()
    {
        // MICROPHONE_WAV is cleared before entering the game, so the take is recorded without that
        // input; the short-track toast must appear and the screen must stay on RecordMenu.
        Environment.SetEnvironmentVariable("MICROPHONE_WAV", null);
        ToGame();
        Record();
        Assert.Contains("Android currentActivity.ShowLongToast(" + Localization.inst.GetString("short_track_record") + ")", output.ToString());
        Assert.True(Active("Canvas/RecordMenu"));
        Assert.False(Active("Canvas/GameMenu"));
    }

    [Theory]
    [InlineData("saved")]
    [InlineData("unlockall")]
    [InlineData("newupdate")]
    public void Locks_open_by_saved_state_unlockall_or_newupdate(string why)
    {
        if (why == "saved")
        {
            PlayerPrefs.SetString("button mumeric 27", "False");
            PlayerPrefs.SetString("button mumeric 3", "True");
        }
        else PlayerPrefs.SetInt(why, 1);
        ToGame();
        Record();
        Assert.False(Active("Canvas/GameMenu/effect3/lock"));
        Assert.False(Active("Canvas/GameMenu/effect27/lock"));
        Assert.Equal(why == "saved", Active("Canvas/GameMenu/effect28/lock"));
    }

    [Fact]
    public void Effect_8_writes_the_take_backwards()
    {
        ToGame();
        Record();
        // Playing effect8 writes the take to SaveWavEffect's file, and the test compares that file
        // with the clip's own samples.
        Run("click Canvas/GameMenu/effect8/play", "wait 2");
        var clip = MicrophoneInput.Instance.GetClip();
        var data = new float[clip.samples];
        clip.GetData(data, 0);
        var left = ReadWav(SaveWavEffect.GetFilePath()).left;
        // Reversal means left[i + lag] equals data[last - i] within 0.001 for the first 2000
        // samples. For example, with lag 0 the first file sample must match the clip's last
        // sample. A lag of 1 allows the file to start one sample late.
        Func<int, bool> reversed = lag => Enumerable.Range(0, 2000).All(i => Math.Abs(left[i + lag] - data[data.Length - 1 - i]) < 0.001f);
        Assert.True(reversed(0) || reversed(1));
    }

    [Fact]
    public void A_second_tap_stops_the_take_and_closes_its_file()
    {
        ToGame();
        Record();
        // The second click on the same play button stops the effect 0.4 seconds after it started.
        Run("click Canvas/GameMenu/effect0/play", "wait 0.4", "click Canvas/GameMenu/effect0/play", "wait 0.1");
        Assert.False(Get<AudioSource>("Canvas/GameMenu/effect0").isPlaying);
        Assert.False(MainController.instnance.isPlaying);
        var wav = ReadWav(SaveWavEffect.GetFilePath());
        // The header's data size must equal four bytes per left-channel sample. For example, 17640
        // samples give 70560 bytes.
        Assert.Equal(wav.left.Length * 4, wav.dataSize);
        // The bounds are 13230 to 26460 samples at 44100 Hz, which spans the 0.4-second gap
        // between the two clicks.
        Assert.InRange(wav.left.Length, 0.3 * 44100, 0.6 * 44100);
    }

    [Fact]
    public void The_trim_length_ends_a_take()
    {
        ToGame();
        Record();
        // With the Stop slider at 0.5, playback must end by itself within the 0.8-second wait and
        // log "forece stop". The file then holds 0.4 to 0.6 seconds of samples, which is 17640 to
        // 26460.
        Run("slide Canvas/GameMenu/SizeSlider/Stop 0.5", "click Canvas/GameMenu/effect0/play", "wait 0.8");
        Assert.Contains("forece stop", output.ToString());
        Assert.False(Get<AudioSource>("Canvas/GameMenu/effect0").isPlaying);
        Assert.InRange(ReadWav(SaveWavEffect.GetFilePath()).left.Length, 0.4 * 44100, 0.6 * 44100);
    }

    [Fact]
    public void Stutter_ramps_waves_repeat_and_jumps_move_the_take()
    {
        ToGame();
        Record();
        float length = MicrophoneInput.Instance.GetClip().length;
        Run("click Canvas/GameMenu/effect15/play");
        var stutter = Get<AudioSource>("Canvas/GameMenu/effect15");
        var seen = new HashSet<bool>();
        // Twelve polls 0.03 seconds apart cover about 0.36 seconds, and both muted and unmuted
        // states must be seen.
        for (int i = 0; i < 12; i++)
        {
            Run("wait 0.03");
            seen.Add(stutter.mute);
        }
        Assert.Equal(2, seen.Count);
        // Tapped again while it stutters, it keeps one toggle each repeatTime.
        Run("click Canvas/GameMenu/effect15");
        var toggles = new List<float>();
        for (float end = Time.time + 0.9f; Time.time < end; )
        {
            bool was = stutter.mute;
            Run("wait 0.01");
            if (stutter.mute != was) toggles.Add(Time.time);
        }
        Assert.True(toggles.Count >= 3);
        for (int i = 1; i < toggles.Count; i++) Assert.True(toggles[i] - toggles[i - 1] > 0.14f);

        float v;
        Run("click Canvas/GameMenu/effect19", "wait 0.5");
        Mixer.Instance.mGroup[19].GetFloat("e19Pitch", out v);
        // Half a second after effect19 starts, its pitch must lie strictly between 1 and 1.5,
        // which places it partway through its ramp.
        Assert.InRange(v, 1.01f, 1.49f);
        Run("click Canvas/GameMenu/effect21", "wait 0.2");
        Mixer.Instance.mGroup[21].GetFloat("e21Pitch", out v);
        Assert.InRange(v, 1.01f, 1.5f);
        Run("click Canvas/GameMenu/effect24", "wait 0.1");
        // The check requires effect24 to have moved at least half the clip length into the take.
        Assert.True(Get<AudioSource>("Canvas/GameMenu/effect24").time >= length / 2);
        Run("click Canvas/GameMenu/effect23", "wait 0.5");
        // Half a second after effect23 starts, its position must be at most 0.35 seconds, so it
        // has moved near the start of the take.
        Assert.InRange(Get<AudioSource>("Canvas/GameMenu/effect23").time, 0.01f, 0.35f);
    }

    [Fact]
    public void Newupdate_is_raised_only_for_an_install_that_ran_before_this_build()
    {
        // Boots once, then boots again with a stored session time of 120. Across both boots,
        // newupdate must stay 0 and firststart must become 1.
        Engine.Boot(1);
        Run("wait 0.05");
        PlayerPrefs.SetString("unity.player_session_elapsed_time", "120");
        Engine.Boot(1);
        Run("wait 0.05");
        Assert.Equal(0, PlayerPrefs.GetInt("newupdate"));
        Assert.Equal(1, PlayerPrefs.GetInt("firststart"));
    }

    [Theory]
    [InlineData("Russian", "do", "Да")]
    [InlineData("Ukrainian", "do", "Да")]
    [InlineData("English", "do", "Yes")]
    [InlineData("English", "no such key", "parse error")]
    public void Localization_picks_the_body_by_language(string language, string key, string text)
    {
        // The language is read from SYSTEM_LANGUAGE. A key that is not found returns "parse error"
        // rather than throwing.
        Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", language);
        Assert.Equal(text, Localization.inst.GetString(key));
    }

    [Fact]
    public void Pitch_scales_the_take_only_for_listed_effects()
    {
        ToGame();
        MainController.instnance.SelectedChoose = 4;
        // Effect 4 scales pitch to 1/1.5, about 0.6667, checked to four decimal places, while
        // effect 3 leaves it at 1.
        Assert.Equal(1 / 1.5f, Mixer.Instance.GEtPitch(), 4);
        MainController.instnance.SelectedChoose = 3;
        Assert.Equal(1f, Mixer.Instance.GEtPitch());
    }

    [Fact]
    public void BackHandler_and_iOSTweaks_load_their_scenes()
    {
        // Both a button click and the Escape key must make BackHandler with Index 2 load a scene
        // that contains Main. Each pass boots scene 0 again.
        foreach (var line in new[] { "click Back", "key Escape" })
        {
            Engine.Boot(0);
            var back = new GameObject("Back");
            back.AddComponent<Button>();
            back.AddComponent<BackHandler>().Index = 2;
            Run("wait 0.01", line, "wait 0.05");
            Assert.NotNull(GameObject.Find("Main"));
        }
        // iOSTweaks.Back must load a scene that contains Canvas/Play.
        new GameObject("ios").AddComponent<iOSTweaks>().Back();
        Run("wait 0.05");
        Assert.NotNull(GameObject.Find("Canvas/Play"));
    }
}
