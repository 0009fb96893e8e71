using UnityEngine;

public class GameState : MonoBehaviour
{

    /// <summary>
    /// Integer set from the inspector; this class adds no behaviour.
    /// </summary>
    public int Progress;
    

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
