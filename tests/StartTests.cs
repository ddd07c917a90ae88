/*
 * Checks what Launch applies, the sound panel's size buttons and volume slider, and the Opening
 * scene. Prefs stay in one temp file for each test, so a size saved before a second Launch is read
 * back by it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

// Launch, window size, volume, opening.
public class StartTests : Game
{
    [Fact]
    public void Launch_applies_the_saved_window_size_else_1408x792()
    {
        Launch();
        Assert.Contains("window 1408x792", Printed);
        Do("click SoundPanel smal");
        Screen.SetResolution(1, 1, false);
        // Forcing 1x1 first shows that this Launch applies the saved 1024x576 rather than keeping
        // the current size.
        Launch();
        Assert.Equal((1024, 576), (Screen.width, Screen.height));
    }

    [Fact]
    public void Size_buttons_set_and_save_the_size_and_ON_toggles_the_panel()
    {
        Launch();
        foreach (var (button, width, height) in new[] { ("smal", 1024, 576), ("midi", 1152, 648), ("waid", 1408, 792) })
        {
            Do("click SoundPanel " + button);
            Assert.Equal((width, height), (Screen.width, Screen.height));
            // The size is stored as the floats XSave and YSave.
            Assert.Equal((width, height), ((int)PlayerPrefs.GetFloat("XSave"), (int)PlayerPrefs.GetFloat("YSave")));
        }
        Do("click SoundPanel ON");
        Assert.NotNull(Find("ScrinPanel"));
        Do("click SoundPanel ON");
        Assert.Null(Find("ScrinPanel"));
    }

    [Fact]
    public void Volume_slider_starts_at_the_mixer_value_and_sets_it()
    {
        Launch();
        Do("wait 0.02");
        var panel = Find("SoundPanel");
        Assert.Equal(-10, panel.GetComponent<Slider>().value);
        Do("slide SoundPanel -30");
        // audioMixer is private, so reflection fetches it to confirm that the slider set the
        // mixer's Master value.
        var mixer = (AudioMixer)typeof(AudioVolume).GetField("audioMixer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(panel.GetComponent<AudioVolume>());
        Assert.True(mixer.GetFloat("Master", out var master));
        Assert.Equal(-30, master);
    }

    [Fact]
    public void Opening_plays_its_story_then_Stage1_and_Space_skips_it()
    {
        Launch("Opening");
        Do("wait 75");
        var lines = Regex.Matches(Printed, "Text: (.*)").Select(m => m.Groups[1].Value).ToList();
        // Over 75 s the opening prints 22 text lines and ends by loading Stage1.
        Assert.Equal(22, lines.Count);
        Assert.Equal(("ここは忍者養成学校", "「来い！死ぬ寸前まで走らせてやる」"), (lines[0], lines[^1]));
        var order = new[] { "PIX sprite OpPix0", "SE sound op0", "BGM music TrainingBGM", "PIX sprite OpPix1", "SE sound op4", "PIX sprite OpPix2", "scene Stage1" };
        var at = order.Select(e => Printed.IndexOf(e)).ToList();
        // Every event must be found after position 0 and in ascending order; the failure message
        // lists the positions.
        Assert.True(at.All(i => i > 0) && at.SequenceEqual(at.OrderBy(i => i)), string.Join(",", at));

        Launch("Opening");
        Do("wait 1");
        Tap("space");
        Do("wait 0.68");
        // Only output after the latest Opening load counts: the skip to Stage1 lands between 0.68
        // and 0.72 s after Space.
        Assert.DoesNotContain("scene Stage1", Printed.Split("scene Opening")[^1]);
        Do("wait 0.04");
        Assert.Contains("scene Stage1", Printed.Split("scene Opening")[^1]);
    }
}
