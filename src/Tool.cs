/*
 * Base class of the draggable tools. A press records the grab offset, stores the start position on
 * the first press and calls Controller.PickTool. A drag moves the tool and, when onCheckDrag
 * allows, calls Controller.UseTool, and a release calls Controller.DropTool, whose OnDrop sends
 * the tool back to its start. UseTool calls back OnBeginUse, OnUse and OnEndUse with the nearest
 * target, and OnUse marks the tool in use so the next Update adds that frame's time to the
 * target's TargetProgress entry, capped at Duration. When every starting target reaches Duration,
 * the tools in NextTools, which Start greyed and locked, are brightened and unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Tool : MonoBehaviour
{
    public const float DROP_RADIUS = 1.5f;
    /// <summary>
    /// GameController.UseTool treats a target within this distance of Pivot as reachable.
    /// </summary>
    public float RADIUS = 1.1f;
    /// <summary>
    /// Cleared on the first press, which is the only time resetPos is recorded.
    /// </summary>
    public bool firstPick = true;
    /// <summary>
    /// Each entry needs a SpriteRenderer and a Tool component. A tool listed by several tools is
    /// unlocked by whichever of them finishes first.
    /// </summary>
    public List<GameObject> NextTools = new List<GameObject>();
    public bool CanPick = true;
    public GameController Controller;
    public Transform Pivot;

    public List<GameObject> Targets;
    public GameObject HelpImage;
    //How many seconds to complete the tool
    public float Duration = 1f;
    /// <summary>
    /// Entries are kept when a target finishes, so Progress still counts completed targets. Each
    /// value stays between 0 and Duration.
    /// </summary>
    internal Dictionary<GameObject, float> TargetProgress =
        new Dictionary<GameObject, float>();

    private bool inPos;

    /// <summary>
    /// Tool init position(:
    /// </summary>
    private Vector3 resetPos;

    /// <summary>
    /// Pointer position
    /// </summary>
    protected Vector3 curPosition;

    protected Vector3 screenPoint;
    private Vector3 offset;

    /// <summary>
    /// Copied from Targets.Count in Start, before any removal. IsAllTargetsDone and the progress
    /// bar rely on it because Targets shrinks.
    /// </summary>
    internal int StartingTargetCount;
    public float Progress
    {
        get
        {
            // Example: Duration 1 with entries 1, 1 and 0.4 gives 2.4.
            return TargetProgress.Sum(x => x.Value);
        }
    }

    public bool IsTargetDone
    {
        get
        {
            // Stays false until OnUse stores a target, and until that target has an entry.
            if (currentTarget == null)
                return false;

            if(TargetProgress.ContainsKey(currentTarget))
            {
                return TargetProgress[currentTarget] >= Duration;
            }

            return false;
        }
    }
    public bool IsAllTargetsDone
    {
        get
        {
            // Example: Duration 1 with 3 starting targets needs Progress 3, which is reached only
            // when every target is capped at 1.
            return Progress >= Duration * StartingTargetCount;
        }
    }

    // Use this for initialization
    void Start()
    {
            StartingTargetCount = Targets.Count;

        foreach(GameObject g in NextTools)
        {
            g.GetComponent<SpriteRenderer>().color = new Color(.5f, .5f, .5f,1);
            g.GetComponent<Tool>().CanPick = false;
        }

        OnInit();
    }

    public virtual void OnInit()
    {

    }

    private bool isInUse;
    private GameObject currentTarget;
    // Update is called once per frame
    void Update()
    {
        // OnUse sets isInUse during a drag and this block clears it, so time accrues only in
        // frames that had a use, and only once per frame.
        if (isInUse)
        {
            if (TargetProgress.ContainsKey(currentTarget))            
                TargetProgress[currentTarget] += Time.deltaTime;

            else
                TargetProgress.Add(currentTarget, Time.deltaTime);

            // The clamp keeps Progress at or below Duration × StartingTargetCount.
            if (TargetProgress[currentTarget] >= Duration)            
                TargetProgress[currentTarget] = Duration;
            
            setProgress();

            isInUse = false;
        }
    }

	void OnMouseDown ()
    {
        if (!CanPick)
            return;

		if (inPos)
			return;
		// screenPoint keeps the tool's depth for later pointer conversions. offset keeps the grab
		// point under the cursor instead of snapping the tool's position to it.
		screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        if (firstPick)
        {
            resetPos = transform.position;
            firstPick = false;
            Controller.PickTool(this, true);
        }
        else
        {
            Controller.PickTool(this, false);
        }
    }

	/// <summary>
	/// Drops through the controller, which calls OnDrop on its CurrentTool.
	/// </summary>
	void OnMouseUp ()
	{
        if (!CanPick)
            return;

        Controller.DropTool();
	}

        void OnMouseDrag ()
    {
        if (!CanPick)
            return;

        if (inPos)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;

        // Use is attempted only when onCheckDrag agrees, but the tool follows the pointer either
        // way.
        if (onCheckDrag())
        {
            onDrag();
        }


		transform.position = curPosition;
	}

    /// <summary>
    /// By default a step counts only when the pointer moved, so holding still adds no progress.
    /// </summary>
    protected virtual bool onCheckDrag()
    {
        if (transform.position == curPosition)
            return false;

        return true;
    }

    protected virtual void onDrag()
    {
        // Acts on the controller's CurrentTool, which PickTool set to this tool on press unless a
        // locked tool was already held.
        Controller.UseTool();
    }

    /// <summary>
    /// Only arms the tool. GameController calls OnUse right after, which sets the same fields.
    /// </summary>
    public virtual void OnBeginUse(GameObject target)
    {
        currentTarget = target;
        isInUse = true;
        //progress start use the tool
    }

    public virtual void OnEndUse(GameObject target)
    {
        isInUse = false;

        // Removing the target stops UseTool from choosing it again, while its TargetProgress entry
        // stays.
        Targets.Remove(target);

        Animator _anim = target.GetComponent<Animator>();
        if (_anim != null)
        {
            // The Use parameter is looked up first, so animators without it are left untouched.
            foreach (AnimatorControllerParameter parameter in _anim.parameters)
            {
                if (parameter.name == "Use")
                {
                    _anim.SetBool("Use", true);
                }
            }       
        }
    }

    public virtual void OnUse(GameObject target)
    {
        currentTarget = target;
        isInUse = true;
        // UseScript receives progress divided by Duration, which lies between 0 and 1 because of
        // the clamp. On the first use no entry exists yet, so the call is skipped. Example:
        // Duration 2 with 0.5 accrued passes 0.25.
        UseScript useScript = target.GetComponent<UseScript>();
        if (useScript != null)
        {
            if (TargetProgress.ContainsKey(currentTarget))
                useScript.Use(TargetProgress[currentTarget] / Duration);
        }
    }

    public virtual void OnPick()
    {
        HelpImage.SetActive(true);
    }

    public virtual void OnDrop()
    {
        HelpImage.SetActive(false);
        // resetPos comes from the first press, so every drop returns the tool to where it was
        // first picked.
        transform.position = resetPos;
    }

    protected void setProgress()
    {
        Controller.ReportToolProgress(this);

        // This runs after each progress step, so unlocking happens as soon as the last target
        // reaches Duration, before OnEndUse removes it.
        if(IsAllTargetsDone)
        {
            enableNextTools();
        }
    }

    private void enableNextTools()
    {
        foreach(GameObject g in NextTools)
        {
            g.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            g.GetComponent<Tool>().CanPick = true;
        }

    }

    protected internal virtual void onNotiftyTargetCountChanged(int totalTargets)
    {
    }
}
