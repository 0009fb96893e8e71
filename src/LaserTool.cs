/*
 * Tool subclass whose OnPick override adds nothing to base Tool.
 */
using UnityEngine;

public class LaserTool : Tool
{
    public override void OnPick()
    {
        base.OnPick();
    }
}
