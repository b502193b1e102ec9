using UnityEngine;

public class DestroyAfterDelay : MonoBehaviour
{
    public float startTime;
    // Start is called before the first frame update
    void Start()
    {
        
        startTime = Time.time;
       
    }

    // Update is called once per frame
    void Update()
    {
        
        
        if (Time.time - startTime > 1.4f)
        {
            Destroy(gameObject);
        }
    }
}
