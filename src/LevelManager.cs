/*
 * Holds a level counter that starts at 0 and goes up by one each time SetLevel is called.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    private int myLevel = 0;

    public void SetLevel(){
        myLevel++;
    }

    public int GetLevel(){
        return myLevel;
    }
}
