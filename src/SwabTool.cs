using UnityEngine;

public class SwabTool : Tool
{

    public override void OnPick()
    {
		base.OnPick ();
        this.GetComponent<Transform>().rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 0);
    }

    public override void OnDrop()
    {
		base.OnDrop();
        // Rests at 330 degrees on z; while held it is 0.
        this.GetComponent<Transform>().rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 330);
    }

}
