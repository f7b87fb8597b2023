/*
 * A brick that plays a sound and spawns a short-lived explosion at the ball whenever the object
 * named Ball hits it. A breakable brick starts with as many health points as it has sprites and
 * shows a weaker sprite after each hit. At zero health it spawns one of two debris prefabs and
 * sometimes a pickup. It then reports itself to the game manager for scoring and is destroyed.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
    public Sprite[] states;
    public int points = 100;
    public AudioSource audioSource;
    public bool unbreakable;
    [SerializeField] Object destructableRef;
    [SerializeField] Object destructableRef2;
    [SerializeField] Object healthIcon;
    [SerializeField] Object paddleReduseIcon;
    [SerializeField] Object paddleExtendIcon;
    [SerializeField] Object bonus2x;
    [SerializeField] Object bonusMinus2x;
    public Transform explosion;

    public SpriteRenderer spriteRenderer {get; private set;}
    public int health {get; private set;}

    private void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Start() {
        ResetBrick();
    }

    private void ExplodeThisGameObject (){
        GameObject debris = null;
        // Range(0, 10) with ints gives 0 to 9. Values 0 to 3 pick the first debris prefab and 4 to
        // 9 the second. Each of the values 2 to 6 also drops one pickup, so half of all draws drop
        // one.
        int randomPower = Random.Range(0, 10);

        if (randomPower < 4){
            debris = (GameObject)Instantiate(destructableRef);
        } else{
            debris = (GameObject)Instantiate(destructableRef2);
        }

        if (randomPower == 2){
            GameObject power = (GameObject)Instantiate(healthIcon);
            power.transform.position = this.transform.position;
        } else if (randomPower == 3){
            GameObject power = (GameObject)Instantiate(paddleReduseIcon);
            power.transform.position = this.transform.position;
        } else if (randomPower == 4){
            GameObject power = (GameObject)Instantiate(paddleExtendIcon);
            power.transform.position = this.transform.position;
        } else if (randomPower == 5){
            GameObject power = (GameObject)Instantiate(bonus2x);
            power.transform.position = this.transform.position;
        } else if (randomPower == 6){
            GameObject power = (GameObject)Instantiate(bonusMinus2x);
            power.transform.position = this.transform.position;
        }
        debris.transform.position = this.transform.position;
        // The brick is deactivated before it reports, so the game manager's Cleared check, which
        // skips inactive bricks, already counts it as gone. Destroy itself only takes effect at
        // the end of the frame.
        gameObject.SetActive(false);
        FindObjectOfType<GameManager>().Hit(this);
        Destroy(gameObject);
    }
    
    private void Hit(Collision2D collision){
        audioSource.Play();
        if(unbreakable) {
            Destroy(Instantiate(explosion, collision.transform.position, collision.transform.rotation).gameObject, 2.5f);
        } else {
            health--;
            Destroy(Instantiate(explosion, collision.transform.position, collision.transform.rotation).gameObject, 2.5f);
            if (health <= 0){
                ExplodeThisGameObject();
            } else {    
                // With three sprites, the first hit takes health from 3 to 2 and shows sprite
                // index 1. The last sprite shown is index 0.
                spriteRenderer.sprite = states[health - 1];
            }
        } 
    }

    public void ResetBrick(){
        gameObject.SetActive(true);
        if(!unbreakable) {
            // Unbreakable bricks keep health at zero and keep their scene sprite.
            health = states.Length;
            spriteRenderer.sprite = states[health - 1];
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.name == "Ball") {
            Hit(collision);
        }
    }
}
