using UnityEngine;

public class PersistentObject : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        // Keeps this object alive when a new scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
