/*
 * Lights a lobby pin after a delay scaled by its Level, if the user has reached that level.
 */
using UnityEngine;
using System.Collections;

public class MapDot : MonoBehaviour
{
    public int Level;
	
    public MapDot()
    {
    }

    void Start()
    {
        StartCoroutine(AnimateDelay());
    }

    IEnumerator AnimateDelay()
    {
        float timescale = 0.5f;

        // Above user level 5 the delay step becomes 5 / level, so the dot at the user's own level
        // lights at 5 s. For a user at level 20, dot 8 waits 2 s.
        if (UserManager.Instance.User.Level.LevelNum > 5)
        {
            timescale = 5f / UserManager.Instance.User.Level.LevelNum;
        }
        
        
        yield return new WaitForSeconds(Level * timescale);
        
        if (UserManager.Instance.User.Level.LevelNum >= Level)
        {
            gameObject.GetComponent<tk2dSprite>().SetSprite("lobby_pin_light");
        }
        
        yield return null;
    }
}
