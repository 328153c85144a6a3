using UnityEngine;

public class MoreGames : MonoBehaviour
{
	public bool isDb = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Utility.isClicked_2D(GetComponent<Collider2D>()))
		{

		}
	}

	public void Clicked()
	{
		// The store opens only while no exit dialog is shown.
		if(!AppController.isExitDialoge)
		{
			Application.OpenURL("market://search?q=pub:Meltevio+Lorrevel+Games");
		}
	}
}
