using UnityEngine;

/// <summary>
/// Destroys its own object DestroyTime seconds after Start.
/// </summary>
public class SEDestroy : MonoBehaviour
{
    public float DestroyTime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, DestroyTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys the object right away, for callers such as animation events.
    /// </summary>
    public void DestroyMyself()
    {
        Destroy(gameObject);
    }
}
