/*
 * Tool left out of GameController's starting target count. Each use plays particleWater. A
 * finished target makes it return to its start, show btnDone and sparkless, hide both arrows and
 * switch itself off.
 */
using UnityEngine;

public class finalTool : Tool {

	public GameObject particleWater;

    public override void OnUse(GameObject target)
    {
        base.OnUse(target);
		particleWater.GetComponent<ParticleSystem> ().Play ();
    }

    public override void OnEndUse(GameObject target)
    {
        base.OnEndUse(target);

        this.OnDrop();

		Controller.btnDone.SetActive (true);
		Controller.sparkless.SetActive (true);
		Controller.Arrows [0].SetActive (false);
		Controller.Arrows [1].SetActive (false);

        this.gameObject.SetActive(false);
    }
}
