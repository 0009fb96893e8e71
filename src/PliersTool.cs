/*
 * Tool that sets the animator bool trans while it is being used and clears it on drop.
 */
using UnityEngine;

public class PliersTool : Tool
{
    

    public override void OnPick()
    {
        base.OnPick();
        
    }
    public override void OnDrop()
    {
        base.OnDrop();
        GetComponent<Animator>().SetBool("trans", false);
    }

    public override void OnUse(GameObject target)
    {
        base.OnUse(target);
        GetComponent<Animator>().SetBool("trans", true);
    }

    
}
