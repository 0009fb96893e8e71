/*
 * Tool that turns to z rotation 0 when picked and to 50 when dropped. It sets the animator bool ss
 * to true on each use and back to false on drop.
 */
using UnityEngine;

public class ScissorsTool : Tool
{

    public GameObject showb;

    public override void OnPick()
    {
        base.OnPick();
        this.GetComponent<Transform>().rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
        
    }
    public override void OnDrop()
    {
        // base.OnDrop returns the tool to its start before it is rotated.
        base.OnDrop();
        this.GetComponent<Transform>().rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 50);
        GetComponent<Animator>().SetBool("ss", false);
    }

    public override void OnUse(GameObject target)
    {
        base.OnUse(target);
        GetComponent<Animator>().SetBool("ss", true);
    }
}
