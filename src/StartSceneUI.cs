/*
 * Runs the start menu. It lays out the main buttons depending on whether set is on, opens and
 * closes the Setting panel, loads scene 1 to play, and quits. It also pages through the Pics
 * sprites on the Setting panel's Image, keeping LookingPage between 0 and MaxPage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartSceneUI : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Setting;
    public GameObject startb;
    public GameObject nextb;
    public int LookingPage;
    public int MaxPage;
    public bool set;
    public GameObject[] button = new GameObject[3];

    public Sprite[] Pics = new Sprite[10];
    void Start()
    {
        startb.SetActive(false);
        Setting.SetActive(false);
        // With set off, button[1] is hidden and buttons 0 and 2 are moved to close the gap.
        if (!set)//判断存不存在存档
        {
            button[1].SetActive(false);
            button[0].transform.localPosition = new Vector3(0, -155, 0);
            button[2].transform.localPosition = new Vector3(0, -295, 0);
        }
        else
        {
            button[0].transform.localPosition = new Vector3(0, -90, 0);
            button[1].transform.localPosition = new Vector3(0, -230, 0);
            button[2].transform.localPosition = new Vector3(0, -360, 0);
        }
        LookingPage = 0;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GotoGame()
    {
        // Loads by build index, so the game scene must sit at index 1 in the build settings.
        SceneManager.LoadScene(1);
    }
    public void OpenSetting()
    {
        Setting.SetActive(true);
    }
    public void CloseSetting()
    {
        Setting.SetActive(false);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void NextPage()
    {
        // LookingPage can reach MaxPage, so Pics needs at least MaxPage+1 entries.
        if (LookingPage < MaxPage)
        {
            LookingPage++;
            Setting.GetComponent<Image>().sprite = Pics[LookingPage];
        }
        // The next button is hidden once this lands on the last page, MaxPage.
        if(LookingPage == MaxPage)
        {
            nextb.SetActive(false);
        }
        else
        {
            startb.SetActive(true);
        }
    }
    public void LastPage()
    {
        if(LookingPage > 0)
        {
            LookingPage--;
            Setting.GetComponent<Image>().sprite = Pics[LookingPage];
        }
        // On page 0 the start button is hidden; on any other page the next button is shown again.
        if (LookingPage == 0)
        {
            startb.SetActive(false);
        } 
        else
        {
            nextb.SetActive(true);
        }
    }
}
