/*
 * Highlights a button by showing its sprite parts and tinting one or two texts with active_Col.
 * Deactivate hides the parts and restores the text color captured at Start. RayCast makes these
 * calls while hovering.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Button_Animated : MonoBehaviour
{

	public List<SpriteRenderer> Parts;
	public TextMeshPro txt;
	public TextMeshPro txt2;


	public Color active_Col;
	Color deactive_Col;
	// Use this for initialization
	void Start()
	{
		deactive_Col = txt.color;
	}

	public void Activate()
	{
		for (int i = 0; i < Parts.Count; i++)
		{
			Parts[i].enabled = true;
		}
		txt.color = active_Col;
		if (txt2 != null)
			txt2.color = active_Col;

	}

	public void Deactivate()
	{
		for (int i = 0; i < Parts.Count; i++)
		{
			Parts[i].enabled = false;
		}
		txt.color = deactive_Col;
		if (txt2 != null)
			txt2.color = deactive_Col;
	}
}
