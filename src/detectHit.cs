/*
 * Lowers the health slider by 20 whenever a collider tagged "enemy" enters this trigger while
 * animator layer 0 is in the "Attack" state.
 */
using UnityEngine;
using UnityEngine.UI;

public class detectHit : MonoBehaviour
{
    public Animator animator;
    public GameObject enemy;
    public Slider healthbar;

    void OnTriggerEnter(Collider other)
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Attack") && other.tag == "enemy")
        {
            healthbar.value -= 20;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {



    }
}
