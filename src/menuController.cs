/*
 * Menu and scene helper. On wake it takes the AudioSource of the object named music, and on start
 * it hides the object named Ref_btns unless the loaded scene is the last in build order. Escape
 * quits the application. Button handlers load the Game or GameOver scene asynchronously, toggle
 * the music between playing and paused, open a fixed web address, and swap each side's controller
 * button for its NoseShit object.
 */
using UnityEngine;

public class menuController : MonoBehaviour {
	public GameObject BTNControllerR;
	public GameObject BTNControllerL;
	public GameObject NoseShitR;
	public GameObject NoseShitL;
    public AudioSource Audio;

    void Awake()
    {
        GameObject audio = GameObject.Find("music");
        Audio = audio.GetComponent<AudioSource>();
    }

	void Start(){
		if (Application.loadedLevel != Application.levelCount - 1)
        {
            // GameObject.Find only sees active objects, so Ref_btns must be active at this point
            // to be hidden.
            GameObject result = GameObject.Find("Ref_btns");
            if (result)
            {
                result.SetActive(false);
            }
        }

	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	public void ToWWW ()
	{
		Application.OpenURL ("http://www.games-portal.example");
	}

    public void LoadGame()
    {
        Application.LoadLevelAsync("Game");
    }

    public void MusicBtn()
    {
        if (!Audio.isPlaying)
        {
            Audio.Play();
        }
        else { Audio.Pause(); }
    }

    public void BtnGameOver()
    {
        Application.LoadLevelAsync("GameOver");
    }

	public void btnControllerR(){
		BTNControllerR.SetActive (false);
		NoseShitR.SetActive (true);
	}

	public void btnControllerL(){
		BTNControllerL.SetActive (false);
		NoseShitL.SetActive (true);
	}
}
