/*
 * Each test starts a seeded match, sets fields of the slimes, stage or music player directly, then
 * runs frames or key commands through the host and checks the resulting values or screen text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void LostTentaclesTakeSlotsUntilRepaired()
    {
        Match();
        Blue.QuantityLevel = 3;
        Blue.LossTentacleNum = 1;
        Run("D", "D", "D");
        // A quantity level of 3 with one lost tentacle yields only two shots from three presses,
        // because the lost tentacle keeps a slot.
        Assert.Equal(2, Blue.isShootingNum);
    }

    [Fact]
    public void WithFourSkillsKnownTheCursorWrapsOverTwoOptions()
    {
        Match();
        for (int i = 0; i < GeneralData.KnownSkillsAmount; i++)
        {
            Blue.LevelupTank = Blue.LevelupTankMax;
            Blue.DigestionTank = 1;
            // Each pass fills the level-up tank, waits a frame, then presses W and A.
            Run("wait 1", "W", "A");
        }
        Assert.All(Blue.KnownSkills, Assert.True);

        Blue.LevelupTank = Blue.LevelupTankMax;
        Blue.DigestionTank = 1;
        // With all skills known only two options remain: W from option 1 reaches 2, and S then
        // steps 1, 2, 1 by wrapping.
        Assert.Contains("cursor on 1 of quantity speed skill-off", Run("wait 1"));
        Assert.Contains("cursor on 2", Run("W"));
        Assert.Contains("cursor on 1", Run("S"));
        Assert.Contains("cursor on 2", Run("S"));
        Assert.Contains("cursor on 1", Run("S"));
    }

    /// <summary>
    /// One frame's step: tank 5 gives 5×0.004×0.02/3+0.004 ≈ 0.00413, tank 15 gives 0.0052, and
    /// tank 25 gives 0.016; tank 0.002 is below the 0.004 base, so all of it moves.
    /// </summary>
    [Theory]
    [InlineData(5f, 5f * 0.004f * 0.02f / 3f + 0.004f)]
    [InlineData(15f, 15f * 0.004f * 0.02f + 0.004f)]
    [InlineData(25f, 25f * 0.004f * 0.02f * 6f + 0.004f)]
    [InlineData(0.002f, 0.002f)]
    public void DigestionStepsUpWithFullnessAndNeverTakesMoreThanTheTank(float tank, float step)
    {
        Match();
        Blue.DigestionTank = tank;
        Run("wait 1");
        Assert.Equal(tank - step, Blue.DigestionTank, 5);
        Assert.Equal(step, Blue.LevelupTank, 5);
    }

    [Fact]
    public void ADrinkIsCappedAtTheTankLimit()
    {
        Match();
        Run("wait 11");
        Blue.DigestionTank = 29;
        Blue.GetWaterdrop(Drops().Single());
        Run("wait 16");
        // The lower bound leaves room for digestion over the 16 frames, and 30 is the cap.
        Assert.InRange(Blue.DigestionTank, 29.9f, 30f);
    }

    [Fact]
    public void TheLossIsAShareOfTheTankLimitSmallerWithSeparationAndCappedByTheTank()
    {
        Match();
        Blue.DigestionTank = Green.DigestionTank = 30;
        Blue.KnownSkills[GeneralData.Skill_Separation] = true;
        Assert.Equal(30 * GeneralData.SeparationLossCoefficient, Blue.SlimeBeHit(), 4);
        Assert.Equal(30 * GeneralData.LossCoefficient, Green.SlimeBeHit(), 4);
        Green.DigestionTank = 2;
        // A tank of 2 is below the share, so the whole tank is lost.
        Assert.Equal(2f, Green.SlimeBeHit());
        Assert.Equal(0f, Green.DigestionTank);
    }

    [Fact]
    public void WhenBothCrossTogetherBlueWins()
    {
        Match();
        Blue.Score = Green.Score = 251;
        Assert.Contains("winner: Blue (banner BlueWin", Run("wait 1"));
        Assert.False(Green.Crown.activeSelf);
    }

    [Fact]
    public void AudioReusesTheThirdSourceWhenAllAreBusyAndMusicTakesOnlyItsTwoClips()
    {
        Match();
        foreach (int id in new[] { GeneralData.Audio_Touch, GeneralData.Audio_Absorb, GeneralData.Audio_Levelup, GeneralData.Audio_Attack })
            Music.PlayAudio(id);
        // Attack, the fourth clip, replaces Levelup in the third source, while Touch and Absorb
        // stay.
        Assert.Equal(new[] { "Touch", "Absorb", "Attack" }, Music.sources.Take(3).Select(source => source.clip.name));

        Music.PlayMusic(GeneralData.Audio_Move);
        Assert.Equal("MainMusic", Music.backmusic.clip.name);
        Music.PlayMusic(GeneralData.Music_ViceMusic);
        Assert.Equal("ViceMusic", Music.backmusic.clip.name);
    }

    [Fact]
    public void DropsComeSlowerAndBiggerWithLevelAndAwayFromTheFavouredSide()
    {
        Match();
        Blue.Level = Green.Level = 5;
        Stage.WaterdropPosFix = 3;
        Run("wait 50");
        // At level 5 no drop has come after 50 frames, and one comes on the 51st.
        Assert.Empty(Drops());
        Run("wait 1");
        WaterdropControl drop = Assert.Single(Drops());
        Assert.InRange(drop.Volume, 7, 12);
        Assert.InRange(drop.transform.position.x, -2.75f, 2.75f - 2f);
    }
}
