/*
 * Spawns cloud and small-wave prefabs ahead of this object as it moves right, all parented under
 * one folder object created in Start. Each frame its x is compared with the next spawn x for each
 * kind; once passed, one copy is placed there and that x advances by a fixed step.
 */
using UnityEngine;

public class CloudsGen : MonoBehaviour
{
    public GameObject Clouds, littleWave;

    private GameObject cloud, wave, CloudsFolder;

    private Vector2 cloudPosition  = new Vector2(0,3.9f);
    private Vector2 wavePosition = new Vector2(9.84f,-2f);
    private float deltaCloudPosX = 22f;
    private float deltaWave = 1.92f;

    private void Start()
    {
        CloudsFolder = new GameObject("Clouds Folder");
    }

    private void Update()
    {
        // At most one cloud spawns per frame. At x 23 the cloud at 0 spawns and the target becomes
        // 22, which spawns on the next frame.
        if (this.transform.position.x > cloudPosition.x)
        {
            cloud = Instantiate(Clouds, cloudPosition, Quaternion.identity, CloudsFolder.transform);
            cloudPosition.x += deltaCloudPosX;
        }

        if (this.transform.position.x > wavePosition.x)
        {
            wave = Instantiate(littleWave, wavePosition, Quaternion.identity, CloudsFolder.transform);
            wavePosition.x += deltaWave;
        }
        
    }
   
}
