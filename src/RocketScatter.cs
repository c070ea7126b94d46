using UnityEngine;

public class RocketScatter : MonoBehaviour
{
    public Transform center;
    public float minForce = 0.5f;
    public float maxForce = 1f;
    public float randomTorque = 1f;
    
    // Start is called before the first frame update
    void Start()
    {
        // Expects at least seven children, each with a Rigidbody2D; fewer throws.
        for (int i = 0; i < 7; i++)
        {
            //Get rocket
            Transform child = transform.GetChild(i);
            Rigidbody2D childRigidBody = child.GetComponent<Rigidbody2D>();
            //Generate direction vector
            Vector2 dir = child.position - center.transform.position;
            dir.Normalize();
            //Generate random force
            float force = Random.Range(minForce, maxForce);
            //Add impulse force
            childRigidBody.AddForce(dir * force, ForceMode2D.Impulse);
            //Add random torque
            childRigidBody.AddTorque(Random.Range(-randomTorque, randomTorque));
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
