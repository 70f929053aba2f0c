/*
 * Shows or hides a checkmark on its own SpriteRenderer and its first child's by setting the sprite
 * cached in Awake, or null.
 */
using UnityEngine;

public class TikScr : MonoBehaviour
{
    private SpriteRenderer tikObj1;
    private SpriteRenderer tikObj2;
    private Sprite tikSprite;
    private void Awake()
    {
        tikObj1 = GetComponent<SpriteRenderer>();
        // Needs a first child that has a SpriteRenderer.
        tikObj2 = transform.GetChild(0).GetComponent<SpriteRenderer>();
        tikSprite = tikObj1.sprite;
    }
    public void SetSprite(bool tik)
    {
        if (tik)
        {
            tikObj1.sprite = tikSprite;
            tikObj2.sprite = tikSprite;
        }
        else
        {
            tikObj1.sprite = null;
            tikObj2.sprite = null;
        }
    }
}
