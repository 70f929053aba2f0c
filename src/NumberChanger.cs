/*
 * Steps the integer shown in the parent's text up or down by one on each click, wrapping between
 * mn and mx.
 */
using UnityEngine;
using TMPro;

public class NumberChanger : MonoBehaviour, IInteractive
{

	TextMeshPro text;
	public bool q;
	public int mx;
	public int mn;
	int number;

	// Use this for initialization
	void Start()
	{
		text = transform.parent.GetComponent<TextMeshPro>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Click()
	{
		number = int.Parse(text.text);

		if (q)
		{
			number += 1;
		}
		else
		{
			number -= 1;
		}
		// With mn 1 and mx 12, 12 plus one becomes 1, and 1 minus one becomes 12.
		if (number > mx)
		{
			number = mn;
		}
		if (number < mn)
		{
			number = mx;
		}
		text.text = number.ToString();

	}
}
