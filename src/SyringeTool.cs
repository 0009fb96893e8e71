/*
 * Tool whose drag counts as use only when x stays exactly unchanged.
 */
using UnityEngine;

public class SyringeTool : Tool
{

    public override void OnPick()
    {
        base.OnPick();
    }

    protected override bool onCheckDrag()
    {
        if (transform.position.x == curPosition.x)
            return true;

        return false;
    }
}
