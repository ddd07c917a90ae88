/*
 * Drives whole-game scenarios through the Game base. Launch starts Stage1 with prefs in a temp
 * file, and Do feeds typed press, release, wait and click commands. The assertions read
 * gamemaster.instance, found objects and the printed log. Several tests save Printed.Length first
 * and match only the later substring, so output from before that moment cannot satisfy the check.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Music, stages and ending, score attack, fades, pixel snap.
public class ModeTests : Game
{
    [Fact]
    public void Music_fades_out_and_back_in_with_the_stage_clip()
    {
        Launch();
        var music = Find("BGM").GetComponent<AudioSource>();
        Tap("space");
        Do("wait 0.1");
        // Hit ends the run 0.15 s after it spawns the box, and the 2 s wait lets the down scene
        // play before Escape is pressed.
        Hit();
        Do("wait 2");
        Tap("escape");
        Do("wait 0.9");
        Assert.Equal(0, music.volume);
        var reset = Printed.Length;
        Do("wait 0.8");
        // VolumeUp's 0.02f steps fall just short of 0.12f after six, so it may take a seventh.
        Assert.InRange(music.volume, 0.12f, 0.14f);
        // Only the log after the silent point is searched, so the Stage1 clip line must come from
        // the reset and not from the launch.
        Assert.Contains("BGM music Stage1BGM", Printed.Substring(reset));
    }

    [Fact]
    public void A_normal_run_goes_through_four_stages_to_the_ending_and_on_to_round_2()
    {
        Launch();
        StartUntouchable();
        // With the collider off, 63.1 s of running is enough to reach stage 2, which swaps the
        // background and the music.
        Do("wait 63.1");
        Assert.Equal(2, Master.Stage);
        Assert.Equal(("Stage2BG1", "Stage2BGM"), (Find("BG1").GetComponent<Image>().sprite.name, Find("BGM").GetComponent<AudioSource>().clip.name));
        var stage2 = Printed.Length;
        Do("wait 3");
        // Stage 2 draws from Trap3 to Trap5, where stage 1 uses Trap0 to Trap2.
        Assert.Matches(@"spawn Trap[3-5]\(Clone\)", Printed.Substring(stage2));

        // A further 177 s, about 240 s of run in all, finishes the last stage and stops the game
        // on the ending panel.
        Do("wait 177");
        Assert.True(Master.stop);
        Assert.Equal("「ゼェ…ゼェ…」", TextOf("ENDPanel"));
        Assert.Contains("BGM music EndingBGM", Printed);
        Tap("space");
        Do("wait 35");
        Assert.Contains("ENDPanel: 「よくここまではしりきったな！」", Printed);
        Assert.Equal("END", TextOf("ENDPanel"));
        Assert.NotNull(Find("ButtonPanel"));
        // Exactly one start sound in the whole log shows that the Space pressed during the ending
        // did not start a new run.
        Assert.Single(Regex.Matches(Printed, "SE sound start"));
        Assert.True(Master.stop);

        // END1 starts round 2, faster at -1350 against round 1's -1200, with the ending panel gone
        // and the run live again after 3.1 s.
        Do("click GameMaster END1", "wait 3.1");
        Assert.Equal(("Round2", -1350f, false), (TextOf("RoundText"), Master.TrapSpeed, Master.stop));
        Assert.Null(Find("ENDPanel"));
        Do("wait 249");
        Assert.Contains("ENDPanel: 「おおこの速度でよく走り切った！」", Printed);
    }

    [Fact]
    public void Score_attack_has_random_traps_backgrounds_and_music_and_switches_back()
    {
        Launch();
        Do("click GameMaster ScoreAttackButton", "wait 1.6");
        Assert.Equal("ノーマルモード", TextOf("ModeText"));
        Assert.NotNull(Find("HIGHSCORE"));
        Do("click GameMaster ScoreAttackButton", "wait 1.6");
        Assert.Equal("スコアアタック", TextOf("ModeText"));
        Assert.Null(Find("HIGHSCORE"));
        // An odd number of clicks leaves score attack on, and HIGHSCORE is shown only in that
        // mode; each 1.6 s wait lets the switch finish.
        Do("click GameMaster ScoreAttackButton", "wait 1.6");

        StartUntouchable();
        Do("wait 59");
        var late = Printed.Length;
        // By 59 s at least one trap from Trap3 to Trap14 has spawned.
        Assert.Matches(@"spawn Trap([3-9]|1[0-4])\(Clone\)", Printed);
        Do("wait 14");
        // [^$]* spans any text, line breaks included, so a stage background change must be
        // followed later by a music change, while Stage stays 1.
        Assert.Matches(@"BG1 sprite Stage\dBG1[^$]*BGM music \w+", Printed.Substring(late));
        Assert.Equal(1, Master.Stage);
    }

    [Fact]
    public void Score_attack_keeps_the_best_score_and_a_normal_run_leaves_it()
    {
        Launch();
        Do("click GameMaster ScoreAttackButton", "wait 1.6");
        var high = Find("HIGHSCORE").GetComponent<Text>();
        // The box at x 1000 always takes the same time to arrive, so the score grows with the
        // extra wait passed in; afterwards Escape resets and one click toggles the mode.
        string EndRun(string after)
        {
            Tap("space");
            Do(after);
            Spawn(0, 1000, -360);
            Do("wait 3");
            Assert.True(Master.stop);
            var score = TextOf("Score");
            Tap("escape");
            Do("wait 1.1", "click GameMaster ScoreAttackButton", "wait 1.6");
            return score;
        }
        // Runs alternate score attack, normal, score attack: the normal run scores highest, yet
        // HIGHSCORE keeps the first score, and the shorter third run does not replace it.
        var longer = EndRun("wait 1");
        Assert.Equal(longer, high.text);
        var normal = EndRun("wait 1.8");
        Assert.True(int.Parse(normal) > int.Parse(longer));
        var shorter = EndRun("wait 0");
        Assert.True(int.Parse(shorter) < int.Parse(longer));
        Assert.Equal(longer, high.text);
    }

    [Fact]
    public void Fades_go_to_black_and_back()
    {
        Launch();
        Do("wait 0.02");
        var screen = Find("anmaku").GetComponent<SpriteRenderer>();
        var fade = screen.GetComponent<FadeSC>();
        // kuroku reaches full black within 0.4 s, usuku clears the screen and disables the
        // renderer, and alfa255 sets alpha 1 at once, after which anmaku is no longer found.
        fade.kuroku();
        Do("wait 0.4");
        Assert.True(screen.color.a >= 1);
        fade.usuku();
        Do("wait 0.4");
        Assert.True(screen.color.a <= 0 && !screen.enabled);
        fade.alfa255();
        Assert.Equal(1, screen.color.a);
        Assert.Null(Find("anmaku"));

        var panel = Find("Panel").GetComponent<Image>();
        var fade2 = panel.GetComponent<Fade2>();
        fade2.kuroku();
        Do("wait 1.1");
        Assert.True(panel.color.a >= 1 && panel.enabled);
        fade2.usuku();
        Do("wait 1.1");
        Assert.True(panel.color.a <= 0 && !panel.enabled);
        fade2.kuroku();
        Do("wait 0.5");
        // Stopping the game mid-fade drops the panel back to transparent within a frame.
        Master.stop = true;
        Do("wait 0.02");
        Assert.Equal(0, panel.color.a);
    }

    /// <summary>
    /// Records where the target sits in LateUpdate, that is, its snapped drawing position, for
    /// comparison with the position seen between frames.
    /// </summary>
    class DrawnAt : MonoBehaviour
    {
        public Transform target;
        public Vector3 drawn;
        void LateUpdate() => drawn = target.position;
    }

    [Fact]
    public void Pixel_snap_draws_at_whole_units_and_keeps_the_fractions()
    {
        Launch();
        var chara = Find("Chara").transform;
        var probe = new GameObject("Probe").AddComponent<DrawnAt>();
        probe.target = chara;
        chara.position = new Vector3(10.4f, -300.6f, 0);
        Do("wait 0.02");
        // 10.4 rounds to 10 and -300.6 to -301 while drawn, and both fractions are back once the
        // frame is over.
        Assert.Equal((10f, -301f), (probe.drawn.x, probe.drawn.y));
        Assert.Equal((10.4f, -300.6f), (chara.position.x, chara.position.y));
    }
}
