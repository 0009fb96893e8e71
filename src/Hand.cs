/*
 * Lets the player drag a hand toward FinalHandPosition. A press stores the start position and the
 * grab offset, and a drag follows the pointer and hides Arrow. A release within Radius snaps the
 * hand there and sets inPos; any other release returns the hand to where the press began. Once
 * inPos is set every handler returns early, locking the hand, and GameController watches both
 * hands' inPos to show its controller button.
 */
using UnityEngine;

public class Hand : MonoBehaviour {

    public Transform FinalHandPosition;
    public GameObject Arrow;
    public bool inPos;
    public float Radius = 0.05f;

    private Vector3 oldPos;
    private Vector3 curPosition;
    private Vector3 screenPoint;
    private Vector3 offset;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnMouseDown ()
    {
          if (inPos) return;
          oldPos = transform.position;
          screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
          offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    void OnMouseUp ()
    {
      if (inPos) return;
      // Example: with Radius 0.05 a release 0.03 away snaps into place, and one 0.08 away springs
      // back.
      if (Vector3.Distance (curPosition, FinalHandPosition.position) < Radius) {
              inPos = true;
              transform.position = FinalHandPosition.position;
      } else
          {
              transform.position = oldPos;
          }
    }

    void OnMouseDrag ()
    {
        if (inPos) return;
        Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        Arrow.SetActive(false);
    }
}
