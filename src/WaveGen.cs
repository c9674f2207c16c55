/*
 * Spawns waves and fish ahead of this object, parented under a "Folder" object created in Awake. A
 * new wave is placed when this object is more than minWaveDistance from the last one, and a new
 * fish when it is more than minFishDistance from the last fish. Each spawn is renamed to a fixed
 * name, because other scripts match exact names such as "Fish" and the "Wave" prefix.
 */
using UnityEngine;

public class WaveGen : MonoBehaviour
{
    public GameObject WaveSmall, WaveNorm, WaveBig, Scripts;
    private GameObject Folder, SpawnedWave;

    private int myLevel;
   

    private Vector2 WavePosition;
    public GameObject Fish;
    /// <summary>
    /// Starts at (0,0), so the first fish appears once this object is more than 12 units from the
    /// origin.
    /// </summary>
    private Vector2 FishPosition;
    /// <summary>
    /// Random.value splits into three ranges: up to 0.4 gives a small wave, above 0.4 up to 0.6 a
    /// big wave, and above 0.6 a normal wave. So the odds are 40/20/40.
    /// </summary>
    private float SmallWaveRateo = 0.4f, BigWaveRateo = 0.2f;
    public int minWaveDistance = 8;
    public int minFishDistance = 12;

    private void Awake()
    {
        Folder = new GameObject("Folder");
        if(!Scripts){
            Scripts = GameObject.FindGameObjectWithTag("SCRIPTS");
        }
        LevelManager levelManager = Scripts.GetComponent<LevelManager>();
        // Reads the level from the LevelManager on the SCRIPTS object during Awake, before any
        // Start runs.
        myLevel = levelManager.GetLevel();
        
        Difficulty(myLevel);
    }

    public void Start()
    {
        // Resets the time scale to 1 whenever this object starts.
        Time.timeScale = 1;
        WavePosition = GenerateWavePosition();
        GenerateWave();
    }

    private void GenerateWave()
    {
        float randomValue = UnityEngine.Random.value;
        WavePosition = GenerateWavePosition();
        // These three conditions never overlap, so each call spawns exactly one wave. For example,
        // 0.5 falls in the second range and gives WaveBig.
        if (randomValue > SmallWaveRateo && randomValue <= (SmallWaveRateo + BigWaveRateo))
        {
            SpawnedWave = Instantiate(WaveBig, WavePosition, Quaternion.identity, Folder.transform);
            SpawnedWave.name = "WaveBig";
        }
        if (randomValue <= SmallWaveRateo)
        {
            SpawnedWave = Instantiate(WaveSmall, WavePosition, Quaternion.identity, Folder.transform);
            SpawnedWave.name = "WaveSmall";
        }
        if (randomValue > (SmallWaveRateo + BigWaveRateo))
        {
            SpawnedWave = Instantiate(WaveNorm, WavePosition, Quaternion.identity, Folder.transform);
            SpawnedWave.name = "WaveNorm";
        }
    }

    private void GenerateFish()
    {
        FishPosition = GenerateFishPosition();
        GameObject SpawnedFish = Instantiate(Fish, FishPosition, Quaternion.identity, Folder.transform);
        SpawnedFish.name = "Fish";
    }

    private void Update()
    {

    

        // The distance is Euclidean, so a height difference from y -2 counts too. With this object
        // at y -2 and the last wave at x 12, a new wave is placed once x passes 20.
        if (Vector2.Distance(transform.position, WavePosition) > minWaveDistance)
        {
            GenerateWave();
        }
        if(Vector2.Distance(transform.position, FishPosition) > minFishDistance)
        {
            GenerateFish();
        }
    }

    private Vector2 GenerateWavePosition()
    {
        // The int Range gives offsets from 0 to 3, so waves appear 0 to 3 units ahead. Fish below
        // use offsets from 0 to 5.
        return new Vector2(transform.position.x + UnityEngine.Random.Range(0, 4), -2.0f);
    }

    private Vector2 GenerateFishPosition()
    {
        return new Vector2(transform.position.x + UnityEngine.Random.Range(0, 6), -3.5f);
    }

    public void Difficulty(int myLevel){
    }

}
