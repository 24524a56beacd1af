/*
 * Shows the hidden Prompt object when a collider tagged "Player" collides with this object.
 */
using UnityEngine;

public class OnCollision : MonoBehaviour {

    public GameObject Prompt;
	void Start () {
	
	}
	
	void Update () {
	
	}
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player" && !Prompt.activeInHierarchy)
        {
            Prompt.SetActive(true);
        }
    }
}
