/*
 * Runs quick-time key prompts for the boat. Entering a trigger whose name starts with "QT" opens a
 * prompt: it shows one to three key objects, each with a distinct random letter sprite. Update
 * then waits until every shown key's button is held in the same frame, which counts a jumped wave.
 * Reaching a "Wave" trigger while a prompt is still open counts a crash and costs one HP. PreFish
 * and Fish triggers show and hide the space-bar hint, and Fish adds to the fish count.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Start replaces this with the PlayerControl on the same object, and that instance gets the
    /// speed increases.
    /// </summary>
    private PlayerControl playerControl = new PlayerControl();


    /// <summary>
    /// True from the first QT trigger until the prompt is cleared or a wave is hit. While true,
    /// Update checks keys and wave contact is a crash.
    /// </summary>
    private bool QuickTime = false;

    public GameObject Scripts;
    private StatManager statManager;

    public GameObject SpaceBar, Key1, Key2, Key3;
    private SpriteRenderer Key1SpriteRenderer, Key2SpriteRenderer, Key3SpriteRenderer;

    public Sprite A, S, D, J, K, L;
    private Sprite ShownSprite;
    /// <summary>
    /// Counts prompts cleared; the speed-up step is based on this count.
    /// </summary>
    private int waveCount = 0, myLevel = 1;
    /// <summary>
    /// Each holds the name of the sprite shown on its key. That name is used as the Input button
    /// name, so the input axes must share the sprite names.
    /// </summary>
    private string Key1Text, Key2Text, Key3Text;

    private WaveGen waveGen;

    public int GetWaveCount(){
        return waveCount;
    }

    private void SetWaveCount()
    {
        waveCount++;
    }

    public void Start()
    {
        if(!Scripts){
            Scripts = GameObject.FindGameObjectWithTag("SCRIPTS");
        }
        statManager = Scripts.GetComponent<StatManager>();
        playerControl = gameObject.GetComponent<PlayerControl>();

        // Key objects not set in the inspector are looked up by name, so the scene needs objects
        // called Key1, Key2 and Key3.
        if(!Key1){
            Key1 = GameObject.Find("Key1");
        }
        if(!Key2){
            Key2 = GameObject.Find("Key2");
        }
        if(!Key3){
            Key3 = GameObject.Find("Key3");
        }
        
        Key1SpriteRenderer =  Key1.GetComponent<SpriteRenderer>();
        Key2SpriteRenderer =  Key2.GetComponent<SpriteRenderer>();
        Key3SpriteRenderer =  Key3.GetComponent<SpriteRenderer>();
        // Gives any renderer without a sprite the A sprite.
        if (Key1SpriteRenderer.sprite == null) { Key1SpriteRenderer.sprite = A; }
        if (Key2SpriteRenderer.sprite == null) { Key2SpriteRenderer.sprite = A; }
        if (Key3SpriteRenderer.sprite == null) { Key3SpriteRenderer.sprite = A; }
        
    }

    private void Update()
    {
        // Key1 is always required. Whether Key2 and Key3 are also required is read from whether
        // they are active. This makes a one-key prompt a small wave, two keys a normal wave, and
        // three keys a big wave.
        if ((QuickTime == true) && Input.GetButton(Key1Text))
        {
            // If Key2 is hidden, holding Key1 alone clears the prompt. If Key2 is shown but its
            // button is not held, nothing happens this frame.
            if (Key2.activeSelf == true)
            {
                if (Input.GetButton(Key2Text)== true)
                {
                    Debug.Log("Onda normale");
                    if (Key3.activeSelf == true)
                    {
                        if (Input.GetButton(Key3Text)== true)
                        {
                        Debug.Log("HURRA!");
                        Key1.SetActive(false);
                        Key2.SetActive(false);
                        Key3.SetActive(false);
                        QuickTime = false;
                        }
                    }
                    else{
                        Debug.Log("Hurrà!");
                        Key1.SetActive(false);
                        Key2.SetActive(false);
                        QuickTime = false;
                    }
                }
              
            }
            else
            {
                Debug.Log("Hurrà");
                Key1.SetActive(false);
                QuickTime = false;
            }
            // A prompt counts once, as a wave jumped, in the frame it is cleared.
            if (QuickTime == false)
            {
                SetWaveCount();
                statManager.SetWavesJumped(1);
                Debug.Log(waveCount);
                // Every third cleared prompt raises the boat speed by 0.5.
                if(waveCount % 3 == 0){
                    playerControl.SetPlayerSpeed(0.5f);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision){
        // Triggers are told apart by name: "QT" opens or extends a prompt, "QTNorm" adds a second
        // key, and "QTBig" adds a third.
        if (collision.gameObject.name.Substring(0, 2) == "QT")
        {
            // A second trigger in the same prompt (QTBig after QTNorm) keeps the first key.
            if (QuickTime == false)
            {
                Key1SpriteRenderer.sprite = GenerateKey();
                Key1Text = Key1SpriteRenderer.sprite.name;
            }
            QuickTime = true;
            Key1.SetActive(true);
            if (collision.gameObject.name == "QTNorm")
            {
                // Picks again until the second key differs from the first; with six sprites each
                // try fails one time in six.
                do { Key2SpriteRenderer.sprite = GenerateKey(); }
                while (Key2SpriteRenderer.sprite == Key1SpriteRenderer.sprite);
                Key2Text = Key2SpriteRenderer.sprite.name;
                Key2.SetActive(true);
            }
            if (collision.gameObject.name == "QTBig")
            {
                // The third key must differ from both earlier keys, so each pick has a two-in-six
                // chance of being drawn again.
                do { Key3SpriteRenderer.sprite = GenerateKey(); }
                while (Key3SpriteRenderer.sprite == Key1SpriteRenderer.sprite || Key3SpriteRenderer.sprite == Key2SpriteRenderer.sprite);
                Key3Text = Key3SpriteRenderer.sprite.name;
                Key3.SetActive(true);
            }


        }

        // Contact with a wave is a crash only if the prompt is still open. Once the keys have been
        // cleared, passing through the wave does nothing here.
        if (collision.gameObject.name.Substring(0, 4) == "Wave" && QuickTime == true)
        {
            AudioSource audio = GetComponent<AudioSource>();
            audio.Play();
            QuickTime = false;
            Key1.SetActive(false);
            Key2.SetActive(false);
            Key3.SetActive(false);
            statManager.SetWavesCrashes(1);
            statManager.SetPlayerHP(-1);
        }

        // The PreFish trigger shows the space-bar hint, and the Fish trigger hides it again and
        // adds 12 to the fish count.
        if(collision.gameObject.name == "PreFish"){
            SpaceBar.SetActive(true);
        }
        if(collision.gameObject.name == "Fish"){
            SpaceBar.SetActive(false);
            statManager.SetFishCount(12);
        }


    }

   

    /// <summary>
    /// Random.Range with int bounds returns 1 to 6, never 7, so each of the six letter sprites is
    /// equally likely. The default branch is not reached.
    /// </summary>
    public Sprite GenerateKey()
    {
        switch (UnityEngine.Random.Range(1, 7))
        {

            case 1:

                return A;


            case 2:

                return S;


            case 3:

                return D;

            case 4:

                return J;

            case 5:

                return K;

            case 6:

                return L;
            default:
                return A;

        }
    }

    /// <summary>
    /// Plays this object's AudioSource and then waits for the clip's length; nothing runs after the
    /// wait.
    /// </summary>
    IEnumerator PlayAudio()
    {
        AudioSource audio = GetComponent<AudioSource>();
         audio.Play();
     yield return new WaitForSeconds(audio.clip.length);
    }
}
