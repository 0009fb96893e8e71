/*
 * Tool subclass whose OnPick only runs the base Tool behaviour.
 */
using UnityEngine;

public class GlueTool : Tool {

    public override void OnPick()
    {
        base.OnPick();
    }

}
