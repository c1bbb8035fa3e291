/*
 * Builds each scene's object tree in code so the host can load it by number: Make creates a named
 * object under a parent at a local position, MakeButton adds an Image and a Button wired to one
 * callback, and Title and Match assemble the two scenes from these. Match fills the MusicPlayer,
 * BackStage and both slimes with the references they read, turns the explosion, level-up, water
 * drop and tentacle into prefabs, and hands the tentacle and level-up prefab to each slime. The
 * names given here are what Host's screen text and its click and scroll commands look up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code, as their scene files would: scene 0 is the title, scene 1 the
/// match. Art is blank placeholder sprites and audio is named placeholder clips.
/// </summary>
public static class Scenes
{
    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        // The parent is set before the position, so the position is local to it; with no parent it
        // is the world position.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    private static GameObject MakeButton(string name, Transform parent, Action onClick, float x = 0, float y = 0)
    {
        GameObject made = Make(name, parent, x, y);
        made.AddComponent<Image>();
        // Each button runs only the one callback given here.
        made.AddComponent<Button>().onClick.AddListener(onClick);
        return made;
    }

    public static void Title()
    {
        Transform canvas = Make("Canvas").transform;
        StartSceneUI ui = Make("StartSceneUI").AddComponent<StartSceneUI>();
        // Start and Continue both call GotoGame; Help is not kept in ui.button.
        ui.button[0] = MakeButton("Start", canvas, ui.GotoGame, 0, -90);
        ui.button[1] = MakeButton("Continue", canvas, ui.GotoGame, 0, -230);
        ui.button[2] = MakeButton("Quit", canvas, ui.QuitGame, 0, -360);
        MakeButton("Help", canvas, ui.OpenSetting, 400, -360);
        ui.set = false;

        ui.MaxPage = 2;
        // Pages run from 0 to MaxPage, so MaxPage 2 gives three sprites, help0 to help2, and Pics
        // needs at least three slots.
        for (int i = 0; i <= ui.MaxPage; i++) ui.Pics[i] = new Sprite("help" + i);
        ui.Setting = Make("Setting", canvas);
        // The panel opens on page 0's sprite; Close, Previous and Next are its children, so Host
        // lists them under Help rather than Title.
        ui.Setting.AddComponent<Image>().sprite = ui.Pics[0];
        MakeButton("Close", ui.Setting.transform, ui.CloseSetting, 300, 200);
        ui.startb = MakeButton("Previous", ui.Setting.transform, ui.LastPage, -300, 0);
        ui.nextb = MakeButton("Next", ui.Setting.transform, ui.NextPage, 300, 0);
    }

    /// <summary>
    /// ClipNames and ClipLengths pair by index, each length in seconds: Move lasts 0.5.
    /// </summary>
    public static readonly string[] ClipNames = { "MainMusic", "ViceMusic", "Move", "Shooting", "Touch", "Absorb", "Levelup", "Attack", "Ding" };
    private static readonly float[] ClipLengths = { 120f, 60f, 0.5f, 0.3f, 0.2f, 0.5f, 1f, 0.4f, 0.5f };

    /// <summary>
    /// Read by index to fill IconImage, so IconImage can hold at most these 20 names.
    /// </summary>
    private static readonly string[] IconNames =
    {
        "quantity-off", "quantity", "speed-off", "speed", "skill-off", "skill", "Ray", "Absorb", "Photosynthesis", "Separation",
        "icon10", "icon11", "icon12", "icon13", "icon14", "icon15", "icon16", "icon17", "BlueWin", "GreenWin",
    };

    public static void Match()
    {
        Transform canvas = Make("Canvas").transform;

        GameObject player = Make("MusicPlayer");
        MusicPlayer music = player.AddComponent<MusicPlayer>();
        music.listener = player.AddComponent<AudioListener>();
        for (int i = 0; i < ClipNames.Length; i++) music.audios[i] = new AudioClip(ClipNames[i], ClipLengths[i]);
        music.backmusic = player.AddComponent<AudioSource>();
        // Background music loops at half volume until the settings scrollbar changes it.
        music.backmusic.loop = true;
        music.backmusic.volume = 0.5f;
        for (int i = 0; i < music.sources.Length; i++) music.sources[i] = player.AddComponent<AudioSource>();
        // Sources 3 and 4 loop the Move clip, taken from audios by GeneralData's index.
        for (int i = 3; i <= 4; i++)
        {
            music.sources[i].clip = music.audios[GeneralData.Audio_Move];
            music.sources[i].loop = true;
        }

        BackStage stage = Make("BackStage").AddComponent<BackStage>();
        stage.WaterdropCollect = Make("Drops");
        for (int i = 0; i < stage.IconImage.Length; i++) stage.IconImage[i] = new Sprite(IconNames[i]);
        stage.Winwin = Make("Winner", canvas);
        stage.Winwin.AddComponent<Image>();
        stage.Setting = Make("Setting", canvas);
        stage.Setting.AddComponent<Image>();
        MakeButton("Continue", stage.Setting.transform, stage.CloseSetting, 0, 100);
        MakeButton("Title", stage.Setting.transform, stage.BackTitle, 0, 0);
        MakeButton("Quit", stage.Setting.transform, stage.QuitGame, 0, -100);
        music.scrollbar = Make("Volume", stage.Setting.transform, 0, -200).AddComponent<Scrollbar>();
        // Set before the listener is added, so this starting value cannot reach SetVolume.
        music.scrollbar.value = 1f;
        music.scrollbar.onValueChanged.AddListener(_ => music.SetVolume());

        // Walls just outside the stage, so a tentacle crosses it in about two seconds.
        foreach ((string name, float x, float y, float width, float height) in new[]
            { ("WallLeft", -6.5f, 0f, 1f, 14f), ("WallRight", 6.5f, 0f, 1f, 14f), ("WallTop", 0f, 6f, 14f, 1f), ("WallBottom", 0f, -6f, 14f, 1f) })
        {
            GameObject wall = Make(name, null, x, y);
            wall.tag = "Wall";
            wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }

        // Components go onto the object that Prefab returns, so each copy made by Instantiate
        // carries them.
        GameObject explosion = Runtime.Prefab(Make("Explosion"));
        explosion.AddComponent<SEDestroy>().DestroyTime = 0.5f;
        GameObject levelup = Runtime.Prefab(Make("Levelup"));
        levelup.AddComponent<SEDestroy>().DestroyTime = 1f;

        GameObject drop = Runtime.Prefab(Make("Waterdrop"));
        drop.tag = "WaterDrop";
        drop.AddComponent<WaterdropControl>();
        drop.AddComponent<Animator>();
        drop.AddComponent<CircleCollider2D>().radius = 0.5f;
        stage.Waterdrop = drop;

        GameObject tentacle = Make("Tentacle");
        tentacle.tag = "Tentacle";
        TentacleManager manager = tentacle.AddComponent<TentacleManager>();
        manager.tentacleSpeedCoefficient = 0.1f;
        manager.Explosion = explosion;
        manager.WaterDrop = drop;
        SpriteRenderer body = tentacle.AddComponent<SpriteRenderer>();
        // Pivot (0, 0.5) puts the object at the middle of the sprite's left edge, so a growing
        // size.x stretches the body away from it; width 0 means it starts with no length.
        body.sprite = new Sprite("tentacle", 0f, 0.5f);
        body.size = new Vector2(0f, 0.3f);
        // No size is given, so the box takes the sprite's size and pivot and grows with the body.
        tentacle.AddComponent<BoxCollider2D>();
        GameObject ball = Make("Ball", tentacle.transform);
        // The Ball child is copied with each tentacle and carries its own small hit circle.
        ball.AddComponent<AttackerManager>();
        ball.AddComponent<CircleCollider2D>().radius = 0.2f;
        Runtime.Prefab(tentacle);

        // Slimes start five units left and right of centre, just inside the side walls at 6.5.
        stage.Slimes[0] = Slime("Blue", GeneralData.BlueSlimeBelong, -5f, stage, music, canvas, tentacle, levelup);
        stage.Slimes[1] = Slime("Green", GeneralData.GreenSlimeBelong, 5f, stage, music, canvas, tentacle, levelup);
    }

    private static SlimeControl Slime(string name, int belong, float x, BackStage stage, MusicPlayer music, Transform canvas,
        GameObject tentacle, GameObject levelup)
    {
        GameObject body = Make(name + "Slime", null, x, 0);
        // Green is mirrored, so its tentacles (turned 180 - aim) go where its aim points.
        if (belong == GeneralData.GreenSlimeBelong) body.transform.localScale = new Vector3(1, -1, 1);
        body.AddComponent<Animator>();
        SlimeControl slime = body.AddComponent<SlimeControl>();
        slime.SlimeBelong = belong;
        slime.backstage = stage;
        slime.music = music;
        slime.prefabTentacle = tentacle;
        slime.Leup = levelup;
        // Arrow, crown and skill follow the slime's body; tank, level bar, score, hint and level
        // points sit on the canvas.
        slime.AttackArrow = Make(name + "Arrow", body.transform);
        slime.Crown = Make(name + "Crown", body.transform, 0, 1);
        slime.DigestionTankImage = Make(name + "Tank", canvas).AddComponent<Image>();
        slime.LevelupTankImage = Make(name + "LevelBar", canvas).AddComponent<Image>();
        slime.ScoreText = Make(name + "Score", canvas).AddComponent<Text>();
        slime.Levll = Make(name + "LevelHint", canvas);
        for (int i = 0; i < slime.LevelPoint.Length; i++)
        {
            // Slot 0 is the cursor and later slots are options, the split Host relies on when it
            // prints the level-up menu.
            slime.LevelPoint[i] = Make(name + (i == 0 ? "Cursor" : "Option" + i), canvas);
            slime.LevelPoint[i].AddComponent<Image>();
        }
        GameObject skill = Make(name + "Skill", body.transform);
        slime.uniqueskill = skill.AddComponent<UniqueSkill>();
        // UniqueSkill gets its slime and line here, and Host reads the line back when it prints
        // the ray.
        slime.uniqueskill.slime = slime;
        slime.uniqueskill.line = skill.AddComponent<LineRenderer>();
        return slime;
    }
}
