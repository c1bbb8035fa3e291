/*
 * Runs the match: it spawns water drops on a timer, watches both slimes' scores for a winner, and
 * opens or closes the settings panel. GamePause is shared state: the settings panel and the win
 * banner set it, and while it is true TimeCheck is skipped, so no drops spawn. Once WinnerBelong
 * is set, WhoisWinner is no longer called and WinerTime drives a four-second banner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackStage : MonoBehaviour
{
    public GameObject Waterdrop;
    public GameObject WaterdropCollect;
    private float TotalTime;
    private float WaterdropRefreshTime;
    public float WaterdropPosFix;
    public bool GamePause;

    public SlimeControl[] Slimes = new SlimeControl[2];
    public int WinnerBelong;
    public GameObject Winwin;
    private float WinerTime;

    public GameObject Setting;

    public Sprite[] IconImage = new Sprite[20];

    private void Awake()
    {
        BackStageInit();
    }
    void Update()
    {
        if (Input.GetKeyDown(GeneralData.KeyCode_PauseGame))
        {
            OpenSetting();
        }
    }

    void FixedUpdate()
    {
        if(!GamePause) TimeCheck();

        if (WinnerBelong == -1)
        {
            WhoisWinner();
        }
        else
        {
            if (WinerTime > 0)
            {
                WinerTime -= Time.deltaTime;
                // During the first of the four seconds, alpha rises with (4 - WinerTime): at
                // WinerTime 3.5 it is about 127, reaching full at 3.
                if (WinerTime > 3) Winwin.GetComponent<Image>().color = new Color32(255, 255, 255, (byte)((4 - WinerTime) * 255));
                // Near the end the banner hides and GamePause clears, so drop spawning resumes
                // after a win.
                if (WinerTime <= 0.1)
                {
                    Winwin.SetActive(false);
                    GamePause = false;
                }
            }
        }
    }

    private void BackStageInit()
    {
        GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>().PlayMusic(GeneralData.Music_MainMusic);
        TotalTime = 0;
        WaterdropRefreshTime = GeneralData.WaterdropGapTime(0);
        WaterdropPosFix = 0;
        GamePause = false;

        WinnerBelong = -1;
        WinerTime = 0;
        Winwin.SetActive(false);

        Setting.SetActive(false);
    }

    private void TimeCheck()
    {
        TotalTime += Time.deltaTime;
        WaterdropRefreshTime += Time.deltaTime;
        WaterdropRefresh();
    }

    private void WaterdropRefresh()
    {
        // Subtracting the gap instead of zeroing keeps the overshoot, so spawn timing does not
        // drift; the gap grows with the slimes' combined level.
        if (WaterdropRefreshTime >= GeneralData.WaterdropGapTime(Slimes[0].Level + Slimes[1].Level))
        {
            WaterdropRefreshTime -= GeneralData.WaterdropGapTime(Slimes[0].Level + Slimes[1].Level);
            // x is drawn between -2.75 and 2.75, with the bound on the side where WaterdropPosFix
            // leans pulled in by two thirds of it; e.g. PosFix -1.5 raises the lower bound to
            // -1.75.
            Vector3 initPos = new Vector3(Random.Range(GeneralData.WaterdropGapX + GeneralData.StageXMin - (WaterdropPosFix < 0 ? WaterdropPosFix * 2f / 3f : 0), GeneralData.StageXMax - GeneralData.WaterdropGapX - (WaterdropPosFix > 0 ? WaterdropPosFix * 2f / 3f : 0)), GeneralData.StageYMax, GeneralData.WaterdropZ);
            // Both bounds are ints, so the integer Random.Range applies and excludes the upper
            // bound; with combined level 4 the volume is 4, 5 or 6, and the upper bound is capped
            // at 15.
            float WaterdropVolume = Random.Range(2 + (Slimes[0].Level + Slimes[1].Level)/2, 3 + (Slimes[0].Level + Slimes[1].Level) > 15 ? 15 : 3 + (Slimes[0].Level + Slimes[1].Level));
            // PosFix halves at each spawn and adds x weighted by the drop's size, tracking where
            // recent larger drops fell.
            WaterdropPosFix = WaterdropPosFix * 0.5f + initPos.x * GeneralData.WaterSize(WaterdropVolume);
            GameObject WaterdropPrefab = Instantiate(Waterdrop, initPos, Quaternion.Euler(0,0,0), WaterdropCollect.transform);
            WaterdropPrefab.transform.localScale = new Vector3(0, 0, 1);
            WaterdropPrefab.GetComponent<WaterdropControl>().WaterdropInit(WaterdropVolume);
        }
    }

    private void WhoisWinner()
    {
        // Slime 0 is checked first, so it wins if both pass WinningScore in the same step; the
        // score must exceed it, not just reach it.
        if(Slimes[0].Score > GeneralData.WinningScore)
        {
            GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>().PlayMusic(GeneralData.Music_ViceMusic);

            WinnerBelong = 0;
            Slimes[0].Crown.SetActive(true);
            Winwin.SetActive(true);
            Winwin.GetComponent<Image>().sprite = IconImage[GeneralData.BlueWin];
            Winwin.GetComponent<Image>().color = new Color32(255, 255, 255, 0); 
            WinerTime = 4;
            GamePause = true;
        }
        else if(Slimes[1].Score > GeneralData.WinningScore)
        {
            GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>().PlayMusic(GeneralData.Music_ViceMusic);

            WinnerBelong = 1;
            Slimes[1].Crown.SetActive(true);
            Winwin.SetActive(true);
            Winwin.GetComponent<Image>().sprite = IconImage[GeneralData.GreenWin];
            Winwin.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
            WinerTime = 4;
            GamePause = true;
        }
    }

    public void OpenSetting()
    {
        Setting.SetActive(true);
        GamePause = true;
    }
    public void CloseSetting()
    {
        Setting.SetActive(false);
        GamePause = false;
    }

    public void BackTitle()
    {
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
