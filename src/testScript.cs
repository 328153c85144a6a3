/*
 * Pushes this body upward when clicked and destroys touched objects tagged Star, reporting each to
 * GamContollerUI.
 */
using UnityEngine;

public class testScript : MonoBehaviour
{
    public GameObject[] Myarry;
    public GameObject[] chArray;
    public bool move = false;
    Vector3 obj; 
    Rigidbody2D rb;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnMouseDown()
    {
        print("kiro");
        print(rb);
        // Force is applied along the object's local up, so a rotated body is pushed that way.
        rb.AddForce(transform.up * 500);
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        print(col.gameObject.tag + "----collison");
        if(col.gameObject.tag =="Star"){
            Destroy(col.gameObject);
            GamContollerUI.StarCollectFuntoin(1);
        }
    }
}
