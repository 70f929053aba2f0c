/*
 * Sets the cursor sprite by mode index into Cursors and can remember one mode for a later restore.
 */
using System.Collections.Generic;
using UnityEngine;

public class CursorChanger : MonoBehaviour
{
	public SpriteRenderer Curs1;
	public Transform Curs2;

	public List<Sprite> Cursors;

	int last_mode;
	int now_mode;

	public void CursorMode(int mode)
	{
		now_mode = mode;
		// Mode 3 clears the sprite and brings Curs2 to the origin. Any other mode moves Curs2 far
		// off and indexes Cursors.
		if (mode == 3)
		{ Curs1.sprite = null; Curs2.localPosition = Vector2.zero; }
		
		else
		{ 
			Curs2.localPosition = new Vector2(0, -1000);
			Curs1.sprite = Cursors[mode]; 
		}
	}

	public void RememberState()
	{
		last_mode = now_mode;
	}

	public void ReturnState()
	{
		CursorMode(last_mode);
	}

}
