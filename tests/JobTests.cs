/*
 * Drives the title screen and the match through the Play base class, whose Run takes text commands
 * such as "click Start", key names or "wait 10" and returns the screen text. The tests check that
 * text and the live game objects. Almost every match test calls Match first, then reads Blue,
 * Green, Drops and Tentacle between commands, so each check sees the state after exactly the
 * frames it asked for. Waits are counted in frames of Time.deltaTime, which is why expected
 * volumes and speeds multiply by it. The one test that changes the title scene registration puts
 * it back in a finally block, so later tests start from the default scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the title and of the match.</summary>
public class JobTests : Play
{
    /// <summary>
    /// Without the set flag the title shows two buttons at y -155 and -295; with it, Continue is
    /// added and all three shift up, to -90, -230 and -360.
    /// </summary>
    [Fact]
    public void TitleHidesContinueWithoutSaveAndShowsAllThreeWithOne()
    {
        Assert.StartsWith("Title: Start at (0, -155) | Quit at (0, -295) | Help", host.Screen());
        try
        {
            // The registered scene also sets set on StartSceneUI, and a new Host is created
            // afterwards so that this scene is the one it loads.
            Runtime.RegisterScene(0, () => { Scenes.Title(); Find<StartSceneUI>("StartSceneUI").set = true; });
            Assert.StartsWith("Title: Start at (0, -90) | Continue at (0, -230) | Quit at (0, -360) | Help", new Host().Screen());
        }
        finally
        {
            // Restoring the plain title in finally stops the altered registration from leaking
            // into other tests, even when the assertion above fails.
            Runtime.RegisterScene(0, Scenes.Title);
        }
    }

    [Fact]
    public void HelpPagesThroughEveryPictureBothWaysAndCloses()
    {
        // Pages run 0..2: Previous is absent on page 0 and Next on page 2, so walking forward and
        // back checks both edges before Close.
        Assert.EndsWith("Help: page 0 of 0..2 (help0), buttons: Close Next", Run("click Help"));
        Assert.EndsWith("Help: page 1 of 0..2 (help1), buttons: Close Previous Next", Run("click Next"));
        Assert.EndsWith("Help: page 2 of 0..2 (help2), buttons: Close Previous", Run("click Next"));
        Assert.EndsWith("Help: page 1 of 0..2 (help1), buttons: Close Previous Next", Run("click Previous"));
        Assert.EndsWith("Help: page 0 of 0..2 (help0), buttons: Close Next", Run("click Previous"));
        Assert.EndsWith("Help: closed", Run("click Close"));
    }

    [Fact]
    public void StartLoadsTheMatch()
    {
        // Start replaces the title with the match: the screen begins with Blue's status line, the
        // StartSceneUI object is gone and the stage holds two slimes.
        Assert.StartsWith("Blue: height 0.00", Run("click Start"));
        Assert.Null(GameObject.Find("StartSceneUI"));
        Assert.Equal(2, Stage.Slimes.Length);
    }

    [Fact]
    public void QuitEndsTheProgramFromTheTitleAndFromTheMatchSettings()
    {
        // Quit on the title sets Runtime.quit at once, while in the match Quit has no effect until
        // Escape has opened the settings.
        Run("click Quit");
        Assert.True(Runtime.quit);

        var match = new Host();
        match.Run("click Start");
        match.Run("click Quit");
        Assert.False(Runtime.quit);
        match.Run("Escape");
        match.Run("click Quit");
        Assert.True(Runtime.quit);
    }

    [Fact]
    public void DropsSpawnOnTheirTimerGrowInFallAndAreRemovedBelowTheStage()
    {
        // The first drop is absent after 10 frames and present after 11. It starts at height 5,
        // with x within ±2.75, volume 3 to 4 and zero scale, so it grows in from nothing.
        Match();
        Run("wait 10");
        Assert.Empty(Drops());
        Run("wait 1");
        WaterdropControl drop = Assert.Single(Drops());
        Assert.Equal(5f, drop.transform.position.y, 3);
        Assert.InRange(drop.transform.position.x, -2.75f, 2.75f);
        Assert.InRange(drop.Volume, 3, 4);
        Assert.Equal(0f, drop.transform.localScale.x);

        // The scale 60 frames later lies strictly between zero and WaterSize(Volume). The next
        // drop arrives at frame 171 (11 + 160), not at 170.
        Run("wait 60");
        Assert.InRange(drop.transform.localScale.x, 0.01f, GeneralData.WaterSize(drop.Volume) - 0.01f);
        Run("wait 99");
        Assert.Single(Drops());
        Run("wait 1");
        Assert.Equal(2, Drops().Count);

        // Once below WaterdropDownLine, one frame raises Speed by 2 × Gravity × deltaTime, and the
        // drop must be destroyed within the next 100 frames.
        Until(() => drop.transform.position.y < GeneralData.WaterdropDownLine, 600);
        float speed = drop.Speed;
        Run("wait 1");
        Assert.Equal(2 * GeneralData.Gravity * Time.deltaTime, drop.Speed - speed, 4);
        Until(() => !drop, 100);
    }

    [Fact]
    public void MoveKeysMoveEachSlimeWithinItsHeightsWithSoundAndAnimation()
    {
        // Ten frames of W and DownArrow move Blue up and Green down by 0.4, which is 0.04 per
        // frame. They also set moving to ±1 and play sources 3 and 4, and one idle frame stops
        // both sounds and resets moving.
        Match();
        Run("W DownArrow 10");
        Assert.Equal(0.4f, Blue.transform.position.y, 3);
        Assert.Equal(-0.4f, Green.transform.position.y, 3);
        Assert.Equal(1, Blue.anim.GetInteger("moving"));
        Assert.Equal(-1, Green.anim.GetInteger("moving"));
        Assert.True(Music.sources[3].isPlaying && Music.sources[4].isPlaying);

        Run("wait 1");
        Assert.False(Music.sources[3].isPlaying || Music.sources[4].isPlaying);
        Assert.Equal(0, Blue.anim.GetInteger("moving"));

        // Holding keys long enough shows the limits: Blue stops within 4 to 4.05 going up, and
        // both slimes stop within -3.05 to -3 going down.
        Run("W 300");
        Assert.InRange(Blue.transform.position.y, 4f, 4.05f);
        Run("S DownArrow 400");
        Assert.InRange(Blue.transform.position.y, -3.05f, -3f);
        Assert.InRange(Green.transform.position.y, -3.05f, -3f);
    }

    [Fact]
    public void AimSweepsBetweenItsLimitsAndEachShotReversesIt()
    {
        // After 10 frames the aim is 15 degrees; one shot from each slime then turns its sweep
        // direction to Down.
        Match();
        Run("wait 10");
        Assert.Equal(15f, Blue.CollmationAngle, 3);
        Run("D LeftArrow", "wait 1");
        Assert.Equal(GeneralData.SlimeCollmationDirectionDown, Blue.CollmationDirection);
        Assert.Equal(GeneralData.SlimeCollmationDirectionDown, Green.CollmationDirection);

        // Sampling 250 frames covers a full sweep, so both extremes near ±80 degrees are seen; the
        // loop starts both trackers at 0, which the sweep passes through.
        float highest = 0, lowest = 0;
        for (int i = 0; i < 250; i++)
        {
            Run("wait 1");
            highest = System.Math.Max(highest, Blue.CollmationAngle);
            lowest = System.Math.Min(lowest, Blue.CollmationAngle);
        }
        Assert.InRange(highest, 80f, 81.5f);
        Assert.InRange(lowest, -81.5f, -80f);
        // The arrow's rotated right vector has a y equal to the sine of the current aim, so the
        // arrow follows the angle.
        Vector3 arrow = Blue.AttackArrow.transform.rotation * Vector3.right;
        Assert.Equal(System.MathF.Sin(Blue.CollmationAngle * Mathf.Deg2Rad), arrow.y, 3);
    }

    [Fact]
    public void ShotsFollowTheAimAtTheirSpeedWithinTheQuantityAndFreeTheirSlotWhenHome()
    {
        Match();
        // The aim is read after the first press, and the second press adds no tentacle, so each
        // slime keeps exactly one out.
        Run("wait 5", "D LeftArrow");
        float blueAim = Blue.CollmationAngle * Mathf.Deg2Rad, greenAim = Green.CollmationAngle * Mathf.Deg2Rad;
        Run("D LeftArrow");
        Assert.Equal(1, Blue.isShootingNum);
        Assert.Equal(1, Green.isShootingNum);

        // Ten frames later the sprite is 1 unit long, and the ball sits at (cos, sin) of the aim
        // from Blue, negated for Green, which faces the other way.
        Run("wait 9");
        Vector3 blueReach = Tentacle(Blue).ball.position - Blue.transform.position;
        Vector3 greenReach = Tentacle(Green).ball.position - Green.transform.position;
        Assert.Equal(1f, Tentacle(Blue).spriteRenderer.size.x, 3);
        Assert.Equal(System.MathF.Cos(blueAim), blueReach.x, 3);
        Assert.Equal(System.MathF.Sin(blueAim), blueReach.y, 3);
        Assert.Equal(-System.MathF.Cos(greenAim), greenReach.x, 3);
        Assert.Equal(-System.MathF.Sin(greenAim), greenReach.y, 3);

        // Extension ends first, then the count falls to zero and the tentacle is gone, which frees
        // the slot.
        Until(() => !Tentacle(Blue).isExtending && !Tentacle(Green).isExtending, 150);
        Until(() => Blue.isShootingNum == 0 && Green.isShootingNum == 0, 150);
        Assert.Null(Tentacle(Blue));
    }

    [Fact]
    public void ATipTakesAFallingDropWholeAndTheSlimeDrinksItAfterThreeTenthsOfASecond()
    {
        Match();
        // Firing at frame 34 lets Blue's tip meet the first drop, which is then parented to the
        // ball while extension stops.
        Run("wait 34", "D");
        Until(() => Drops().Any(d => d.State == GeneralData.WaterdropState_Drag));
        WaterdropControl drop = Drops().Single(d => d.State == GeneralData.WaterdropState_Drag);
        float volume = drop.Volume;
        Assert.Same(Tentacle(Blue).ball, drop.transform.parent);
        Assert.False(Tentacle(Blue).isExtending);

        // The tanks stay empty 10 frames after the tentacle is home and the drop is gone by 20.
        // Its volume is split between DigestionTank and LevelupTank because digestion may already
        // have begun.
        Until(() => Blue.isShootingNum == 0);
        Assert.Equal(0f, Blue.DigestionTank);
        Run("wait 10");
        Assert.Equal(0f, Blue.DigestionTank);
        Run("wait 10");
        Assert.False(drop);
        Assert.Equal(volume, Blue.DigestionTank + Blue.LevelupTank, 3);
        Assert.True(Blue.anim.GetBool("drink"));
    }

    [Fact]
    public void TwoDropsBroughtHomeWithinTheDelayAreBothDrunk()
    {
        Match();
        // Quantity level 2 lets both presses fire, and the volumes of both carried drops must
        // reach the tanks.
        Blue.QuantityLevel = 2;
        Run("wait 34", "D", "D");
        Until(() => Drops().Count(d => d.State == GeneralData.WaterdropState_Drag) == 2);
        float carried = Drops().Where(d => d.State == GeneralData.WaterdropState_Drag).Sum(d => d.Volume);
        Until(() => Blue.isShootingNum == 0);
        Run("wait 20");
        Assert.Equal(carried, Blue.DigestionTank + Blue.LevelupTank, 3);
    }

    [Fact]
    public void ATipHalvesADropHeldByTheOtherSlimeAndBringsTheCopyHome()
    {
        Match();
        // This timing has Green's tentacle holding a drop when Blue fires into it.
        Run("wait 121", "LeftArrow", "wait 97");
        WaterdropControl held = Drops().Single(d => d.State == GeneralData.WaterdropState_Drag);
        float whole = held.Volume;
        Run("D");
        Until(() => held.isDivided, 100);
        WaterdropControl copy = Drops().Single(d => d.isDivided && d != held);
        // Halving gives exactly whole / 2 to each part, checked without tolerance; the copy hangs
        // on Blue's ball and the original stays on Green's.
        Assert.Equal(whole / 2, held.Volume);
        Assert.Equal(whole / 2, copy.Volume);
        Assert.Same(Tentacle(Blue).ball, copy.transform.parent);
        Assert.Same(Tentacle(Green).ball, held.transform.parent);

        Until(() => Blue.isShootingNum == 0);
        Run("wait 20");
        Assert.Equal(whole / 2, Blue.DigestionTank + Blue.LevelupTank, 3);
    }

    [Fact]
    public void TheTankDrainsIntoTheLevelBarAndTheScoreWithTheirBars()
    {
        Match();
        // 50 frames digest between 0.1 and 1 of the 12, and the same amount reaches LevelupTank
        // and Score. The fills divide by 30 and 15, and the text shows the integer part of the
        // score.
        Blue.DigestionTank = 12;
        Run("wait 50");
        float digested = 12 - Blue.DigestionTank;
        Assert.InRange(digested, 0.1f, 1f);
        Assert.Equal(digested, Blue.LevelupTank, 3);
        Assert.Equal(digested, Blue.Score, 3);
        Assert.Equal(Blue.DigestionTank / 30, Blue.DigestionTankImage.fillAmount, 4);
        Assert.Equal(Blue.LevelupTank / 15, Blue.LevelupTankImage.fillAmount, 4);
        Assert.Equal(((int)Blue.Score).ToString(), Blue.ScoreText.text);
    }

    [Fact]
    public void AFullLevelBarOpensTheMenuWhoseCursorWrapsAndWhoseChoiceIsTaken()
    {
        Match();
        // A full level bar plus 1 in the tank means one frame of digestion triggers the level-up,
        // which takes Blue to level 2, where the maxima become 45 and 30.
        foreach (SlimeControl slime in new[] { Blue, Green })
        {
            slime.LevelupTank = 15;
            slime.DigestionTank = 1;
        }
        string screen = Run("wait 1");
        Assert.Equal(2, Blue.Level);
        Assert.Equal(45, Blue.DigestionTankMax);
        Assert.Equal(30, Blue.LevelupTankMax);
        Assert.True(Blue.Levll.activeSelf && Green.isLevelUping);
        Assert.Contains("level-up menu: cursor on 1 of quantity speed", screen);

        // W wraps the cursor from 1 to 3 and S wraps back to 1; only the first screen line is
        // checked. S then A picks the second option, raising SpeedLevel and adding a Levelup
        // effect.
        Assert.Contains("cursor on 3", Run("W").Split('\n')[0]);
        Assert.Contains("cursor on 1", Run("S").Split('\n')[0]);
        Run("S", "A");
        Assert.Equal(2, Blue.SpeedLevel);
        Assert.False(Blue.isLevelUping || Blue.Levll.activeSelf);
        Assert.NotNull(Blue.transform.Find("Levelup(Clone)"));

        // Green drives the same menu with UpArrow and RightArrow; the option reached teaches
        // exactly one skill.
        Run("UpArrow", "RightArrow");
        Assert.Single(Green.KnownSkills, known => known);
        Assert.NotNull(Green.transform.Find("Levelup(Clone)"));

        // At MaxLevel even a bar of 1000 neither raises Level nor opens the menu.
        Blue.Level = GeneralData.MaxLevel;
        Blue.LevelupTank = 1000;
        Blue.DigestionTank = 1;
        Run("wait 1");
        Assert.Equal(GeneralData.MaxLevel, Blue.Level);
        Assert.False(Blue.isLevelUping);
    }

    [Fact]
    public void HittingATentacleDestroysItStunsItsSlimeAndTurnsItsLossIntoADrop()
    {
        Match();
        Green.DigestionTank = 20;
        // Blue's tip strikes Green's tentacle. The loss drop is the only one above 5, because
        // spawned drops hold 3 to 4, and its volume is 30 × LossCoefficient.
        Run("wait 1", "LeftArrow", "wait 106", "D");
        Until(() => Green.ishitted, 100);
        Assert.Equal(30 * GeneralData.LossCoefficient, Drops().Single(d => d.Volume > 5).Volume, 3);
        Assert.Equal(1, Green.LossTentacleNum);
        Assert.Equal(0, Green.isShootingNum);
        Assert.Contains("Explosion(Clone)", Run("wait 1"));
        Assert.Null(Tentacle(Green));

        // While hit, Green ignores moving and shooting; 150 frames later ishitted and
        // LossTentacleNum are reset.
        Run("UpArrow 10", "LeftArrow");
        Assert.Equal(0f, Green.transform.position.y);
        Assert.Equal(0, Green.isShootingNum);
        Run("wait 150");
        Assert.False(Green.ishitted);
        Assert.Equal(0, Green.LossTentacleNum);
    }

    [Fact]
    public void AHitTentacleLetsItsDropGoWithTheLossAdded()
    {
        Match();
        // When the struck tentacle carries a drop, the drop is unparented and set back to the
        // normal state, with 30 × LossCoefficient added to its volume.
        Run("wait 121", "LeftArrow", "wait 94", "D");
        WaterdropControl held = Drops().Single(d => d.State == GeneralData.WaterdropState_Drag);
        float volume = held.Volume;
        Green.DigestionTank = 10;
        Until(() => Green.ishitted, 100);
        Run("wait 5");
        Assert.True(held);
        Assert.Null(held.transform.parent);
        Assert.Equal(GeneralData.WaterdropState_Normal, held.State);
        Assert.Equal(volume + 30 * GeneralData.LossCoefficient, held.Volume, 3);
    }

    [Fact]
    public void RayDrawsToTheWallAlongTheAimAndPhotosynthesisFillsTheTank()
    {
        Match();
        Blue.KnownSkills[GeneralData.Skill_Ray] = Green.KnownSkills[GeneralData.Skill_Ray] = true;
        Blue.KnownSkills[GeneralData.Skill_Photosynthesis] = true;
        Run("wait 5");
        float slope = System.MathF.Tan(Blue.CollmationAngle * Mathf.Deg2Rad);
        // The ray runs from (-5, 0, -1) to the wall at x = 6, so its end height is 11 × tan(aim);
        // Green's ray mirrors this to x = -6 and -11 × tan.
        Assert.Equal(new Vector3(-5, 0, -1), Blue.uniqueskill.line.GetPosition(0));
        Assert.Equal(6f, Blue.uniqueskill.line.GetPosition(1).x, 3);
        Assert.Equal(11 * slope, Blue.uniqueskill.line.GetPosition(1).y, 3);
        Assert.Equal(-6f, Green.uniqueskill.line.GetPosition(1).x, 3);
        Assert.Equal(-11 * slope, Green.uniqueskill.line.GetPosition(1).y, 3);

        // Photosynthesis adds nothing up to frame 495 and 30 × PhotosynthesisCoefficient by frame
        // 505.
        Run("wait 490");
        Assert.Equal(0f, Blue.DigestionTank + Blue.LevelupTank);
        Run("wait 10");
        Assert.Equal(30 * GeneralData.PhotosynthesisCoefficient, Blue.DigestionTank + Blue.LevelupTank, 3);
    }

    [Fact]
    public void AbsorbSlowsTheTentacleAndDrainsItsDropWhileCarried()
    {
        Match();
        Green.KnownSkills[GeneralData.Skill_Absorb] = true;
        Run("wait 34", "D LeftArrow", "wait 1");
        // Green knows Absorb, so its tentacle speed is 0.1 × AbsorbSlowCoefficient, while Blue's
        // stays at 0.1.
        Assert.Equal(0.1f * GeneralData.AbsorbSlowCoefficient, Tentacle(Green).tentacleSpeed, 4);
        Assert.Equal(0.1f, Tentacle(Blue).tentacleSpeed, 4);

        Until(() => Drops().Any(d => d.State == GeneralData.WaterdropState_Drag));
        WaterdropControl drop = Drops().Single(d => d.State == GeneralData.WaterdropState_Drag);
        // With Absorb, 10 frames drain 10 × deltaTime × AbsorbCoefficient from the carried drop,
        // and all of it appears in Blue's tanks.
        Blue.KnownSkills[GeneralData.Skill_Absorb] = true;
        float volume = drop.Volume;
        Run("wait 10");
        Assert.Equal(volume - 10 * Time.deltaTime * GeneralData.AbsorbCoefficient, drop.Volume, 3);
        Assert.Equal(volume - drop.Volume, Blue.DigestionTank + Blue.LevelupTank, 3);

        // A drop drained to nothing leaves the tentacle drawing back at its own speed.
        drop.Volume = Time.deltaTime * GeneralData.AbsorbCoefficient / 2;
        // Half of one frame's drain empties the drop in one frame, so on the next frame the sprite
        // shrinks by exactly tentacleSpeed.
        Run("wait 1");
        float length = Tentacle(Blue).spriteRenderer.size.x;
        Run("wait 1");
        Assert.Equal(length - Tentacle(Blue).tentacleSpeed, Tentacle(Blue).spriteRenderer.size.x, 4);
    }

    [Fact]
    public void AScoreAbove250ShowsTheCrownAndFadingBannerPlaysTheSecondMusicAndPausesFourSeconds()
    {
        Match();
        Run("wait 20");
        // Score 251 crosses 250 on the next frame: WinnerBelong becomes 1, only Green's crown
        // shows and the music switches to ViceMusic.
        Green.Score = 251;
        Run("wait 1");
        int drops = Drops().Count;
        Assert.Equal(1, Stage.WinnerBelong);
        Assert.True(Green.Crown.activeSelf && !Blue.Crown.activeSelf);
        Assert.Equal("ViceMusic", Music.backmusic.clip.name);
        // Over 24 frames the banner's alpha rises from 0.0 to 0.5 while the game is paused.
        Assert.Contains("winner: Green (banner GreenWin, alpha 0.0", Run("wait 1"));
        Assert.Contains("alpha 0.5", Run("wait 24"));
        Assert.True(Stage.GamePause);

        // The drop count stays unchanged through the pause; about 200 frames after the score
        // change the banner hides and the pause ends.
        Run("wait 170");
        Assert.Equal(drops, Drops().Count);
        Run("wait 5");
        Assert.False(Stage.Winwin.activeSelf || Stage.GamePause);
    }

    [Fact]
    public void EscapePausesWithTheSettingsWhoseButtonsResumeOrGoBackToTheTitle()
    {
        Match();
        Run("wait 20");
        WaterdropControl drop = Drops().Single();
        // While paused, W and D neither move nor shoot and the drop stays at its height. Continue
        // resumes play, and Escape then Title returns to the title screen.
        Assert.Contains("Paused: yes | settings: open", Run("Escape"));
        float height = drop.transform.position.y;
        Run("W 10", "D");
        Assert.Equal(0f, Blue.transform.position.y);
        Assert.Equal(0, Blue.isShootingNum);
        Assert.Equal(height, drop.transform.position.y);

        Assert.Contains("Paused: no | settings: closed", Run("click Continue"));
        Run("W 10");
        Assert.True(Blue.transform.position.y > 0);
        Assert.StartsWith("Title:", Run("Escape", "click Title"));
    }

    [Fact]
    public void TheVolumeScrollbarSetsTheMusicToHalfAndTheEffectsToItsValue()
    {
        Match();
        // A scroll value of 0.4 sets the music to half, 0.20, and every effect source to 0.4.
        Assert.EndsWith("Music: MainMusic at 0.20 | effects at 0.40: -, -, -, -, -", Run("Escape", "scroll Volume 0.4"));
        Assert.All(Music.sources, source => Assert.Equal(0.4f, source.volume, 4));
    }

    [Fact]
    public void MusicAndEffectsPlayOnTheirSources()
    {
        Match();
        Assert.True(Music.backmusic.isPlaying && Music.backmusic.loop);
        Assert.Equal("MainMusic", Music.backmusic.clip.name);
        // Of the five effect sources, the two shots play on the first two and the moves on the
        // last two.
        Assert.EndsWith("effects at 1.00: Shooting, Shooting, -, Move, Move", Run("D", "LeftArrow", "W UpArrow"));
    }

    [Fact]
    public void EffectsRemoveThemselvesAfterTheirTimeOrAtOnce()
    {
        Match();
        // Two Explosion copies: DestroyMyself removes one within a frame, while the other is still
        // present after 25 frames and gone by 27.
        GameObject prefab = Blue.prefabTentacle.GetComponent<TentacleManager>().Explosion;
        GameObject timed = Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
        GameObject now = Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
        Run("wait 1");
        now.GetComponent<SEDestroy>().DestroyMyself();
        Run("wait 1");
        Assert.False(now);
        Run("wait 23");
        Assert.True(timed);
        Run("wait 2");
        Assert.False(timed);
    }

    [Fact]
    public void FSMClearSignalClearsItsTriggersOnEnterAndOnExit()
    {
        // The hooks are called directly on a bare Animator: entering clears only the ClearAtEnter
        // triggers, and exiting clears the ClearAtExit ones.
        Animator animator = new GameObject("Animated").AddComponent<Animator>();
        var signal = new FSMClearSignal { ClearAtEnter = new[] { "shoot" }, ClearAtExit = new[] { "drink" } };
        animator.SetTrigger("shoot");
        animator.SetTrigger("drink");
        signal.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        Assert.False(animator.GetBool("shoot"));
        Assert.True(animator.GetBool("drink"));
        signal.OnStateExit(animator, new AnimatorStateInfo(), 0);
        Assert.False(animator.GetBool("drink"));
    }
}
