/*
 * Manages the in-level interface: the start, pause, resume, complete and fail panels, scene loads,
 * and buttons that pass input on to the GameManager. Pausing sets Time.timeScale to 0 and clears
 * GameManager.AllowMovement. Resume and most scene-leaving buttons set timeScale back to 1.
 * Completion advances the "LevelsUnlocked" PlayerPrefs counter, and interstitial ads appear only
 * while "ShowAds" is 0. The buttons that leave the level set static flags such as
 * GameManager.MenuScreen before loading "1-Menu", and ButtonControllers reads that flag in its
 * Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI ;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    
    public GameManager GM;
    public GameObject Level_Start;
    public GameObject Level_Complete;
    public GameObject Level_Fail;
    public GameObject Level_Load;
    public GameObject Level_Pause;
    public GameObject B_Pause;
    public Text AsyncProgress;
    public Image AsyncImage;
    AsyncOperation async;

    bool bartrue;

    public Text Txt_Chapter;
    public Text Txt_LvlDescription;

    public GameObject LastPanel;
    public Image Tony_Health_Fill_Image;
    public Image Jhony_Health_Fill_Image;
    public GameObject Tony_Health_Bar_Bg;
    public GameObject Jhony_Health_Bar_Bg;

    public Image Companion_Tony_Health_Fill_Image;
    public Image Companion_Jhony_Health_Fill_Image;

    public GameObject Companion_Tony_Health_Bar_Bg;
    public GameObject Companion_Jhony_Health_Bar_Bg;

    public Image Stamina_Fill_Image;
    public GameObject[] Car_Scene;
    public GameObject[] TopDownScene;
    public TouchController TC;
    public Image FadeImage;
    public GameObject Btn_EnterCar;
    public GameObject Btn_ExitCar;
    public GameObject Btn_Stealth;
    public GameObject Btn_Shackle;
    public GameObject Btn_Crouch;
    public GameObject Btn_Run;
    public GameObject Dialogues; 
    public GameObject InGame;
    public GameObject Txt_Crouch;
    public GameObject Txt_Sneak;
    public GameObject Txt_Shackle;
    public GameObject MiniMap;
    public Image DistanceCalculator;

    public Text Txt_Level_Failed;
    public Text Txt_Task;
    public GameObject FocusPanel;
    public GameObject TopDownController;

    void Start()
    {
    }

    void Update()
    {
        if (bartrue == true)
        {
        }
        #region PC Buttons//

        // The Return key works like the start button, but only while the start panel is active.
        if (Input.GetKeyDown(KeyCode.Return) && Level_Start.activeInHierarchy)
        {
            Btn_LevelStart();
        }
        #endregion
    }

    //------------------------- Level Complete -------------------------//
    public void LevelComplete()
    {
        // An ad is requested only when ShowAds is 0, which is also its value when unset, and only
        // if an AdsManager instance exists.
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            if (AdsManager.Instance != null)
            {
                AdsManager.Instance.ShowInterstitial(4);
            }
        }
        // Coins and an unlock are given only when the saved unlock count equals this scene's build
        // index and is below 10, so replaying an earlier level gives nothing. For example,
        // LevelsUnlocked 3 in scene 3 adds 100 coins and saves 4.
        if (PlayerPrefs.GetInt("LevelsUnlocked", 1) == SceneManager.GetActiveScene().buildIndex && PlayerPrefs.GetInt("LevelsUnlocked", 1) < 10)
        {
            PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 100);
            PlayerPrefs.SetInt("LevelsUnlocked", SceneManager.GetActiveScene().buildIndex + 1);
        }
        // Build index 10 counts as the last level, so it shows LastPanel instead of the complete
        // panel.
        if (SceneManager.GetActiveScene().buildIndex == 10)
        {
            LastPanel.SetActive(true);
        }
        else
        {
            Level_Complete.SetActive(true);
        }
    }

    //------------------------- Level Failed -------------------------//
    public void LevelFail()
    {
        Level_Fail.SetActive(true);
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            if (AdsManager.Instance != null)
            {
                AdsManager.Instance.ShowInterstitial(5);
            }
        }
    }

    //------------------------- Btn_Level_Start -------------------------//
    public void Btn_LevelStart()
    {
        StartCoroutine("Co_LevelStart");
    }

    public IEnumerator Co_LevelStart()
    {
        // The child is found by the name "Panel_Anim"; if no child has that name, Find returns
        // null and this line throws.
        Level_Start.transform.Find("Panel_Anim").gameObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        Dialogues.SetActive(true);
        // The start panel is hidden only after one second so its tween can play; the dialogues
        // appear at that same moment.
        Level_Start.SetActive(false);
    }

    //------------------------- Btn_Resume -------------------------//
    public void Btn_Resume()
    {
        GameManager.AllowMovement = true;
        Level_Pause.transform.Find("Panel_Anim").gameObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // WaitForSeconds uses scaled time, so timeScale must be 1 before the coroutine starts or
        // its wait would never end after a pause.
        Time.timeScale = 1;
        StartCoroutine("_Btn_Resume");
    }

    IEnumerator _Btn_Resume()
    {
        // The in-game interface returns at once, while the pause button and pause panel wait one
        // second for the tween.
        InGame.SetActive(true);
        yield return new WaitForSeconds(1f);
        B_Pause.SetActive(true);
        Level_Pause.SetActive(false);
    }

    //------------------------- Btn_Pause -------------------------//
    public void Btn_Pause()
    {
        // Clearing movement and setting timeScale to 0 freeze play; Btn_Resume restores both.
        GameManager.AllowMovement = false;
        InGame.SetActive(false);
        B_Pause.SetActive(false);
        Time.timeScale = 0;
        Level_Pause.SetActive(true);
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            if (AdsManager.Instance != null)
            {
                AdsManager.Instance.ShowInterstitial(3);
            }
        }
    }

    //------------------------- Btn_Restart -------------------------//
    public void Btn_Restart()
    {
        Time.timeScale = 1;
        bartrue = true;
        Level_Load.SetActive(true);
        // Reloads the current scene by its name through the LoadScene coroutine, which is started
        // by its string name.
        StartCoroutine("LoadScene", SceneManager.GetActiveScene().name);
    }

    //------------------------- Btn_Next -------------------------//
    public void Btn_Next()
    {
        Time.timeScale = 1;
        bartrue = true;
        SplashController.isLs = false;
        Level_Load.SetActive(true);
        ButtonControllers.Iseverything = false;
        // With MenuScreen set to "LevelSelect", ButtonControllers.Start opens the level selection
        // panel when the menu scene loads.
        GameManager.MenuScreen = "LevelSelect";
        StartCoroutine("LoadScene", "1-Menu");
    }

    //------------------------- Btn_LevelSelect -------------------------//
    public void Btn_LevelSelect()
    {
        bartrue = true;
        Level_Load.SetActive(true);
        SplashController.isLs = false;
        GameManager.MenuScreen = "LevelSelect";
        StartCoroutine("LoadScene", "1-Menu");
    }

    //------------------------- Btn_MainMenu -------------------------//
    public void Btn_MainMenu()
    {
        Time.timeScale = 1;
        bartrue = true;
        // Iseverything is set to true here and to false in Btn_Next.
        ButtonControllers.Iseverything = true;
        Level_Load.SetActive(true);
        GameManager.MenuScreen = "MainMenu";
        StartCoroutine("LoadScene", "1-Menu");
    }


    //------------------------- Load_Level -------------------------//
    IEnumerator LoadScene(string Level)
    { 
        // Single mode replaces every loaded scene; the AsyncOperation is kept in the async field.
        async = SceneManager.LoadSceneAsync(Level,LoadSceneMode.Single);
        yield return null;
    }

    #region TopDownController//
    public void TopToCar()
    {
        Btn_EnterCar.SetActive(false);
        // The coroutine is started on the GameManager, so it runs on that object and must exist
        // there under this exact name.
        GM.StartCoroutine("TopDownToCar");
    }

    public void CarToTop()
    {
        Btn_ExitCar.SetActive(false);
        // The exit button is hidden before the GameManager's transition back to the top-down view
        // starts.
        GM.StartCoroutine("CarToTopDown");
    }

    #endregion



    //-------------  Joystick Management  --------------//


    public void AllowMovement(bool Condition)
    {
        // A single bool parameter lets UI events both allow and block movement through this one
        // method.
        GameManager.AllowMovement = Condition;
    }



    public void RemoveFoucus(GameObject Obj)
    {
        // Focus is removed only while FocusPanel is active in the hierarchy; otherwise the call
        // does nothing.
        if(FocusPanel.activeInHierarchy)
        {
            GameManager.RemoveFocus(Obj);
        }
    }

    #region Buttons For Other Functionality

    public Sprite Crouch, Stand, Run, Walk;

    public void ChanageWeapon()
    {
        GM.ChanageWeapon();
    }
    public void ChangeCharacter()
    {
        GM.Change_Character();
    }
    public void Run_Toggle()
    {
        GM.Run_Toggle();
    }
    public void Crouch_Toggle()
    {
        GM.Crouch_Toggle();
        // The button sprite flips between Crouch and Stand; if it shows neither, for example Run
        // or Walk, the sprite stays the same even though the crouch state toggles.
        if (Btn_Crouch.GetComponent<Image>().sprite == Crouch)
        {
            Btn_Crouch.GetComponent<Image>().sprite = Stand;
        }
        else if (Btn_Crouch.GetComponent<Image>().sprite == Stand)
        {
            Btn_Crouch.GetComponent<Image>().sprite = Crouch;
        }
    }
    #endregion

}
