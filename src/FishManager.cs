/*
 * On any trigger contact, plays this object's AudioSource and then destroys the object after the
 * clip's length, so the sound can finish first.
 */
using UnityEngine;
using System.Collections;

public class FishManager : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D theCollider)
    {
        StartCoroutine(PlayAudio()); 
    }

    IEnumerator PlayAudio()
    {
        Debug.Log("Riproduco audio");
        AudioSource audio = GetComponent<AudioSource>();
         audio.Play();
     yield return new WaitForSeconds(audio.clip.length);
     Destroy(this.gameObject);
    }
}
