/*
 * Drives one falling item whose tag, apple, bomb or mushroom, picks its effect. The item starts at
 * a random x at the top and falls at 2.5 units per second. Touching the player scores an apple,
 * heals with a mushroom or ends the game with a bomb. An apple that reaches the object named base
 * costs a life.
 */
using UnityEngine;

public class applebomb : MonoBehaviour
{
    Animator animator;

    float score;
    // Start is called before the first frame update
    
    Spawn_manager sp;
    Player player;
    float x;
    bool blast;

    void Start()
    {
        if(gameObject.tag=="bomb")
        {
            // Only bombs fetch an Animator. For other tags animator stays null.
            animator = GetComponent<Animator>();
        }
        
        // Float Range includes both ends.
        x=Random.Range(-9.4f,9.4f);
        transform.position = new Vector3(x,7.4f,0);

        player = GameObject.Find("Player").GetComponent<Player>();
        sp = GameObject.Find("Spawn_manager").GetComponent<Spawn_manager>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * 2.5f * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name=="Player")
        {
            if(this.gameObject.tag=="apple")
            {
                sp.scoreupdater(10);
                sp.applecollected();
                Destroy(this.gameObject);
            }
            // The bomb is not destroyed here; blast makes it grow and play the explosion once it
            // later reaches base.
            if(this.gameObject.tag=="bomb")
            {
                animator.SetTrigger("blast");
                blast= true;
                player.bombed();
            }

            if(this.gameObject.tag=="mushroom")
            {
                player.mushroomed();
                sp.mushic();
                Destroy(this.gameObject);
            }
        }
        if(other.name=="base")
        {
            if(this.gameObject.tag=="apple")
            {
                player.failedtocollect();
            }

            // Anything else that reaches base, including a bomb that never hit the player, is
            // destroyed.
            if(blast && this.gameObject.tag=="bomb")
            {
                transform.localScale *= 5;
                sp.explosion();
            }

            else
                Destroy(this.gameObject);
        }
    }
}
