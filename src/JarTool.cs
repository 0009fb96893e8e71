/*
 * Tool that shows useSprite while held. OnInit, called from Tool.Start, caches the original
 * sprite, and OnDrop restores it.
 */
using UnityEngine;

public class JarTool : Tool
{
    public Sprite useSprite;
    private Sprite DefSprite;

    public override void OnInit()
    {
        DefSprite = GetComponent<SpriteRenderer>().sprite;
    }

    public override void OnPick()
    {
        base.OnPick();
        GetComponent<SpriteRenderer>().sprite = useSprite;
    }

    public override void OnDrop()
    {
        base.OnDrop();
        GetComponent<SpriteRenderer>().sprite = DefSprite;
    }


}
