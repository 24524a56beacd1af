/*
 * Runs the menu scene's panel switches: the play, back and level buttons each start a coroutine
 * that calls the EasyTween animations on the fade object and the menu items, waits, and then
 * changes which panels are active. Start reads the static GameManager.MenuScreen, so a menu scene
 * loaded with it set to "LevelSelect" opens straight on level selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class ButtonControllers : MonoBehaviour {

    public GameObject MainMenuPanel;
    public GameObject[] MainMenuItems;
    public GameObject LevelSelectPanel;
    public GameObject GamePlayScreen;

    public GameObject FadeObject;
    public Text LevelNameText;
    public static bool Iseverything;
	void Start () {
        if (GameManager.MenuScreen == "LevelSelect")
        {
            MainMenuPanel.SetActive(false);
            LevelSelectPanel.SetActive(true);
        }
	}
	
	void Update () {
	
	}

    public void BtnPlay()
    {
        // Coroutines are started by their string name, so renaming a coroutine method breaks the
        // call only at run time, not at compile time.
        StartCoroutine("MainMenu_To_LevelSelection");
    }

    public void BtnBack()
    {
        StartCoroutine("LevelSelection_To_MainMenu");
    }

    public void LevelLoader(string levelName)
    {
        // The name is only shown here; no scene is loaded, only the gameplay screen is switched on
        // at the end of the coroutine.
        LevelNameText.text = levelName;
        StartCoroutine("LevelSelection_To_GamePlay");
    }
    public IEnumerator MainMenu_To_LevelSelection()
    {
        for(int a = 0; a < MainMenuItems.Length; a++)
        {
            MainMenuItems[a].GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // The fade object is animated a second time after one second, and the panels swap one
        // second after that, so the switch comes two seconds after the click.
        yield return new WaitForSeconds(1f);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        MainMenuPanel.SetActive(false);
        LevelSelectPanel.SetActive(true);
    }

    public IEnumerator LevelSelection_To_MainMenu()
    {
        // Going back swaps the panels at once, before the fade; the menu items animate only after
        // one second.
        LevelSelectPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        for (int a = 0; a < MainMenuItems.Length; a++)
        {
            MainMenuItems[a].GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }

    public IEnumerator LevelSelection_To_GamePlay()
    {
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // The panels swap right after the second fade call, one second after the click.
        LevelSelectPanel.SetActive(false);
        GamePlayScreen.SetActive(true);
    }
}
