/*
 * Holds a level's game state and the actions its buttons call: cycling through weapons, swapping
 * which pair of health bars is shown, flipping the run and crouch flags, and moving between the
 * top-down and car object sets. The two car switches return iterators that do nothing until a
 * caller starts them as coroutines. Each one shows the fade image, waits one second, hides one
 * set, shows the other, hides the fade and shows the button for the way back.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static bool AllowMovement = true;
    public static string MenuScreen;

    public UIController UI;
    public GameObject[] Weapons;
    public bool IsRunning;
    public bool IsCrouching;

    int weapon;
    bool jhony;

    public static void RemoveFocus(GameObject Obj)
    {
        Obj.SetActive(false);
    }

    //---- Car ----//
    public IEnumerator TopDownToCar()
    {
        return Switch(UI.TopDownScene, UI.Car_Scene, UI.Btn_ExitCar);
    }

    public IEnumerator CarToTopDown()
    {
        return Switch(UI.Car_Scene, UI.TopDownScene, UI.Btn_EnterCar);
    }

    IEnumerator Switch(GameObject[] from, GameObject[] to, GameObject button)
    {
        UI.FadeImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        foreach (GameObject obj in from)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in to)
        {
            obj.SetActive(true);
        }
        UI.FadeImage.gameObject.SetActive(false);
        button.SetActive(true);
    }

    //---- Player ----//
    public void ChanageWeapon()
    {
        Weapons[weapon].SetActive(false);
        // The index wraps to 0 after the last weapon, so with two weapons it goes 0, 1, 0.
        weapon = (weapon + 1) % Weapons.Length;
        Weapons[weapon].SetActive(true);
    }

    public void Change_Character()
    {
        // jhony starts false, so the first call hides Tony's bars and shows Jhony's; the companion
        // bar always shows the other character.
        jhony = !jhony;
        UI.Tony_Health_Bar_Bg.SetActive(!jhony);
        UI.Companion_Jhony_Health_Bar_Bg.SetActive(!jhony);
        UI.Jhony_Health_Bar_Bg.SetActive(jhony);
        UI.Companion_Tony_Health_Bar_Bg.SetActive(jhony);
    }

    public void Run_Toggle()
    {
        IsRunning = !IsRunning;
    }

    public void Crouch_Toggle()
    {
        IsCrouching = !IsCrouching;
    }
}
