/*
 * Registers its own transform with the TailsController on DialogController at Start.
 */
using UnityEngine;

public class TailsScr : MonoBehaviour
{
    void Start()
    {
        GameObject.Find("DialogController").GetComponent<TailsController>().TailsRenew(transform);
    }
}
