// The host's part: builds the scenes "Opening" and "Stage1" from the game's classes when they load,
// filling the serialized fields as Unity's scene loader would. Sprites and clips are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Register must run before Host.Launch, which loads its first scene by a name registered here.
/// Each builder runs inside Host.Load with printing switched off, so the texts, hides and positions
/// set here print nothing.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Created once in Register, not per build, so each Stage1 load hands the same mixer and its
    /// exposed values to the sound panel.
    /// </summary>
    static AudioMixer mixer;

    /// <summary>Trap prefab i: its Number, and T for Trap, R for Trap2 (rises) or D for Trap3 (drops).</summary>
    static readonly int[] numbers = { 1, 4, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
    /// <summary>
    /// Read with the same index as numbers, and both hold 15 entries: index 1 is 'R', so Trap(1)
    /// adds a Trap2 with Number 4.
    /// </summary>
    const string kinds = "TRDTRTTRTRTTDDT";

    /// <summary>
    /// Each state gets SEPlay2 at 0.3 and SEPlay at 0.8 of state time on the one animator, so a
    /// state played at speed 1 calls both within its first 0.8 s.
    /// </summary>
    static readonly string[] downStates = { "TrapAnim", "TrapChu", "SaruAnim", "DogAnim", "DustAnim", "BoardAnim", "HandTrap",
        "RokuroAnim", "KasaAnim", "TyouAnim", "DogezaAnim", "OnispaAnim", "TengAnim", "KeroAnim" };

    public static void Register()
    {
        mixer = new AudioMixer("Mixer");
        // Only exposed names succeed in GetFloat and SetFloat, so "Master" starts at -10 and any
        // other name is refused.
        Host.Expose(mixer, "Master", -10);
        // Load looks builders up with the indexer, so loading an unregistered name throws.
        Host.Scene("Opening", Opening);
        Host.Scene("Stage1", Stage1);
    }

    static void Opening()
    {
        var opening = Add<Opening>("Opening");
        opening.OpPix = new List<Sprite> { new Sprite("OpPix0"), new Sprite("OpPix1"), new Sprite("OpPix2") };
        // Fill sets fields by name, private ones included; a name the script lacks makes GetField
        // return null and SetValue throw.
        Fill(opening, ("text", Add<Text>("Text")), ("PIX", Add<SpriteRenderer>("PIX")),
            ("SE", Sound("op0", "op1", "op2", "op3", "op4", "op5")), ("BGM", Music("OpeningBGM", "TrainingBGM")), ("Fade", Fade()));
    }

    /// <summary>
    /// The player rests at (0, -300); a full jump clears the lowest trap, and the kick box in front
    /// meets a trap before the player does.
    /// </summary>
    static void Stage1()
    {
        var master = Add<gamemaster>("GameMaster");
        // One SE object feeds both DownChara and Chara, so both play from the same clip list,
        // whose index 0 is "kick".
        var se = Sound("kick", "box", "chu", "monkey", "dog", "voice5", "voice6", "voice7", "hit", "se9", "barrel", "frog", "start");

        var chara = Add<spanking>("Chara");
        var player = chara.gameObject;
        player.transform.position = new Vector3(0, -300, 0);
        Host.AnimationEvent(player.AddComponent<Animator>(), "JumpAnim", 0.1f, "SundPlay");
        // Position (0, -300) plus offset (36, -67) puts the box centre at (36, -367), so the box
        // spans x -14 to 86.
        Box(player, 36, -67, 100, 160);
        player.AddComponent<AudioSource>();
        // With a Rigidbody2D, the player's box collides with boxes that lack one, such as the
        // traps.
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PixelObjectBase>();
        chara.soundList = Clips(Enumerable.Range(0, 7).Select(i => "voice" + i).ToArray());
        chara.anim2 = Add<Animator>("sensei");
        chara.anim3 = Add<Animator>("Dust");

        var down = Add<Yarare>("DownChara");
        var downAnim = down.gameObject.AddComponent<Animator>();
        foreach (var state in downStates)
        {
            Host.AnimationEvent(downAnim, state, 0.3f, "SEPlay2");
            Host.AnimationEvent(downAnim, state, 0.8f, "SEPlay");
        }
        Fill(down, ("anim", downAnim), ("SE", se));

        var attack = new GameObject("AttackObje") { tag = "Attack" };
        attack.transform.position = new Vector3(165, -340, 0);
        // Centred at x 165 with width 150, the box spans x 90 to 240, just right of the player's
        // edge at 86; the gap keeps the two Rigidbody2D boxes from touching each other.
        Box(attack, 0, 0, 150, 240);
        attack.AddComponent<Rigidbody2D>();
        attack.AddComponent<Kick>();
        // The kick box is hidden, so it gets no Awake and no collisions until it is shown.
        Fill(chara, ("Fade", Fade()), ("sensei", chara.anim2.gameObject), ("DownChara", Hidden(down.gameObject)),
            ("Downsensei", Hidden(new GameObject("Downsensei"))), ("AttackObje", Hidden(attack)), ("SE", se));

        var start = new GameObject("StartPanel");
        // A child of StartPanel, so hiding the panel also hides the mode text.
        var mode = Add<Text>("ModeText", start);
        mode.text = "スコアアタック";
        var startText = Add<Text>("StartText");
        startText.text = "SPACEKEY GAMESTERT";

        var end = Add<TEXT1>("ENDPanel");
        Fill(end, ("text", end.gameObject.AddComponent<Text>()), ("ButtonPanel", Hidden(Add<Transform>("ButtonPanel", end.gameObject).gameObject)),
            ("ENDPIX", new Sprite("ENDPIX")), ("END", Add<SpriteRenderer>("END")));

        var sound = Add<AudioVolume>("SoundPanel");
        var slider = sound.gameObject.AddComponent<Slider>();
        // The slider clamps to -80..0 and starts at 0: "slide SoundPanel 5" clamps to 0, equals
        // the current value and calls no listener.
        slider.minValue = -80;
        slider.maxValue = 0;
        Fill(sound, ("audioMixer", mixer), ("bgmSlider", slider));
        Fill(sound.gameObject.AddComponent<Scrinsize>(), ("ScrinPanel", Hidden(Add<Transform>("ScrinPanel", sound.gameObject).gameObject)));

        var panel = Add<Image>("Panel");
        panel.color = new Color(0, 0, 0, 0);
        var fade2 = panel.gameObject.AddComponent<Fade2>();
        fade2.fadeImage = panel;
        fade2.fadeSpeed = 1;

        // i / 3 + 1 picks the stage and i % 3 + 1 the layer, so i = 5 gives Stage2BG3.
        master.BGimage = Enumerable.Range(0, 12).Select(i => new Sprite($"Stage{i / 3 + 1}BG{i % 3 + 1}")).ToList();
        master.Trap = Enumerable.Range(0, numbers.Length).Select(Trap).ToList();
        // Music's first clip is the one playing and the rest fill soundList. Load plays every
        // active AudioSource that has a clip, so Stage1BGM starts when the scene loads; the
        // clipless SE sources stay silent.
        Fill(master, ("Chara", player), ("Score", Add<Text>("Score")), ("RoundText", Add<Text>("RoundText")), ("ModeText", mode),
            ("BG1", Background("BG1", 0.05f)), ("BG2", Background("BG2", 0.1f)), ("BG3", Background("BG3", 0.2f)), ("Panel", panel.gameObject),
            ("BGM", Music("Stage1BGM", "Stage1BGM", "Stage2BGM", "Stage3BGM", "Stage4BGM", "BGM4", "EndingBGM", "BGM6", "BGM7", "BGM8", "BGM9")),
            ("StartPanel", start), ("StartText", startText.gameObject), ("ENDPanel", Hidden(end.gameObject)),
            ("SoundPanel", sound.gameObject), ("HIGHSCORE", Hidden(Add<Text>("HIGHSCORE").gameObject)));
    }

    static GameObject Trap(int i)
    {
        var trap = new GameObject("Trap" + i) { tag = "otoshiana" };
        var sprite = trap.AddComponent<SpriteRenderer>();
        Box(trap, 0, 0, 80, 50);
        MonoBehaviour script = kinds[i] == 'R' ? trap.AddComponent<Trap2>() : kinds[i] == 'D' ? trap.AddComponent<Trap3>() : trap.AddComponent<Trap>();
        // Every kind gets obj and Number, so Trap2 and Trap3 need those fields too.
        Fill(script, ("obj", trap), ("Number", numbers[i]));
        if (script is Trap) Fill(script, ("mySprite", sprite), ("pix", new Sprite($"Trap{i}Hit")));
        // Once out of the object list, the prefab gets no frames, collisions or Find results.
        // Instantiate points the copy's obj and mySprite at its own object and sprite.
        Host.Prefab(trap);
        return trap;
    }

    static GameObject Sound(params string[] clips)
    {
        var se = Add<SoundSE>("SE");
        se.gameObject.AddComponent<AudioSource>();
        se.soundList = Clips(clips);
        return se.gameObject;
    }

    static GameObject Music(string playing, params string[] clips)
    {
        var bgm = Add<BGMSC>("BGM");
        var source = bgm.gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip(playing);
        source.volume = 0.12f;
        bgm.soundList = Clips(clips);
        Fill(bgm, ("bgm", source));
        return bgm.gameObject;
    }

    /// <summary>The black screen "anmaku", clear at first.</summary>
    static GameObject Fade()
    {
        var screen = Add<SpriteRenderer>("anmaku");
        screen.color = new Color(0, 0, 0, 0);
        var fade = screen.gameObject.AddComponent<FadeSC>();
        fade.fadeImage = screen;
        fade.fadeSpeed = 3;
        return screen.gameObject;
    }

    static GameObject Background(string name, float speed)
    {
        var image = Add<Image>(name);
        image.material = new Material(name);
        // Speeds 0.05, 0.1 and 0.2 give BG3 four times BG1's offset speed.
        image.gameObject.AddComponent<BackGroundMover>().m_offsetSpeed = new Vector2(speed, 0);
        return image.gameObject;
    }

    static void Box(GameObject o, float x, float y, float width, float height)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(x, y);
        box.size = new Vector2(width, height);
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        var o = new GameObject(name);
        // With no parent, the object stays at the root. A parent only hides its children and does
        // not offset them.
        o.transform.parent = parent?.transform;
        // Checking GetComponent first makes Add<Transform> return the Transform the GameObject
        // constructor already added, not a second one.
        return o.GetComponent<T>() ?? o.AddComponent<T>();
    }

    static void Fill(object script, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }

    static GameObject Hidden(GameObject o)
    {
        // Returns the same object so the call can sit inline in Fill. It also ends coroutines
        // owned by scripts that are now hidden.
        o.SetActive(false);
        return o;
    }

    static List<AudioClip> Clips(params string[] names) => names.Select(n => new AudioClip(n)).ToList();
}
