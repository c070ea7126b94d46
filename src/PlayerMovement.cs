/*
 * Flies the ship from player input. Each frame, Update applies thrust and torque scaled by frame
 * time, starts or stops thruster particles and sounds only when an input state flips, and raises
 * OnMoveForward and OnSideThrust so fuel can be drained. Fire1 toggles the fork arm to grab or
 * release an asteroid. Game over or terraforming completion locks movement and silences every
 * thruster, after which Update does nothing.
 */
using System;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private Animator animator;

    /// <summary>
    /// Static hooks that the fuel script subscribes to; they start as empty delegates so invoking
    /// them never needs a null check.
    /// </summary>
    public static Action OnMoveForward = () => { };
    public static Action OnSideThrust = () => { };

    public float force = 350f;
    public float rotForce = 200f;
    public float reverseForce = 100f;
    private Rigidbody2D rb;

    [SerializeField] private ParticleSystem rearThrust, leftThrust, rightThrust;
    [SerializeField] private AudioSource rearThrustAudio, leftThrustAudio, rightThrustAudio;
    [SerializeField] private Transform forkCenter;
    public AudioClip forkExtend, forkRetract, grabbedAsteroid;
    public AudioSource forkAudio;

    /// <summary>
    /// These flags remember which thrusters are running, so Play and Stop are called once per state
    /// change rather than every frame.
    /// </summary>
    private bool movedBack = false;
    private bool movedForward = false;
    private bool movedLeft = false;
    private bool movedRight = false;

    private bool movementLocked = false;
    private Rigidbody2D asteroid;

    private void Awake()
    {
        // Static delegates outlive a scene, so they are reset here before any Start subscribes,
        // dropping handlers left from an earlier load.
        OnMoveForward = () => { };
        OnSideThrust = () => { };

        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        // A zero local centre of mass makes torque turn the ship about its own origin.
        rb.centerOfMass = Vector2.zero;
    }

    private void Start()
    {
        // Subscribing in Start runs after every Awake in the scene, including this script's and
        // PlanetTerraforming's resets of their static events.
        GameObjectives.OnGameOver += OnPlayerDeath;
        PlanetTerraforming.OnTerraformingComplete += LockMovement;
    }

    void Update()
    {
        if (movementLocked)
            return;

        /* UP/DOWN */
        //Gets input for UP/DOWN
        float vertMovement = Input.GetAxis("Vertical");
        //If pressing UP
        if (vertMovement > 0)
        {
            //Add forward thrust
            rb.AddForce(transform.up * force * Time.deltaTime);
            OnMoveForward();
            if (!movedForward)
            {
                //Start rear thrust particles
                rearThrust.Play();
                rearThrustAudio.Play();
                movedForward = true;
            }
        }
        else
        {
            if(movedForward)
            {
                //Stop rear thrust particles
                movedForward = false;
                rearThrust.Stop();
                rearThrustAudio.Stop();
            }
        }

        /* LEFT/RIGHT */
        //Gets input for LEFT/RIGHT
        float horzMovement = Input.GetAxis("Horizontal");
        //If pressing LEFT
        if (horzMovement < 0)
        {
            //Rotate left
            rb.AddTorque(rotForce * Time.deltaTime);
            // Turning left fires the right-side thruster, which reversing also uses, so below it
            // is only stopped when movedBack is false.
            if (!movedLeft)
            {
                //Start right thrust particles
                rightThrust.Play();
                rightThrustAudio.Play();
                movedLeft = true;
            }
        }
        else
        {
            if(movedLeft)
            {
                //Reset left particles
                movedLeft = false;
                if (!movedBack)
                {
                    //Stop right thrust particles
                    rightThrust.Stop();
                    rightThrustAudio.Stop();
                }
            }
        }
        //If pressing RIGHT
        if (horzMovement > 0)
        {
            //Rotate right
            rb.AddTorque(-rotForce * Time.deltaTime);
            if (!movedRight)
            {
                //Start left thrust particles
                leftThrust.Play();
                leftThrustAudio.Play();
                movedRight = true;
            }
        }
        else
        {
            if(movedRight)
            {
                //Reset right particles
                movedRight = false;
                if (!movedBack)
                {
                    //Stop left thrust particles
                    leftThrust.Stop();
                    leftThrustAudio.Stop();
                }
            }
        }
        if (Input.GetButtonDown("Fire1"))
        {
            // The animator's arm bool holds the fork state; it is read before being flipped to
            // choose the sound and whether to release or grab.
            bool extended = animator.GetBool("arm");
            if (extended)
            {
                forkAudio.clip = forkRetract;
            }
            else
            {
                forkAudio.clip = forkExtend;
            }
            forkAudio.Play();
            animator.SetBool("arm", !extended);
            if (extended)
                LetGo();
            else
                Grab();
        }     

        /* BACKWARDS */
        if (vertMovement < 0)
        {
            //Push back
            rb.AddForce(-transform.up * reverseForce * Time.deltaTime);
            if (!movedBack)
            {
                //Start both trusters
                rightThrust.Play();
                rightThrustAudio.Play();
                leftThrust.Play();
                leftThrustAudio.Play();
                movedBack = true;
            }
        }
        else
        {
            if (movedBack)
            {
                //Reset back particles
                movedBack = false;
                // Reversing lit both side thrusters, so each one is stopped only if the turn that
                // shares it has ended.
                if (!movedLeft)
                {
                    //Stop particles
                    rightThrust.Stop();
                    rightThrustAudio.Stop();
                }
                if (!movedRight)
                {
                    //Stop particles
                    leftThrust.Stop();
                    leftThrustAudio.Stop();
                }
            }
        }

        /* FUEL */
        if (movedBack)
        {
            // Reversing burns both side thrusters, so it raises two side-thrust events and takes
            // precedence over turning: reversing while turning left still counts two events, not
            // three.
            OnSideThrust();
            OnSideThrust();
        }    
        else
        {
            if (movedLeft)
                OnSideThrust();
            if (movedRight)
                OnSideThrust();
        }
    }

    private void OnPlayerDeath()
    {
        LockMovement();
        animator.SetTrigger("die");
    }

    private void LockMovement()
    {
        movementLocked = true;

        rightThrust.Stop();
        rightThrustAudio.Stop();
        leftThrust.Stop();
        leftThrustAudio.Stop();
        rearThrust.Stop();
        rearThrustAudio.Stop();
    }

    /// <summary>
    /// The first asteroid found within 0.1 of the fork is parented, frozen and kept for release.
    /// </summary>
    private void Grab()
    {
        foreach(Collider2D col in Physics2D.OverlapCircleAll(forkCenter.position, 0.1f))
        {
            if (col.GetComponent<Asteroid>() != null)
            {
                asteroid = col.GetComponent<Rigidbody2D>();
                // Turning off simulation removes the asteroid from physics, so it cannot collide
                // with or push the ship while it rides along as a child.
                asteroid.simulated = false;
                asteroid.transform.parent = transform;

                forkAudio.clip = grabbedAsteroid;
                forkAudio.Play();
                break;
            }
        }
    }
    private void LetGo()
    {
        if(asteroid != null)
        {
            asteroid.simulated = true;
            asteroid.transform.parent = null;
            // Giving the released asteroid the ship's velocity makes it drift on with the ship
            // instead of stopping dead.
            asteroid.velocity = rb.velocity;
            asteroid = null;
        }
    }
}
