/*
 * Drives the tool and screen flow of a session. Start counts the targets of every Tool except
 * finalTool into totalTargets, and presses, drags and releases arrive from Tool as PickTool,
 * UseTool and DropTool. UseTool finds the nearest in-range target of CurrentTool and runs that
 * tool's OnBeginUse, OnUse and OnEndUse hooks. Each finished target lowers totalTargets, which
 * unlocks HackTool at 17 or fewer and calls SetState(3) at zero. SetState shows one States screen,
 * hides the rest and sets both arrows from the new index, and W and E step back and forth.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This Class describes game mechanics, 
/// You can move tools here and start new Game
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Stays null when no object named AdModController_start is found, and SetState checks for that
    /// before calling it.
    /// </summary>
    private AdModController admobStart;
    private Dictionary<Tool, bool> UsedTools;

    //Текущий инструмент
    public Tool CurrentTool;
    //Экраны обучения
    public GameObject[] States;
    //Крутые экраны
    public GameState[] CoolStates;
    //Состояние игры
    public int CurrentStateIndex = -1;
    //Кнопка открытия/закрытия крана
    public GameObject controllerButton;
    //руки
    public Hand[] hands;
    //Отображается ли кнопка
    private bool controllerButtonShow;
    //количество активных перчаток
    public int NumbActiveNose;
    private bool ActiveNose;
    //Стрелковые указатели
    public GameObject[] Arrows;
    public Transform platePos;
    public Slider ProgressBar;
	public GameObject NoseShit;
	public GameObject btnDone;
	public GameObject sparkless;
	float TotalDuration;
	float TotalProgress;
    /// <summary>
    /// Holds the unfinished targets of the non-final tools. Start sets it and UseTool lowers it.
    /// </summary>
    int totalTargets = 0;

    public MicroscopeTool HackTool;


    // Use this for initialization
    void Start()
    {
        GameObject admGo = GameObject.Find("AdModController_start");
        if (admGo != null)
            admobStart = admGo.GetComponent<AdModController>();
        
        ProgressBar.gameObject.SetActive(false);

        // FindObjectsOfTypeAll also returns inactive Tools, so tools whose objects are switched
        // off still add to the counts.
        var all = Resources.FindObjectsOfTypeAll<Tool>();

        foreach(Tool t in all)
        {
            // finalTool targets are not counted, so totalTargets starts with only the other tools'
            // targets.
            if(t is finalTool)
            {
                continue;
            }

            TotalDuration += t.Duration * t.Targets.Count;
            totalTargets += t.Targets.Count;
        }

    }

       // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.W)) MovePrior();
        else if (Input.GetKeyDown(KeyCode.E)) MoveNext();

        // controllerButtonShow makes this run once, on the first frame in which both hands report
        // inPos.
        if (!controllerButtonShow && hands[0].inPos && hands[1].inPos)
        {
            controllerButton.SetActive(true);
            controllerButtonShow = true;
        }
    }

    public void MovePrior()
    {
        // From index 0 or the initial -1 nothing happens.
        if (CurrentStateIndex > 0)
            SetState(CurrentStateIndex - 1);
    }

    public bool IsInRadius(GameObject go)
    {
        for (int i = 0; i < CurrentTool.Targets.Count; i++)
        {
            if (Vector3.Distance(CurrentTool.Pivot.position,
            CurrentTool.Targets[i].transform.position) <= CurrentTool.RADIUS)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Called from Tool.onDrag on each drag step that passes onCheckDrag. Example: with RADIUS 1.1
    /// and targets at 0.8, 0.5 and 1.3 from Pivot, the 0.5 target is chosen and the 1.3 one is
    /// ignored. If no target is in range, nothing happens.
    /// </summary>
    public void UseTool()
    {
        if (!CurrentTool)
            return;

        if (CurrentTool.Targets.Count == 0)
            return;

        float distance = float.MaxValue;
        int index = -1;
        for (int i = 0; i < CurrentTool.Targets.Count; i++)
        {
            float d = Vector3.Distance(CurrentTool.Pivot.position,
          CurrentTool.Targets[i].transform.position);
            if (d <= CurrentTool.RADIUS && d < distance)
            {
                distance = d;
                index = i;
            }
        }

        if (index >= 0)
        {
            // Progress sums all of this tool's targets, so OnBeginUse fires only while the tool
            // has no progress on any target.
            if (CurrentTool.Progress == 0)
            {
                CurrentTool.OnBeginUse(CurrentTool.Targets[index]);   
            }
            CurrentTool.OnUse(CurrentTool.Targets[index]);

            // IsTargetDone reads the target that OnUse just stored. OnEndUse then removes it from
            // Targets, so it is never chosen again.
            if (CurrentTool.IsTargetDone)
            {
                CurrentTool.OnEndUse(CurrentTool.Targets[index]);
                totalTargets--;
                onNotiftyTargetCountChanged(totalTargets);

                if(totalTargets==0)
                {
                    onAllToolsDone();
                }

            }
        }
    }

    private void onNotiftyTargetCountChanged(int totalTargets)
    {
        // Example: at 18 remaining the HackTool stays grey and unpickable, and the finish that
        // brings the count to 17 unlocks it and restores full colour.
        if(totalTargets <=17)
        {
            HackTool.CanPick = true;
            HackTool.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            HackTool.CanPick = false;
            HackTool.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    private void onAllToolsDone()
    {
        SetState(3);
    }

    private float getToolTotalProgress()
    {
        float result = 0f;

        var all = Resources.FindObjectsOfTypeAll<Tool>();

        foreach (Tool t in all)
        {
            result += t.Progress;
        }

        return result;
    }

    /// <summary>
    /// Called from Tool.OnMouseDown. A held tool whose CanPick is false blocks switching, and a
    /// different held tool is dropped first. CurrentTool is set before OnPick, so OnPick overrides
    /// that call back into the controller see this tool as current.
    /// </summary>
    public void PickTool(Tool tool, bool isFirstPick)
    {
        if (CurrentTool != null && !CurrentTool.CanPick)
            return;

        if (CurrentTool != null && CurrentTool != tool)
            CurrentTool.OnDrop();

        CurrentTool = tool;

        ProgressBar.gameObject.SetActive(true);
        // maxValue and value share the ×1000 scale. With Duration 2 and 3 starting targets the bar
        // spans 0 to 6000, and each finished target adds 2000.
        ProgressBar.maxValue = tool.Duration * tool.StartingTargetCount * 1000;
        ProgressBar.value = tool.Progress * 1000;

        CurrentTool.OnPick();
    }

    /// <summary>
    /// With no tool held it only hides the bar.
    /// </summary>
    public void DropTool()
    {
        if (CurrentTool != null)
            CurrentTool.OnDrop();
        ProgressBar.gameObject.SetActive(false);
        CurrentTool = null;
    }

    public void MoveNext()
    {
        
        // From the initial -1 this moves to state 0, and at the last index it does nothing.
        if(CurrentStateIndex < States.Length-1)
        SetState(CurrentStateIndex + 1);
    }

    public void SetState(int state)
    {
        
        // Asking for the current index returns early, so screens, the component found in Start and
        // the arrows are left as they are.
        if (state == CurrentStateIndex)
            return;

        Debug.Log(CurrentStateIndex);
        CurrentStateIndex = state;

        foreach (GameObject g in States)
        {
            if (g!=null)
                g.SetActive(false);
        }

        // state must be a valid index into States, or this line throws.
        States[state].SetActive(true);


        if (CurrentStateIndex == 2 && admobStart!=null)
        {
            admobStart.TryLoadAndShow();
        }

        // Arrow 0 shows only for indices 1 and 2. Arrow 1 shows while the index is below
        // States.Length - 3, so with six States it shows for indices 0 to 2.
        Arrows[0].gameObject.SetActive((CurrentStateIndex > 0 && CurrentStateIndex < 3));
        Arrows[1].gameObject.SetActive((CurrentStateIndex < States.Length - 3));
    }

    /// <summary>
    /// Called from Tool.setProgress. It uses the reporting tool's Progress on the same ×1000 scale
    /// as PickTool.
    /// </summary>
    public void ReportToolProgress(Tool t)
    {
        ProgressBar.value = t.Progress * 1000;
    }
}
