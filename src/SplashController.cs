/*
 * Holds one static flag, isLs, for other scripts to set and read.
 */
using UnityEngine;

public class SplashController : MonoBehaviour
{
    public static bool isLs;
}
