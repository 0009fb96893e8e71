/*
 * Tool that plays Particle's ParticleSystem on every OnUse call during a drag near a target.
 */
using UnityEngine;

public class NoIdeasTool : Tool
{
    public GameObject Particle;

    public override void OnPick()
    {
        base.OnPick();
    }

    public override void OnUse(GameObject target)
    {
        base.OnUse(target);
        Particle.GetComponent<ParticleSystem>().Play();
    }
}
