/*
 * Drives the boat. Each frame it moves right at PlayerSpeed units per second, and Escape quits.
 * Holding Space shows the child Net and the net sprite. Releasing Space, or holding any of the six
 * quick-time letters, hides the net and restores the sprite cached in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour
{
    public float PlayerSpeed = 2.5f;

    /// <summary>
    /// Adds to the speed rather than setting it. GameManager passes 0.5 after every third cleared
    /// prompt, so 2.5 becomes 3.0.
    /// </summary>
    public void SetPlayerSpeed(float value){
        PlayerSpeed = PlayerSpeed + value;
    }

    private SpriteRenderer BoatRenderer;
    private Sprite BoatSprite; 
    public Sprite BoatNETSprite;


    private GameObject net;

    private void Start()
    {
        // The boat must have a child named "Net".
        net = gameObject.transform.Find("Net").gameObject;
        
        BoatRenderer = gameObject.GetComponent<SpriteRenderer>();
        BoatSprite = BoatRenderer.sprite;
    }

    private void Update()
    {

        if(Input.GetKey(KeyCode.Escape)){
                Application.Quit();
        }

        transform.Translate(Vector2.right * PlayerSpeed * Time.deltaTime);

        if(Input.GetKey(KeyCode.Space)){
            net.SetActive(true);
            BoatRenderer.sprite = BoatNETSprite;
        }
        // This check runs after the Space check. In a frame where Space is held together with a
        // letter such as A, the net therefore ends up hidden.
        if(Input.GetKeyUp(KeyCode.Space) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.J) || Input.GetKey(KeyCode.K) || Input.GetKey(KeyCode.L)){
            net.SetActive(false);
            BoatRenderer.sprite = BoatSprite;
        }
    }
}
