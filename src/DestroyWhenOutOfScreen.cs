/*
 * Destroys this object once it is far enough behind the main camera's left edge. If the object is
 * named "Fish", it also adds one missed fish to StatManager.
 */
using UnityEngine;

public class DestroyWhenOutOfScreen : MonoBehaviour
{
    private float DistanceToBorder, spriteSize;

    private StatManager statManager;
    private GameObject Scripts;

    private void Start()
    {
        if(!Scripts){
            Scripts = GameObject.FindGameObjectWithTag("SCRIPTS");
        }
         statManager = Scripts.GetComponent<StatManager>();

        spriteSize = gameObject.GetComponent<SpriteRenderer>().bounds.extents.x;
        // The threshold is half the view width plus the sprite's half width plus 5. With size 5,
        // aspect 1.6 and extents 1 that is 8 + 1 + 5 = 14. It is computed once, so later camera
        // changes are not picked up.
        DistanceToBorder = Camera.main.orthographicSize * Camera.main.aspect + spriteSize + 5f;
    }

    private void Update()
    {
        if (transform.position.x < Camera.main.transform.position.x - DistanceToBorder)
        {
            if(gameObject.name == "Fish"){
                statManager.SetFishMissed(1);
                Debug.Log("Fish missed");
            }
            Destroy(gameObject);
        }
    }
}
