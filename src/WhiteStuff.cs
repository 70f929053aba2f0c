/*
 * Declares an empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class WhiteStuff : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
}
