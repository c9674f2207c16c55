/*
 * Each frame, sets this object's x to the player's x plus orizzontalOffset and keeps its own y and
 * z. If no player is assigned, the one tagged Player is used.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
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
        newTransformPosition.x = Player.transform.position.x + orizzontalOffset;
        newTransformPosition.y = transform.position.y;
        newTransformPosition.z = transform.position.z;

        transform.position = newTransformPosition;
    }
}
