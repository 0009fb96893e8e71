/*
 * Sets the ShowBlood bool on the assigned Animator once, at Start.
 */
using UnityEngine;

public class ShowBlood : MonoBehaviour {
    public Animator bb;
    void Start()
    {
        bb.SetBool("ShowBlood", true);
    }
}
