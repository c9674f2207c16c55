/*
 * Holds the run's counters: fish caught, waves jumped, waves crashed, fish missed and HP. Other
 * scripts find it through the SCRIPTS tag. Every Set method adds its argument to the stored value
 * instead of replacing it. Update ends the run once HP reaches zero, and EndLevelReached logs the
 * totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatManager : MonoBehaviour
{
    private int FishCount, WavesJumped, WavesCrashes, FishMissed;

    public GameObject EndMenu;
    public GameObject Score;

    public GameObject Boat;

    /// <summary>
    /// Starts at 3, and GameManager subtracts 1 per wave crash, so the third crash ends the run.
    /// </summary>
    private int PlayerHP = 3;

    public int GetPlayerHP(){
        return PlayerHP;
    }

    public void SetPlayerHP(int value){
        PlayerHP += value;
        Debug.Log(PlayerHP);

    }

    public int GetFishCount(){
        return FishCount;
    }

    public void SetFishCount(int value){
        FishCount += value;
    }

    public int GetWavesJumped(){
        return WavesJumped;
    }

    public void SetWavesJumped(int value){
        WavesJumped += value;
    }

    public int GetWavesCrashes(){
        return WavesCrashes;
    }

    public void SetWavesCrashes(int value){
        WavesCrashes += value;
    }
    public int GetFishMissed(){
        return FishMissed;
    }

    public void SetFishMissed(int value){
        FishMissed += value;
    }



    private void Start(){
        if(!EndMenu){
            EndMenu = GameObject.Find("EndMenu");
        }
    }

    private void Update(){
        // This runs every frame while HP is 0 or less. Each time it turns off boat control, turns
        // on the boat's Animator, shows the end menu and writes the fish count into the Score
        // text.
        if(PlayerHP <= 0){
            Boat.GetComponent<PlayerControl>().enabled = false;
            Boat.GetComponent<Animator>().enabled = true;

            EndMenu.SetActive(enabled);
            Text ScoreText = Score.GetComponent<Text>();
            ScoreText.text = FishCount.ToString();
        }
    }


    public void EndLevelReached(){
        Debug.Log("GJ BRO! You have:");
        Debug.Log(FishCount + " fish");
        Debug.Log(PlayerHP + " HP");
        Debug.Log("Waves jumper :"+ WavesJumped);
        Debug.Log("Waves crashed in :"+ WavesCrashes);
        Debug.Log("Fish missed :" + FishMissed);
        // Debug.Break pauses the game in the Unity editor after the totals have been logged.
        Debug.Break ();
    }

    IEnumerator PlayAudio()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);
    }
}
