// Builds the three scenes from the project's own classes, with the fields Unity's inspector would
// set. Art is blank: sprites and icons are empty placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Any level past 1, such as GameOver at 2, gets only a menuController.
    /// </summary>
    public static void Build(int level)
    {
        if (level == 0) Menu();
        else if (level == 1) Game();
        else Obj("MenuController").AddComponent<menuController>();
    }

    /// <summary>
    /// Position is absolute: the parent link only ties activity, Kept and Destroy to the parent,
    /// and z is always 0.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name, parent, active);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Only names listed here can be set later, since the stub's SetBool ignores others; each
    /// starts false.
    /// </summary>
    static Animator Anim(GameObject g, params string[] parameters)
    {
        var animator = g.AddComponent<Animator>();
        foreach (var p in parameters) animator.bools[p] = false;
        return animator;
    }

    static ParticleSystem Particle(string name) => Obj(name + "Particle").AddComponent<ParticleSystem>();

    static void Menu()
    {
        var music = Obj("music");
        music.AddComponent<AudioSource>().isPlaying = true;
        music.AddComponent<sound>();
        // music holds the music, the sound component and the cross-promotion panel Ref_btns with
        // its two buttons, all three hidden at first.
        var refDirect = music.AddComponent<RefDirect>();
        // The base URL Host was started with; the tests point it at temporary folders holding
        // list.json and icons/.
        refDirect.FttpUrl = Host.FttpUrl;
        refDirect.JsonName = "list.json";
        refDirect.RefBtns = Obj("Ref_btns", parent: music, active: false);
        refDirect.ButtonsImage = new[] { "RefBtn1", "RefBtn2" }.Select(n => Obj(n, parent: refDirect.RefBtns, active: false)).ToArray();
        foreach (var button in refDirect.ButtonsImage) button.AddComponent<RawImage>();
        Obj("MenuController").AddComponent<menuController>();
    }

    static void Game()
    {
        var c = Obj("Controller").AddComponent<GameController>();
        // Six screens, State0 to State5, all hidden.
        c.States = Enumerable.Range(0, 6).Select(i => Obj("State" + i, active: false)).ToArray();
        c.Arrows = new[] { Obj("ArrowBack", active: false), Obj("ArrowNext", active: false) };
        // Hands start at (-4, -2) and (4, -2); their places are (-1, 0) and (1, 0), each with an
        // arrow one unit above.
        c.hands = new[] { Hand("R", -4, -1), Hand("L", 4, 1) };
        c.controllerButton = Obj("ControllerButton", active: false);
        c.NoseShit = Obj("NoseShit");
        c.ProgressBar = Obj("ProgressBar").AddComponent<Slider>();
        c.btnDone = Obj("BtnDone", active: false);
        c.sparkless = Obj("Sparkles", active: false);
        Obj("AdModController_start").AddComponent<AdModController>();

        var menu = Obj("MenuController").AddComponent<menuController>();
        menu.BTNControllerR = Obj("BTNControllerR", parent: c.controllerButton);
        menu.BTNControllerL = Obj("BTNControllerL", parent: c.controllerButton);
        menu.NoseShitR = Nose("R", c);
        menu.NoseShitL = Nose("L", c);

        // Tool i sits at (2i, -4): Wadding at 0, Swab at 2, Pshikalka at 20.
        Tool[] table =
        {
            Tool<WaddingTool>(c, 0), Tool<SwabTool>(c, 1), Tool<PipetTool>(c, 2), Tool<JarTool>(c, 3),
            Tool<PliersTool>(c, 4), Tool<ScissorsTool>(c, 5), Tool<SyringeTool>(c, 6), Tool<GlueTool>(c, 7),
            Tool<LaserTool>(c, 8), Tool<NoIdeasTool>(c, 9), Tool<PshikalkaTool>(c, 10),
        };
        // Chains each tool to the next, Wadding to Swab and so on; Pshikalka, the last, has no
        // next tool.
        for (int i = 1; i < table.Length; i++) table[i - 1].NextTools.Add(table[i].gameObject);
        ((JarTool)table[3]).useSprite = new Sprite { name = "JarUse" };
        // Pliers gets the flag trans and Scissors ss; tools without Anim have no Animator.
        Anim(table[4].gameObject, "trans");
        Anim(table[5].gameObject, "ss");
        ((NoIdeasTool)table[9]).Particle = Particle("NoIdeas").gameObject;
        ((PshikalkaTool)table[10]).particleWater = Particle("Pshikalka").gameObject;

        // Microscope sits at x 22 with no targets, starts unpickable and grey at half brightness.
        c.HackTool = Tool<MicroscopeTool>(c, 11, 0);
        c.HackTool.CanPick = false;
        c.HackTool.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        // The final tool, named Final, lives under State3, so it and its target wake only once
        // that screen is active.
        Tool<finalTool>(c, 0, 1, c.States[3]).particleWater = Particle("Final").gameObject;
    }

    static Hand Hand(string side, float x, float finalX)
    {
        var hand = Obj("Hand" + side, x, -2).AddComponent<Hand>();
        hand.FinalHandPosition = Obj("Hand" + side + "Place", finalX, 0).transform;
        hand.Arrow = Obj("Hand" + side + "Arrow", finalX, 1);
        return hand;
    }

    static GameObject Nose(string side, GameController c)
    {
        // Each nose hides under NoseShit with an empty Animator, a claw, and hidden blood whose
        // ShowBlood component gets the blood's own Animator as bb.
        var nose = Obj("NoseShit" + side, parent: c.NoseShit, active: false);
        Anim(nose);
        var controller = nose.AddComponent<NoseShitController>();
        controller.controller = c;
        controller.roboClaw = Obj("Claw" + side, parent: nose);
        controller.bloodObj = Obj("Blood" + side, parent: nose, active: false);
        controller.bloodObj.AddComponent<ShowBlood>().bb = Anim(controller.bloodObj, "ShowBlood");
        return nose;
    }

    // A tool at place i on the table, its targets side by side above, each fading and animated.
    static T Tool<T>(GameController c, int i, int targets = 2, GameObject parent = null) where T : Tool, new()
    {
        // The name comes from the type: SwabTool gives Swab, and finalTool gives final,
        // capitalised to Final; every Tool in the name is removed.
        string name = typeof(T).Name.Replace("Tool", "");
        name = char.ToUpper(name[0]) + name.Substring(1);
        var g = Obj(name, 2 * i, -4, parent);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        var tool = g.AddComponent<T>();
        tool.Controller = c;
        tool.Pivot = g.transform;
        tool.HelpImage = Obj(name + "Help", active: false);
        tool.Targets = Enumerable.Range(1, targets).Select(j =>
        {
            // Target j sits at (3j - 3, 3): every tool's Target1 at (0, 3), Target2 at (3, 3), so
            // targets of different tools overlap.
            var target = Obj(name + "Target" + j, 3 * j - 3, 3, parent);
            target.AddComponent<SpriteRenderer>();
            target.AddComponent<UseScript>();
            Anim(target, "Use");
            return target;
        }).ToList();
        return tool;
    }
}
