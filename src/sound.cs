/*
 * Keeps its GameObject alive across scene loads by calling DontDestroyOnLoad on wake.
 */
using UnityEngine;

public class sound : MonoBehaviour {

    void Awake ()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
