/*
 * Moves the player with A/D or the arrow keys, allows a jump at most every 0.6 seconds, and keeps
 * the life count that falling items and eagles change through the public methods. When lives reach
 * zero or a bomb hits, it calls Spawn_manager.gameoverf and destroys itself, and other scripts
 * then see the player as null.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    
    [SerializeField] private int life = 3;     
    [SerializeField]private float speed=4.0f;

    [SerializeField] private AudioClip jump;
    private AudioSource audioSource;

    private Spawn_manager sp;

    /// <summary>
    /// Earliest Time.time at which the next jump is allowed; starting at -1 lets the first press
    /// through.
    /// </summary>
    float canjump = -1;
    float jumprate = 0.6f;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        sp = GameObject.Find("Spawn_manager").GetComponent<Spawn_manager>();
    }

    // Update is called once per frame
    void Update()
    {
        movement();
    }

    void movement()
    {
        if(Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            // Translate works in local space, so yaw 0 here and yaw 180 below both use
            // Vector3.right yet move right and left.
            transform.rotation = Quaternion.Euler(0,0,0);
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }

        else if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            transform.rotation = Quaternion.Euler(0,180,0);
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }

        // Pressing at Time.time 5.0 sets canjump to 5.6, so Space is ignored until then. The jump
        // snaps y to -1 rather than moving over time.
        if(Input.GetKeyDown(KeyCode.Space) && Time.time>canjump)
        {
            jumpsound();
            canjump = jumprate + Time.time;
            transform.position = new Vector3(transform.position.x,-1,0);
        }
    }

    public void failedtocollect()
    {
        life--;
        if(life == 0)
        {
            sp.gameoverf();
            Destroy(this.gameObject);
        }
    }

    public void mushroomed()
    {
        // Mushrooms never raise lives past 3.
        if(life == 3)
        {
            return;
        }
        life++;
    }


    public int lifeleft()
    {
        return life;
    }

    public void bombed()
    {
        life = 0;
        sp.gameoverf();
        Destroy(this.gameObject);
    }

    void jumpsound()
    {
        audioSource.clip = jump;
        audioSource.Play();
    }
}
