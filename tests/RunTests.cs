/*
 * Covers a single Stage1 run. Space starts it, z and x jump and kick, and spawned traps either
 * scroll past or hit the player. A hit stops the game, plays a down scene and later allows a
 * restart or a reset by Escape. Most checks read the printed log for entries such as spawn, plays
 * and SE sound, or test whether objects can still be found by name.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A run, its background, jump, kick, traps, game over, restart, Escape.
public class RunTests : Game
{
    [Fact]
    public void Space_starts_a_run_that_scores_and_sends_traps_from_the_stage_set()
    {
        Launch();
        // Opening ScrinPanel first checks that starting a run removes it along with the other
        // start-screen panels.
        Do("click SoundPanel ON");
        Tap("space");
        Do("wait 1.02");
        foreach (var panel in new[] { "StartPanel", "StartText", "SoundPanel", "ScrinPanel" }) Assert.Null(Find(panel));
        Assert.Contains("SE sound start", Printed);
        Assert.Equal("11", TextOf("Score"));
        // No trap has spawned 1.02 s into the run, and one from Trap0 to Trap2 has spawned a
        // second later.
        Assert.DoesNotContain("spawn", Printed);
        Do("wait 1");
        Assert.Matches(@"spawn Trap[0-2]\(Clone\)", Printed);
    }

    [Fact]
    public void Backgrounds_scroll_during_a_run_and_go_back_to_zero_after_a_stop()
    {
        Launch();
        Tap("space");
        Do("wait 1");
        var material = Find("BG3").GetComponent<Image>().material;
        Assert.True(material.GetTextureOffset("_MainTex").x > 0);
        Hit();
        Do("wait 0.5");
        // BG3's texture offset grows while running and is back at zero within 0.5 s of a game
        // over.
        Assert.Equal(0, material.GetTextureOffset("_MainTex").x);
    }

    [Fact]
    public void Z_jumps_over_a_low_trap_and_a_short_tap_jumps_low()
    {
        Launch();
        Tap("space");
        Do("wait 0.1");
        var body = Find("Chara").GetComponent<BoxCollider2D>();
        Spawn(0, 400, -360);
        // Holding z for 0.2 s raises the collider offset to 50 and plays the jump animation, then
        // a voice clip; after release it settles at -67, and the box at x 400 passes without
        // stopping the game.
        Do("press z", "wait 0.2");
        Assert.Equal(50, body.offset.y);
        Assert.Matches("Chara plays JumpAnim[^$]*Chara sound voice[0-6]", Printed);
        Do("release z", "wait 0.5");
        Assert.Equal(-67, body.offset.y);
        Assert.False(Master.stop);

        // A 0.06 s tap gives LowJump, which lifts the offset only to -30 and returns to -67 within
        // 0.3 s.
        Do("press z", "wait 0.06", "release z", "wait 0.06");
        Assert.Contains("Chara plays LowJump", Printed);
        Assert.Equal(-30, body.offset.y);
        Do("wait 0.3");
        Assert.Equal(-67, body.offset.y);
    }

    [Fact]
    public void X_kicks_a_kickable_trap_away_and_the_run_goes_on()
    {
        Launch();
        Tap("space");
        Do("wait 0.1");
        // Trap6 at height -336 is one that can be kicked.
        Spawn(6, 600, -336);
        Tap("x");
        Do("wait 0.5");
        // Each \s+\S+\s+ allows exactly one space-free token between the expected entries, so the
        // kick animation, the kick sound and the attack object must come in that order.
        Assert.Matches(@"Chara plays Kick2?Anim\s+\S+\s+SE sound kick\s+\S+\s+show AttackObje", Printed);
        Assert.Matches(@"collision Trap6\(Clone\) with AttackObje\s+\S+\s+SE sound hit\s+\S+\s+Trap6\(Clone\) sprite Trap6Hit", Printed);
        Do("wait 0.5");
        // The kicked trap is removed during the second 0.5 s, and the attack object can no longer
        // be found.
        Assert.Contains("remove Trap6(Clone)", Printed);
        Assert.Null(Find("AttackObje"));
        Assert.False(Master.stop);
    }

    [Fact]
    public void Traps_scroll_rise_or_drop_and_are_removed_off_screen_or_after_a_stop()
    {
        Launch();
        StartUntouchable();
        var (box, rising, dropping) = (Spawn(0, 1000, -360), Spawn(1, 1000, -240), Spawn(2, 1000, 150));
        Do("wait 0.7");
        // All three traps start at x 1000; after 0.7 s the rising and dropping ones have moved
        // left and vertically, while the box keeps its height.
        Assert.True(rising.transform.position.x < 300 && rising.transform.position.y > -240);
        Assert.True(dropping.transform.position.x < 450 && dropping.transform.position.y < 150);
        Assert.Equal(-360, box.transform.position.y);
        Do("wait 1.1");
        // The test expects removed traps to read as false; 1.1 s more carries all three off
        // screen.
        Assert.False(box || rising || dropping);

        var left = Spawn(0, 1000, -360);
        // Setting stop removes a trap still on the track within 0.22 s.
        Master.stop = true;
        Do("wait 0.22");
        Assert.False(left);
    }

    [Fact]
    public void Touching_a_trap_ends_the_run_with_that_traps_down_scene()
    {
        Launch();
        Tap("space");
        Do("wait 0.1");
        Spawn(3, 400, -336);
        Do("wait 0.3");
        // Trap3 ends the run and EventNum records its index; the animator freezes at speed 0.
        Assert.True(Master.stop);
        Assert.Equal(3, Master.EventNum);
        Assert.Equal(0, Find("Chara").GetComponent<Animator>().speed);
        Assert.Contains("SE sound monkey", Printed);
        Do("wait 0.5");
        Assert.Null(Find("Chara"));
        Assert.Contains("DownChara plays SaruAnim", Printed);
        // 0.5 s later DownChara replaces Chara at (-63, -30) with this trap's monkey animation.
        Assert.Equal((-63f, -30f), (Find("DownChara").transform.position.x, Find("DownChara").transform.position.y));
        Do("wait 1");
        Assert.Matches("SE sound voice[5-7]", Printed);
        // The restart prompt appears between 1.8 and 2.3 s after the trap spawned.
        Assert.DoesNotContain("RE:STERT", Printed);
        Do("wait 0.5");
        Assert.Contains("StartText: SPACEKEY RE:STERT", Printed);
    }

    [Fact]
    public void Space_restarts_only_after_the_prompt()
    {
        Launch();
        Tap("space");
        Do("wait 0.1");
        Hit();
        Do("wait 1");
        // This Space, 1 s after the hit, comes before the prompt and is ignored; the same tap 1 s
        // later restarts with Chara back and animating.
        Tap("space");
        Do("wait 0.1");
        Assert.True(Master.stop);
        Do("wait 1");
        Tap("space");
        Do("wait 0.1");
        Assert.False(Master.stop);
        Assert.NotNull(Find("Chara"));
        Assert.Null(Find("DownChara"));
        Assert.Null(Find("StartText"));
        Assert.Equal(1, Find("Chara").GetComponent<Animator>().speed);
        var restart = Printed.Length;
        Do("wait 2");
        // Only output after the restart is searched, so the new run must send its own stage 1
        // trap.
        Assert.Matches(@"spawn Trap[0-2]\(Clone\)", Printed.Substring(restart));
    }

    [Fact]
    public void Escape_loads_the_opening_from_the_start_screen_and_resets_after_a_game_over()
    {
        Launch();
        Tap("escape");
        Do("wait 0.9");
        Assert.DoesNotContain("scene Opening", Printed);
        Do("wait 0.2");
        // From the start screen, Escape loads the Opening scene between 0.9 and 1.1 s later.
        Assert.Contains("scene Opening", Printed);

        Launch();
        Tap("space");
        Do("wait 0.1");
        Hit();
        Do("wait 2");
        Tap("escape");
        Do("wait 1.1");
        // After a game over, Escape instead resets within 1.1 s: the start screen returns with
        // stage and round 1 and trap speed -1200, and the next Space plays the start sound again.
        Assert.Equal("SPACEKEY GAMESTERT", TextOf("StartText"));
        Assert.NotNull(Find("StartPanel"));
        Assert.NotNull(Find("SoundPanel"));
        Assert.NotNull(Find("Chara"));
        Assert.Equal((1, 1, -1200f), (Master.Stage, Master.Round, Master.TrapSpeed));
        Tap("space");
        Do("wait 0.1");
        Assert.Equal(2, Regex.Matches(Printed, "SE sound start").Count);
    }
}
