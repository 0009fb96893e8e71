/*
 * Tool that, when picked, switches the game to state 2, hides both hands, both arrows and
 * NoseShit, then drops itself at once.
 */
using UnityEngine;

public class MicroscopeTool : Tool {
    public override void OnPick()
    {
        base.OnPick();
        Controller.SetState(2);
        Controller.hands[0].gameObject.SetActive(false);
        Controller.hands[1].gameObject.SetActive(false);
        // These are hidden after SetState because SetState sets arrow visibility itself.
        Controller.Arrows[0].gameObject.SetActive(false);
        Controller.Arrows[1].gameObject.SetActive(false);
        Controller.NoseShit.SetActive(false);
        Controller.DropTool();
    }
}
