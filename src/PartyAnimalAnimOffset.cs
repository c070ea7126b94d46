using UnityEngine;

public class PartyAnimalAnimOffset : MonoBehaviour
{
    private float offsetFloat;
    private Animator animator;

    // Use this for initialization
    void Start()
    {
        // Each instance gets its own random value from 0 to 1 for the animator's offset.
        offsetFloat = Random.Range(0f, 1f);
        animator = GetComponent<Animator>();
        animator.SetFloat("offset", offsetFloat);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
