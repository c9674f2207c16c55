using UnityEngine;

/// <summary>
/// Reports the end of the level to the StatManager when the boat enters this trigger.
/// </summary>
public class EndLevel : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision){
        GameObject.FindGameObjectWithTag("SCRIPTS").GetComponent<StatManager>().EndLevelReached();
    }
}
