// Stand-in for the on-screen joystick asset: the type alone, since UIController only holds a reference.
using UnityEngine;

public class TouchController : MonoBehaviour
{
}
