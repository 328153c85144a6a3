/*
 * Enables ModeBtns' Animator when AnimationController is called; Start must run first to look it
 * up.
 */
using UnityEngine;



public class logoButtonAnimController : MonoBehaviour
{
    public GameObject ModeBtns;
    Animator StarModeAnimController;
    void Start()
    {
        StarModeAnimController = ModeBtns.GetComponent<Animator>();
    }

    public void AnimationController(){
        this.StarModeAnimController.enabled = true;
    }
}
