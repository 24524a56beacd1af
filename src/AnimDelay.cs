/*
 * Waits for the configured delay in seconds after Start, then triggers the EasyTween animation on
 * this same object once.
 */
using System.Collections;
using UnityEngine;

public class AnimDelay : MonoBehaviour
{
    public float delay;

    void Start()
    {
        StartCoroutine(StartAnim());
    }

    void Update()
    {

    }

    public IEnumerator StartAnim()
    {
        yield return new WaitForSeconds(delay);
        GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
}
