/*
 * Holds shared tuning values, stage bounds, key bindings and integer ids as static fields, plus
 * two formulas for drop spawn timing and drop size. Other scripts read these directly: BackStage
 * uses the gap time and stage bounds to place drops, and MusicPlayer receives the sound ids as
 * indices into its clip array.
 */
using UnityEngine;

public class GeneralData : MonoBehaviour
{
    public static float Gravity = 0.4f;
    public static float GetScoreCoefficient = 1f;
    public static float WinningScore = 250;

    public static float StageXMax = 4;
    public static float StageXMin = -4;
    public static float StageYMax = 5;
    public static float StageYMin = -5;
    public static float WaterdropGapX = 1.25f;
    public static float WaterdropGapY = 0f;
    public static float WaterdropUpLine = 3.5f;
    public static float WaterdropDownLine = -3.0f;

    /// <summary>
    /// Drop states compared with WaterdropControl.State; AttackerManager only splits a drop whose
    /// state is Drag.
    /// </summary>
    public static int WaterdropState_Normal = 1;
    public static int WaterdropState_Drag = 2;
    public static float WaterdropZ = -1;
    public static float WaterdropGapTime(int num)
    {
        // Rises from 3 seconds at combined level 0 by 0.1 per level and is capped at 4, so 6 gives
        // 3.6 and any count of 10 or more gives 4; num is divided as a float.
        float GT = 3.0f + 1.5f * (num / 15.0f);
        if (GT > 4) GT = 4;
        return GT;
    }
    public static float WaterSize(float v)
    {
        // Base-10 log of (v + 2) * 0.7, so size grows slowly with volume: v = 2 gives about 0.45
        // and v = 8 about 0.85.
        return Mathf.Log((v + 2) * 0.7f, 10);
    }

    public static int BlueSlimeBelong = 1;
    public static int GreenSlimeBelong = 2;
    public static int KnownSkillsAmount = 4;
    public static int Skill_Ray = 0; //射线
    public static int Skill_Absorb = 1; //吸收
    public static int Skill_Photosynthesis = 2; //光合
    public static int Skill_Separation = 3; //分裂

    public static float AbsorbCoefficient = 0.8f;
    public static float AbsorbSlowCoefficient = 0.8f;
    public static float PhotosynthesisTime = 10f;
    public static float PhotosynthesisCoefficient = 0.05f;

    public static float SlimeMoveSpeed = 2f;
    public static float SlimeMoveHeightMax = 4;
    public static float SlimeMoveHeightMin = -3;
    public static float SlimeFrozentime = 3f;
    public static int SlimeCollmationDirectionUp = 1;
    public static int SlimeCollmationDirectionDown = -1;
    public static float SlimeCollmationAngleSpeed = 75;
    public static float SlimeCollmationAngleMax = 80;
    public static float SlimeCollmationAngleMin = -80;

    public static KeyCode KeyCode_BlueSlimeMoveUp = KeyCode.W;
    public static KeyCode KeyCode_BlueSlimeMoveDown = KeyCode.S;
    public static KeyCode KeyCode_BlueSlimeCheck = KeyCode.D;
    public static KeyCode KeyCode_BlueSlimeLevel = KeyCode.A;
    public static KeyCode KeyCode_GreenSlimeMoveUp = KeyCode.UpArrow;
    public static KeyCode KeyCode_GreenSlimeMoveDown = KeyCode.DownArrow;
    public static KeyCode KeyCode_GreenSlimeCheck = KeyCode.LeftArrow;
    public static KeyCode KeyCode_GreenSlimeLevel = KeyCode.RightArrow;
    public static KeyCode KeyCode_PauseGame = KeyCode.Escape;

    public static float DigestionCoefficient = 0.004f;
    public static float MaxDigestionCoefficient = 3.5f;
    public static float LossCoefficient = 0.3f;
    public static float SeparationLossCoefficient = 0.2f;
    public static float FixNeedTime = 3.0f;

    public static int MaxLevel = 10;
    /// <summary>
    /// These per-level tables hold eleven entries, one more than MaxLevel.
    /// </summary>
    public static int[] DigestionTankMaxByLevel = {15, 30, 45, 60, 75, 90, 105, 120, 135, 150, 165};
    public static int[] LevelupTankMaxByLevel = {5, 15, 30, 45, 70, 100, 135, 175, 230, 290, 360};
    public static float[] SpeedByLevel = { 0.5f, 1f, 1.5f, 2f, 2.5f, 3f, 3.5f, 4, 4.5f, 5, 5.5f };
    public static float[] LevelUI_Y = { -180, -305, -430 };

    public static int Levelup_DisQuantity = 0;
    public static int Levelup_Quantity = 1;
    public static int Levelup_DisSpeed = 2;
    public static int Levelup_Speed = 3;
    public static int Levelup_DisSkill = 4;
    public static int Levelup_Skill = 5;
    public static int Levelup_Ray = 6;
    public static int Levelip_Absorb = 7;
    public static int Levelup_Photosynthesis = 8;
    public static int Levelup_Separation = 9;
    /// <summary>
    /// BlueWin and GreenWin index BackStage's 20-slot IconImage array for the win banner sprite.
    /// </summary>
    public static int BlueWin = 18;
    public static int GreenWin = 19;

    /// <summary>
    /// Music ids 0 and 1 are the only ones PlayMusic accepts; the others go to PlayAudio, and all
    /// index MusicPlayer's ten-slot clip array.
    /// </summary>
    public static int Music_MainMusic = 0;
    public static int Music_ViceMusic = 1;
    public static int Audio_Move = 2;
    public static int Audio_Shooting = 3;
    public static int Audio_Touch = 4;
    public static int Audio_Absorb = 5;
    public static int Audio_Levelup = 6;
    public static int Audio_Attack = 7;
    public static int Audio_Ding = 8;

}
