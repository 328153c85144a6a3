using UnityEngine;

/// <summary>
/// Script of a dialog box: isDb is true while the dialog is active.
/// </summary>
public class closeDb : MonoBehaviour
{
	public static bool isDb;

	void OnEnable()
	{
		isDb = true;
	}

	void OnDisable()
	{
		isDb = false;
	}
}
