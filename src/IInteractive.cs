/*
 * Declares one Click method, implemented by the interactive components here.
 */
using UnityEngine;
public interface IInteractive
{
    void Click();
}
