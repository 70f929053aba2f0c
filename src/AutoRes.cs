/*
 * At start, copies the current screen height and width into the sibling ResButtonScr.
 */
using UnityEngine;

public class AutoRes : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		ResButtonScr resButton = GetComponent<ResButtonScr>();
		resButton.Res_height = Screen.height;
		resButton.Res_width = Screen.width;
	}

}
