/*
 * When a collider tagged Ball enters this trigger, adds one star to the UI count and destroys this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarCollect_TrigerScript : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ball")
        {
            GamContollerUI.StarCollectFuntoin(1);
            Destroy(gameObject);
        }
    }
}
