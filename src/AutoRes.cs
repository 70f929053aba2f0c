using UnityEngine;

public class AutoRes : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// Fills the resolution fields with the current screen size at startup.
		ResButtonScr obj = GetComponent<ResButtonScr>();
		obj.Res_height = Screen.height;
		obj.Res_width = Screen.width;
	}

}
