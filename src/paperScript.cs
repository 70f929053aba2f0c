/*
 * Each Papera1 call shows the next graph sprite, cycling through entries 0 to 7, and advances the
 * stack sprite until it holds on entry 7; Papera2 hides the graph.
 */
using System.Collections.Generic;
using UnityEngine;

public class paperScript : MonoBehaviour
{
    public SpriteRenderer stopka;
    public List<Sprite> paperstopk;
    private int stackIndex = 0;
    private int graphIndex = 0;
    public SpriteRenderer graph;
    public List<Sprite> praphList;
    public void Papera1()
    {
        // Both lists need at least eight sprites.
        graph.sprite = praphList[graphIndex];
        graph.enabled = true;
        graphIndex++;
    if(graphIndex>7)
        graphIndex = 0;
        stopka.sprite = paperstopk[stackIndex];
        stackIndex++;
    if(stackIndex > 7)
        stackIndex = 7;
    }
    public void Papera2()
    {
        graph.enabled = false;
    }
}
