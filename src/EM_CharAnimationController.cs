using UnityEngine;

/// <summary>
/// Turns a character's sprite to face the way it goes. The sprites are drawn facing right.
/// </summary>
public class EM_CharAnimationController : MonoBehaviour
{
    public enum eDir
    {
        LEFT,
        RIGHT
    }

    eDir currentDir = eDir.RIGHT;

    public eDir CurrentDir
    {
        get { return currentDir; }
        set
        {
            currentDir = value;
            GetComponent<SpriteRenderer>().flipX = (value == eDir.LEFT);
        }
    }
}
