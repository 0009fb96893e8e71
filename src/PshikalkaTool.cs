/*
 * Tool that plays particleWater's ParticleSystem each time OnUse runs on a target.
 */
using UnityEngine;

public class PshikalkaTool : Tool {

	public GameObject particleWater;

    public override void OnPick()
    {
		base.OnPick ();
    }

	public override void OnUse(GameObject target)
	{
		base.OnUse(target);
		particleWater.GetComponent<ParticleSystem> ().Play ();
    }
}
