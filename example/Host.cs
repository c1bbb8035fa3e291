/*
 * Drives the game without Unity's player: the static constructor registers the two scene builders,
 * the constructor loads scene 0, and Main passes each input line to Run, which turns it into held
 * keys, frames, a click or a scroll and then renders the screen as text. Frames run through
 * Runtime.Frame and stop as soon as Runtime.quit is set, which also ends Main. Screen picks the
 * title or the match view by whether a StartSceneUI exists, so the same host follows a scene
 * change made by a button.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads scene 0, runs frames on commands read one a line from standard input
/// and prints the screen as text after each. Commands: "KEY... [N]" holds those keys for N frames,
/// "wait N", "click NAME", "scroll NAME V".
/// </summary>
public class Host
{
    static Host()
    {
        // Registration runs once per process, before any Host is built, so the constructor's
        // Load(0) can find the title builder.
        Runtime.RegisterScene(0, Scenes.Title);
        Runtime.RegisterScene(1, Scenes.Match);
    }

    public Host()
    {
        // Resets the quit flag and empties the held keys, so a new host starts fresh even after an
        // earlier one quit.
        Runtime.quit = false;
        Input.SetKeys();
        Runtime.Load(0);
    }

    public static void Main()
    {
        var host = new Host();
        Console.WriteLine(host.Screen());
        string line;
        // Stops at end of input or once a command has set Runtime.quit, such as the Quit button;
        // blank lines are skipped because Run needs at least one word.
        while (!Runtime.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(host.Run(line));
        }
    }

    /// <summary>Runs one command and returns the screen after it.</summary>
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A trailing integer is a count: "Space 3" gives counted true, frames 3 and keys
        // ["Space"], while a lone "5" leaves keys empty and falls through to unknown command.
        bool counted = int.TryParse(words.Last(), out int frames);
        string[] keys = counted ? words[..^1] : words;
        // wait takes exactly one counted argument: "wait 5" runs five frames with no keys held.
        if (words[0] == "wait" && counted && words.Length == 2) Frames(frames);
        else if (words[0] == "click" && words.Length == 2) Use<Button>(words[1], button => button.onClick.Invoke());
        else if (words[0] == "scroll" && words.Length == 3 && float.TryParse(words[2], out float value))
            Use<Scrollbar>(words[1], scrollbar => scrollbar.value = value);
        else if (keys.Length > 0 && keys.All(key => Enum.TryParse(key, out KeyCode _)))
        {
            // Reached only when every word parsed as a KeyCode, so Enum.Parse cannot throw here;
            // the keys are held for the counted frames, or one frame without a count, and released
            // after.
            Input.SetKeys(keys.Select(Enum.Parse<KeyCode>).ToArray());
            Frames(counted ? frames : 1);
            Input.SetKeys();
        }
        else return "unknown command: " + line.Trim();
        return Screen();
    }

    private static void Frames(int count)
    {
        // A count of zero or less runs no frame, and a quit partway through stops the loop so no
        // frame runs after it.
        for (int i = 0; i < count && !Runtime.quit; i++) Runtime.Frame();
    }

    /// <summary>A click or a scroll on a shown control, then one frame; a hidden one does nothing.</summary>
    private static void Use<T>(string name, Action<T> use) where T : Component
    {
        // Takes the first shown object of that name that carries a T; the c => c test uses
        // Object's bool conversion, so an object of that name without a T does not hide a later
        // one that has it.
        T control = Runtime.Objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c);
        if (control) use(control);
        else Console.WriteLine(name + " is not shown");
        // The frame runs even when nothing was found, so a click on a hidden control still
        // advances time.
        Frames(1);
    }

    private static T Find<T>() => Runtime.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    public string Screen()
    {
        StartSceneUI title = Find<StartSceneUI>();
        // The title scene has a StartSceneUI and the match has none, so its presence chooses the
        // view.
        return title ? TitleScreen(title) : MatchScreen();
    }

    private static string TitleScreen(StartSceneUI ui)
    {
        // Lists only active direct children of Canvas that carry a Button, so the Setting panel's
        // own buttons appear on the Help line instead.
        string buttons = string.Join(" | ", Runtime.Objects.Where(o => o.GetComponent<Button>() && o.transform.parent?.gameObject.name == "Canvas" && o.activeSelf)
            .Select(o => $"{o.name} at ({o.transform.localPosition.x}, {o.transform.localPosition.y})"));
        string help = !ui.Setting.activeSelf ? "closed"
            : $"page {ui.LookingPage} of 0..{ui.MaxPage} ({ui.Setting.GetComponent<Image>().sprite.name}), buttons: "
              + string.Join(" ", Enumerable.Range(0, ui.Setting.transform.childCount).Select(ui.Setting.transform.GetChild)
                  .Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.name));
        return $"Title: {buttons}\nHelp: {help}";
    }

    private static string MatchScreen()
    {
        BackStage stage = Find<BackStage>();
        MusicPlayer music = Find<MusicPlayer>();
        string drops = string.Join(" | ", Runtime.Objects.Select(o => o.GetComponent<WaterdropControl>()).Where(d => d)
            .Select(d => $"{d.Volume:0.00} at ({d.transform.position.x:0.00}, {d.transform.position.y:0.00})"
                         + (d.State == GeneralData.WaterdropState_Drag ? " held" : "")));
        string effects = string.Join(", ", music.sources.Select(s => s.isPlaying ? s.clip.name : "-"));
        // The banner suffix sits inside the winner branch only, so "none" never gets one:
        // WinnerBelong 0 with Winwin active prints "Blue (banner ..., alpha ...)".
        string winner = stage.WinnerBelong < 0 ? "none" : (stage.WinnerBelong == 0 ? "Blue" : "Green")
            + (stage.Winwin.activeSelf ? $" (banner {stage.Winwin.GetComponent<Image>().sprite.name}, alpha {stage.Winwin.GetComponent<Image>().color.a:0.00})" : "");
        // PadRight(1, '-') turns an empty effect list into "-" and leaves any listed name
        // unchanged.
        return string.Join("\n", stage.Slimes.Select(SlimeLine)) + "\n"
            + $"Drops: {(drops.Length > 0 ? drops : "none")}\n"
            + $"Effects: {string.Join(" ", Runtime.Objects.Where(o => o.GetComponent<SEDestroy>()).Select(o => o.name)).PadRight(1, '-')}\n"
            + $"Paused: {(stage.GamePause ? "yes" : "no")} | settings: {(stage.Setting.activeSelf ? "open" : "closed")} | winner: {winner}\n"
            + $"Music: {(music.backmusic.isPlaying ? music.backmusic.clip.name : "-")} at {music.backmusic.volume:0.00} | effects at {music.sources[0].volume:0.00}: {effects}";
    }

    private static string SlimeLine(SlimeControl slime)
    {
        string name = slime.SlimeBelong == GeneralData.BlueSlimeBelong ? "Blue" : "Green";
        // The order must follow the KnownSkills indexes, so index 0 prints as Ray.
        string[] skillNames = { "Ray", "Absorb", "Photosynthesis", "Separation" };
        string skills = string.Join(",", skillNames.Where((_, i) => slime.KnownSkills[i]));
        string line = $"{name}: height {slime.transform.position.y:0.00} aim {slime.CollmationAngle:0.0} | level {slime.Level} quantity {slime.QuantityLevel} speed {slime.SpeedLevel}"
            + $" skills {(skills.Length > 0 ? skills : "none")} | tank {slime.DigestionTank:0.00}/{slime.DigestionTankMax} ({slime.DigestionTankImage.fillAmount:0.00})"
            + $" level bar {slime.LevelupTank:0.00}/{slime.LevelupTankMax} ({slime.LevelupTankImage.fillAmount:0.00}) | score {slime.ScoreText.text}"
            + $" | tentacles out {slime.isShootingNum} lost {slime.LossTentacleNum}";
        if (slime.ishitted) line += $" | stunned {slime.hittedTimer:0.00}s";
        if (slime.Crown.activeSelf) line += " | crown";
        // The cursor's row is its y looked up in LevelUI_Y plus one, so a y missing from the table
        // prints 0; options are named by their current sprites.
        if (slime.isLevelUping)
            line += $" | level-up menu: cursor on {Array.IndexOf(GeneralData.LevelUI_Y, slime.LevelPoint[0].transform.localPosition.y) + 1} of "
                + string.Join(" ", slime.LevelPoint.Skip(1).Select(p => p.GetComponent<Image>().sprite.name));
        // Both ray endpoints are cut to 2D for printing.
        if (slime.KnownSkills[GeneralData.Skill_Ray])
            line += $" | ray {(Vector2)slime.uniqueskill.line.GetPosition(0)} to {(Vector2)slime.uniqueskill.line.GetPosition(1)}";
        return line;
    }
}
