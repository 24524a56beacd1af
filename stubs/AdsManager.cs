// Stand-in for the game's ad service: it shows no ad and only says which interstitial was asked for.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitial(int id)
    {
        System.Console.WriteLine("interstitial " + id);
    }
}
