/*
 * Tracks the player's x plus orizzontalOffset and keeps its own y and z, but moves only while that
 * sum is positive.
 */
using UnityEngine;

public class FollowPlayerINTERVAL : MonoBehaviour
{
    public GameObject Player;
    public float orizzontalOffset;

    
    Vector3 newTransformPosition = Vector3.zero;

    private void Start()
    {
        if(!Player){
            Player = GameObject.FindGameObjectWithTag("Player");
        }
    }

    private void Update()
    {
        // Player x > -offset is the same as player x + offset > 0. With offset 5, following starts
        // once the player passes -5, so this object never goes below x 0.
        if(Player.transform.position.x > -orizzontalOffset){
            newTransformPosition.x = Player.transform.position.x + orizzontalOffset;
            newTransformPosition.y = transform.position.y;
            newTransformPosition.z = transform.position.z;

            transform.position = newTransformPosition;
        }
    }
}
