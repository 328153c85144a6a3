/*
 * Handles the Escape key for a scene, and on Awake forces a 9:16 camera aspect (0.5625) and keeps
 * the screen from sleeping. On the main menu, Escape toggles the rate-us dialog or, once rated,
 * quits; elsewhere it loads the GoToLevel index.
 */
using UnityEngine;

public class EscapeScript : MonoBehaviour {

    public int GoToLevel=1;
    public static  bool isRateUs = false;
	public bool isMainMenu = false;
	public bool BackAllowd = true;
	public GameObject rateUsDialog;
    public bool showExitDb;

	void Awake()
	{
		Camera.main.aspect = 0.5625f;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	void Update()
	{
		if (!(AppController.isDialogue) && Input.GetKeyUp(KeyCode.Escape) && BackAllowd == true)
		{
			if (isMainMenu == true)
            {
				Debug.Log("CurrentLevel");
                if(AppController.isMusic == true)
                {
                    
                }
                isRateUs = !isRateUs;
                // GetInt returns 0 when the key is missing, so an unrated player keeps seeing the
                // dialog instead of quitting.
                if (PlayerPrefs.GetInt("Rated") == 0)
                {
                    if (rateUsDialog.activeSelf)
                    {
                        rateUsDialog.SetActive(false);
                    }
                    else {
                        rateUsDialog.SetActive(true);
                    }
                }else{
            	Application.Quit();
                }
				
			}
            else{
                Application.LoadLevel(GoToLevel);
            }
        }
    }
	public void ApplicationQuite()
	{
		Application.Quit();
	}
}
