using UnityEngine;

public class bulletItem : MonoBehaviour
{

    BulletProp bulletProp;

    [HideInInspector]
    public bool move = true;

    private void Awake()
    {
        bulletProp = GetComponentInParent<BulletProp>();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Rigidbody2D. The velocity is set only once, to 5 units per second leftward.
        GetComponent<Rigidbody2D>().velocity = Vector2.left * 5;
    }
    
}
