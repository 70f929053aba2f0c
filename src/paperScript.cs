using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each Papera1 call advances two sprite lists: one loops, one stops at its last frame.
/// </summary>
public class paperScript : MonoBehaviour
{
    public SpriteRenderer stopka;
    public List<Sprite> paperstopk;
    private int n = 0;
    private int n1 = 0;
    public SpriteRenderer graph;
    public List<Sprite> praphList;
    public void Papera1()
    {
        graph.sprite = praphList[n1];
        graph.enabled = true;
        n1++;
    // Loops the graph image through indices 0 to 7; praphList needs at least eight sprites.
    if(n1>7)
        n1 = 0;
        stopka.sprite = paperstopk[n];
        n++;
    // The stack stays on index 7 once reached; paperstopk needs at least eight sprites.
    if(n > 7)
        n = 7;
    }
    public void Papera2()
    {
        graph.enabled = false;
    }
}
