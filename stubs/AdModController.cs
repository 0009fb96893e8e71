// Stand-in for the ad service: logs that an ad was asked for and shows none.
using UnityEngine;

public class AdModController : MonoBehaviour
{
    public void TryLoadAndShow() => Debug.Log("AdModController: ad asked for, none shown");
}
