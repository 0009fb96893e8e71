/*
 * Declares an empty component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class GameController2 : MonoBehaviour
    {
    }
}
