/*
 * Moves this object over the target's x and y each LateUpdate and stops for good once terraforming
 * completes.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform target;

    Transform myTransform;

    private bool follow = true;

    /// <summary>
    /// The z of -10 is kept because only x and y are overwritten each frame.
    /// </summary>
    private Vector3 targetPos = new Vector3(0f, 0f, -10);

    void Awake()
    {
        myTransform = transform;
    }

    private void Start()
    {
        PlanetTerraforming.OnTerraformingComplete += StopFollowing;
    }

    void LateUpdate()
    {
        if (!follow)
            return;

        targetPos.x = target.position.x;
        targetPos.y = target.position.y;
        myTransform.position = targetPos;
    }

    void StopFollowing()
    {
       follow = false;
    }
}
