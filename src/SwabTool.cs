/*
 * Tool that turns to z rotation 0 when picked and to 330 when dropped, keeping its x and y
 * rotation.
 */
using UnityEngine;

public class SwabTool : Tool
{

    public override void OnPick()
    {
		base.OnPick ();
        this.GetComponent<Transform>().rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
    }

    public override void OnDrop()
    {
		base.OnDrop();
        this.GetComponent<Transform>().rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 330);
    }

}
