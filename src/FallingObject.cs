using UnityEngine;

/// <summary>
/// A decorative object that falls at 4 units per second and loops.
/// </summary>
public class FallingObject : MonoBehaviour
{
    [SerializeField] GameObject apple;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * 4.0f *Time.deltaTime);
        
        // Below -5.7 it returns to 7.5 and keeps its x, so it keeps falling forever.
        if(transform.position.y < -5.7f)
        {
            transform.position = new Vector3(transform.position.x,7.5f,0);
        }
    }
}
