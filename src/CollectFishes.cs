/*
 * Adds FishValue, 13 by default, to the StatManager fish count whenever this object's trigger
 * meets an object named exactly "Fish". The StatManager comes from the object tagged SCRIPTS
 * unless one is already set.
 */
using UnityEngine;

public class CollectFishes : MonoBehaviour
{
    private StatManager statManager;
    private GameObject Fish;

    public int FishValue = 13;
    public GameObject Scripts;


    private void Start()
    {
        if (!statManager){
            if(!Scripts){
            Scripts = GameObject.FindGameObjectWithTag("SCRIPTS");
            }
            statManager = Scripts.GetComponent<StatManager>();
        }
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision){
        if(collision.gameObject.name == "Fish"){   
            statManager.SetFishCount(FishValue);  
        } 
    }
}
