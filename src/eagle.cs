/*
 * Moves one eagle along y -2.22 from one screen edge to the other and destroys it once it passes x
 * 12 on the far side; touching the player plays a scream and costs one life.
 */
using UnityEngine;

public class eagle : MonoBehaviour
{
    [SerializeField]private AudioClip scream;
    private AudioSource audioSource;

    [SerializeField] int myid;// 0 for left ,1 for right;

    private float y= -2.22f;
    float x;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = scream;
        // myid 0 enters from the right and flies left, and 1 enters from the left and flies right;
        // any other value keeps x at 0 and never moves.
        if(myid==0)
        {
            x = 10.86f;
        }
        if(myid==1)
        {
            x = -10.86f;
        }

        transform.position = new Vector3(x,y,0);
    }

    // Update is called once per frame
    void Update()
    {
        if(myid==0)
        {
            transform.Translate(Vector3.left * 3.5f *Time.deltaTime);
            if(transform.position.x<-12)
            {
                Destroy(this.gameObject);
            }
        }
        if(myid==1)
        {
            transform.Translate(Vector3.right * 3.5f *Time.deltaTime);
            if(transform.position.x > 12.0f)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.name == "Player")
        {
            audioSource.Play();
            // Goes through failedtocollect, so losing the last life here ends the game just as a
            // missed apple would.
            other.GetComponent<Player>().failedtocollect();
        }
    }
}
