using UnityEngine;

/// <summary>
/// Has no behaviour; OnCollision is not a Unity message name, so it is never called by the engine.
/// </summary>
public class EndLevel : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnCollision(Collider2D collision){
    }
}
