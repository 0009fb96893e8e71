/*
 * Fades this object's SpriteRenderer to alpha 1 minus the given fraction, so 0.25 gives 0.75.
 */
using UnityEngine;

public class UseScript : MonoBehaviour
{
    public void Use(float targetProgress)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        sprite.color = new Color(1,1,1,1-targetProgress);
    }
}
