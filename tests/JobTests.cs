/*
 * Plays the game through Host's text commands and checks objects, logged output and the static
 * Application fields after each step. send calls a method by name, key holds a key for one frame,
 * drag presses, moves and runs frames as Host.Drag does, and frames runs plain frames. An object
 * made inactive wakes only once it is shown and a frame runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, played through the example.
public class JobTests : Play
{
    [Fact]
    public void Menu_loads_levels_opens_the_site_hides_the_panel_and_quits()
    {
        Start();
        // BtnGameOver only asks for GameOver; frames 1 loads it, making loadedLevel 2.
        Run("send MenuController ToWWW", "send MenuController BtnGameOver", "frames 1");
        Assert.Contains("OpenURL http://www.games-portal.example", Output);
        Assert.Equal(2, Application.loadedLevel);
        // Ref_btns lives under music, which is kept, so it outlasts the load.
        Assert.True(Get("Ref_btns").activeInHierarchy);
        // The first frame loads Game; the second sends its new objects Awake and Start.
        Run("send MenuController LoadGame", "frames 2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Get("Ref_btns").activeSelf);
        Run("key Escape");
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void Music_lives_on_across_loads_and_its_button_pauses_and_plays_it()
    {
        Start();
        var music = Get<AudioSource>("music");
        Run("send MenuController LoadGame", "frames 2", "send MenuController MusicBtn");
        // The same AudioSource after the load shows music was kept, not rebuilt.
        Assert.Same(music, Get<AudioSource>("music"));
        Assert.False(music.isPlaying);
        Run("send MenuController MusicBtn");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void Hands_snap_in_place_or_go_back_and_then_show_the_controller_button()
    {
        StartGame();
        // Three frames ending at (3, 3), far from HandRPlace, leave the hand back where Scenes put
        // it.
        Run("drag HandR 3 3 2");
        Assert.Equal(new Vector3(-4, -2, 0), Get("HandR").transform.position);
        Assert.False(Get("HandRArrow").activeSelf);
        // Released on its place at (-1, 0), the hand stays there even when dragged again; one
        // placed hand is not enough for the button.
        Run("drag HandR -1 0 1", "drag HandR 3 3", "frames 1");
        Assert.Equal(new Vector3(-1, 0, 0), Get("HandR").transform.position);
        Assert.False(Get("ControllerButton").activeSelf);
        // A frame after the second hand is placed, the button shows.
        Run("drag HandL 1 0", "frames 1");
        Assert.True(Get<Hand>("HandL").inPos);
        Assert.True(Get("ControllerButton").activeSelf);
    }

    [Fact]
    public void Noses_show_and_their_animation_events_set_state_hide_the_claw_and_show_blood()
    {
        StartGame();
        // Until both noses report SetPlateTool, no screen is open: the index stays -1.
        Run("send MenuController btnControllerR", "send MenuController btnControllerL", "send NoseShitR SetPlateTool");
        Assert.False(Get("BTNControllerR").activeSelf);
        Assert.True(Get("NoseShitL").activeInHierarchy);
        Assert.Equal(-1, Controller.CurrentStateIndex);
        Run("send NoseShitL SetPlateTool");
        Assert.True(Get("State0").activeSelf);
        // The blood flag is still false right after ShowBlood and is set after one frame.
        Run("key E", "send NoseShitR SetPlateTool", "send NoseShitR HideClaw", "send NoseShitR ShowBlood");
        Assert.Equal(1, Controller.CurrentStateIndex);
        Assert.False(Get("ClawR").activeSelf);
        Assert.False(Get<Animator>("BloodR").bools["ShowBlood"]);
        Run("frames 1");
        Assert.True(Get<Animator>("BloodR").bools["ShowBlood"]);
    }

    [Fact]
    public void Screens_step_within_bounds_the_arrows_follow_and_state_2_asks_for_an_ad()
    {
        StartGame();
        // E then W ends on State0, with only the forward arrow shown.
        Run("key E", "key W");
        Assert.True(Get("State0").activeSelf);
        Assert.False(Get("ArrowBack").activeSelf);
        Assert.True(Get("ArrowNext").activeSelf);
        Run("key E");
        // Reaching State1 asks for no ad; MoveNext to State2 makes the ad stub log its line.
        Assert.DoesNotContain("ad asked for", Output);
        Run("send Controller MoveNext");
        Assert.True(Get("State2").activeSelf && !Get("State1").activeSelf);
        Assert.Contains("AdModController: ad asked for", Output);
        Assert.True(Get("ArrowBack").activeSelf);
        Run("key E");
        // On State3 both arrows hide.
        Assert.False(Get("ArrowBack").activeSelf || Get("ArrowNext").activeSelf);
        // From State3, three presses go to 4, to 5 and then stay at 5, the last of six screens.
        Run("key E", "key E", "key E");
        Assert.Equal(5, Controller.CurrentStateIndex);
        Run("send Controller MovePrior");
        Assert.True(Get("State4").activeSelf);
    }

    [Fact]
    public void Picking_shows_the_bar_and_help_dropping_hides_them_and_a_greyed_tool_ignores_the_mouse()
    {
        StartGame();
        Run("drag Swab 3 3 3");
        // Swab is locked at start, so dragging it leaves it at (2, -4) and picks no tool.
        Assert.Equal(new Vector3(2, -4, 0), Get("Swab").transform.position);
        Assert.Null(Controller.CurrentTool);
        Run("send Wadding OnMouseDown");
        Assert.True(Get("ProgressBar").activeSelf && Get("WaddingHelp").activeSelf);
        Assert.Equal(2000, Get<UnityEngine.UI.Slider>("ProgressBar").maxValue);
        Run("drag Wadding 9 9 2");
        Assert.False(Get("ProgressBar").activeSelf || Get("WaddingHelp").activeSelf);
        Assert.Equal(new Vector3(0, -4, 0), Get("Wadding").transform.position);
    }

    [Fact]
    public void Rubbing_over_a_target_fills_it_and_a_done_tool_unlocks_the_next()
    {
        StartGame();
        Run("drag Wadding 9 9 5");
        // (9, 9) is over no target, so the bar stays 0.
        Assert.Equal(0, Bar);
        // Six frames over WaddingTarget1 at (0, 3) fill the bar to 500 and fade that target to
        // alpha 0.6.
        Run("drag Wadding 0 3 5");
        Assert.Equal(500, Bar, 1);
        Assert.Equal(0.6f, Get<SpriteRenderer>("WaddingTarget1").color.a, 2);
        // Seven more frames finish Target1: it leaves Targets and its Use flag is set, yet Swab
        // stays locked until Target2 is done too.
        Run("drag Wadding 0 3 6");
        var wadding = Get<Tool>("Wadding");
        Assert.Equal(new[] { "WaddingTarget2" }, wadding.Targets.Select(t => t.name));
        Assert.True(Get<Animator>("WaddingTarget1").bools["Use"]);
        Assert.False(Get<Tool>("Swab").CanPick);
        Run("drag Wadding 3 3 11");
        Assert.True(Get<Tool>("Swab").CanPick);
        Assert.Equal(new Color(1, 1, 1, 1), Get<SpriteRenderer>("Swab").color);
    }

    [Fact]
    public void Microscope_turns_pickable_at_17_targets_left_and_opens_state_2()
    {
        StartGame();
        Finish("Wadding");
        // The eleven table tools hold 22 targets: Wadding's two and Swab's first leave 19, Swab's
        // second leaves 18 with Microscope still locked, and Pipet's first leaves 17, which
        // unlocks it.
        Run("drag Swab 0 3 11", "drag Microscope 5 5");
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Get<SpriteRenderer>("Microscope").color);
        Assert.Equal(-1, Controller.CurrentStateIndex);
        Run("drag Swab 3 3 11");
        Assert.False(Get<Tool>("Microscope").CanPick);
        Run("drag Pipet 0 3 11");
        Assert.True(Get<Tool>("Microscope").CanPick);
        Assert.Equal(new Color(1, 1, 1, 1), Get<SpriteRenderer>("Microscope").color);
        Run("drag Microscope 5 5");
        Assert.True(Get("State2").activeSelf);
        Assert.False(Get("HandR").activeSelf || Get("HandL").activeSelf || Get("NoseShit").activeSelf);
        Assert.False(Get("ArrowBack").activeSelf || Get("ArrowNext").activeSelf || Get("ProgressBar").activeSelf);
        Assert.Null(Controller.CurrentTool);
    }

    [Fact]
    public void Finishing_every_target_shows_state_3_and_the_final_tool_ends_the_game()
    {
        StartGame();
        Finish(Table);
        Assert.True(Get("State3").activeSelf);
        // Final was inactive under State3, so frames 1 wakes it before it is dragged onto
        // FinalTarget1 at (0, 3).
        Run("frames 1", "drag Final 0 3 11");
        Assert.True(Get("BtnDone").activeSelf && Get("Sparkles").activeSelf);
        Assert.False(Get("Final").activeSelf || Get("ArrowBack").activeSelf || Get("ArrowNext").activeSelf);
        Run("send MenuController BtnGameOver", "frames 1");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Tools_turn_swap_sprites_animate_and_play_particles_in_use()
    {
        StartGame();
        Finish("Wadding");
        // Held, Swab is upright; dropped, it rests at 330 degrees.
        Run("send Swab OnMouseDown");
        Assert.Equal(Quaternion.Euler(0, 0, 0), Get("Swab").transform.rotation);
        Run("send Swab OnMouseUp");
        Assert.Equal(Quaternion.Euler(0, 0, 330), Get("Swab").transform.rotation);
        Finish("Swab", "Pipet");
        Assert.Equal(Quaternion.Euler(0, 0, 270), Get("Pipet").transform.rotation);
        // Holding Jar swaps its sprite for the use sprite Scenes gave it; letting go restores Jar.
        Run("send Jar OnMouseDown");
        Assert.Equal("JarUse", Get<SpriteRenderer>("Jar").sprite.name);
        Run("send Jar OnMouseUp");
        Assert.Equal("Jar", Get<SpriteRenderer>("Jar").sprite.name);
        Finish("Jar");
        foreach (var (tool, flag) in new[] { ("Pliers", "trans"), ("Scissors", "ss") })
        {
            // These flags exist because Scenes declared them; the stub's SetBool ignores
            // undeclared names.
            Rub(tool, 0, 3.01f);
            Assert.True(Get<Animator>(tool).bools[flag]);
            Run($"send {tool} OnMouseUp");
            Assert.False(Get<Animator>(tool).bools[flag]);
            Finish(tool);
        }
        Assert.Equal(Quaternion.Euler(0, 0, 50), Get("Scissors").transform.rotation);
        Rub("Syringe", 0.01f, 3);
        Run("frames 1", "send Syringe OnMouseUp");
        Assert.Equal(0, Get<Tool>("Syringe").Progress);
        Finish("Syringe", "Glue", "Laser", "NoIdeas", "Pshikalka");
        Assert.True(Get<ParticleSystem>("NoIdeasParticle").isPlaying && Get<ParticleSystem>("PshikalkaParticle").isPlaying);
        Run("frames 1", "drag Final 0 3 11");
        Assert.True(Get<ParticleSystem>("FinalParticle").isPlaying);
    }

    [Fact]
    public void Cross_promotion_fills_two_buttons_shows_on_game_over_opens_links_and_hides_on_menu()
    {
        Start();
        var panel = Get("Ref_btns");
        var buttons = Get<RefDirect>("music").ButtonsImage;
        Run("send MenuController BtnGameOver", "frames 1", "send music OpenUrl 0");
        Assert.True(panel.activeInHierarchy && buttons.All(b => b.activeInHierarchy));
        Assert.All(buttons, b => Assert.NotNull(b.GetComponent<UnityEngine.UI.RawImage>().texture.data));
        // "Android links add " is 18 characters, so the rest of the first such line is the first
        // link, which OpenUrl 0 must have opened.
        var firstLink = Output.Split('\n').First(l => l.StartsWith("Android links add ")).Substring(18).Trim();
        Assert.Contains("OpenURL " + firstLink, Output);
        // Asks for Menu as the game would; the next frame loads it, and the panel and buttons are
        // hidden again.
        Application.LoadLevelAsync("Menu");
        Run("frames 1");
        Assert.False(panel.activeSelf || buttons.Any(b => b.activeSelf));
    }
}
