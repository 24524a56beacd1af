// Stand-in for the EasyTween UI tween asset: nothing is drawn; each call plays the object's
// tween the other way and says which way.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public bool open;

    public void OpenCloseObjectAnimation()
    {
        open = !open;
        System.Console.WriteLine(gameObject.name + (open ? " opens" : " closes"));
    }
}
