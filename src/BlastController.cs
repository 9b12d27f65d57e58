using UnityEngine;

/// <summary>
/// Destroys its parent object when the blast animation ends.
/// </summary>
public class BlastController : MonoBehaviour
{
    private Animator anim;
    private GameObject parent;
    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
    }
    void Start()
    {
        // The parent is read in Start, so this object must be parented by then or this line
        // throws.
        parent = this.transform.parent.gameObject;
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void OnBlastFinished()
    {
        Destroy(parent);

    }
}
