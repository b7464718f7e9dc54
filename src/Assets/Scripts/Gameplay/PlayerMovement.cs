/*
 * Moves the player with WASD by setting the rigidbody's velocity, adds a timed dash on the right
 * mouse button, and drives the walk sound and animator from that motion. A dash runs READY, then
 * DASHING, then COOLDOWN: getInput starts it, FixedUpdate counts the dash time down, and Update
 * counts the cooldown back to READY. dashMult carries the dash into the velocity that move sets.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public delegate void isDashing();
    public static event isDashing onDash;

    private Vector2 dir;
    private Vector2 targetPos;
    private Vector2 mousePos;
    private Vector2 dashDir;
    private Animator animator;
    private GameObject weapon;
    private Rigidbody2D rb;
    private PlayerStats playerStats;

    private float dashCDTimer;
    private enum state
    {
        READY,
        DASHING,
        COOLDOWN
    }
    private state dashState;
    private float dashMult;
    public float setDashTime;
    private float dashTime;

    // Start is called before the first frame update
    void Start()
    {
        playerStats = PlayerStats.playerStats;
        dashCDTimer = PlayerStats.playerStats.dashCD;
        animator = GetComponent<Animator>();
        weapon = transform.Find("Gun").gameObject;
        rb = gameObject.GetComponent<Rigidbody2D>();
        dashMult = 1;
        // Seconds a dash lasts so that it covers dashRange at dash speed: with dashRange 4, speed
        // 5 and dashSpeed 2, it is 4 / 10 = 0.4 s.
        setDashTime = playerStats.dashRange / (PlayerStats.playerStats.speed * playerStats.dashSpeed);
        dashTime = setDashTime;
        animator.SetBool("ShouldStart", true);
        animator.SetInteger("CharacterEnum", (int)PlayerStats.whichChar);
    }

    // Update is called once per frame
    void Update()
    {
        // Since && binds tighter than ||, the condition holds when either character's own
        // idle-down state is playing.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("KnifeIdleDown") && PlayerStats.whichChar == Characters.KNIFE || animator.GetCurrentAnimatorStateInfo(0).IsName("GunIdleDown") && PlayerStats.whichChar == Characters.PISTOL) //because of weird animation glitch, shouldstart is set back to false when
        {
            animator.SetBool("ShouldStart", false);                 // the animation is in the right place (idlestate).
        }

        // The cooldown counts down on frame time; once it drops below zero, the timer is refilled
        // from dashCD and a dash is available again.
        if(dashState == state.COOLDOWN)
        {
            dashCDTimer -= Time.deltaTime;
            if(dashCDTimer < 0)
            {
                dashCDTimer = PlayerStats.playerStats.dashCD;
                dashState = state.READY;
            }
        }
    }

    private void FixedUpdate() {
        // Input is read before move, so the velocity set this step uses this step's keys and dash
        // multiplier.
        getInput();
        move();
    
        if(rb.velocity.magnitude > 0) {
            if(!AudioManager.audioManager.findSound("Walk").source.isPlaying) {
                AudioManager.audioManager.playSound("Walk");
            }
            if (!gameObject.GetComponent<Animator>().enabled) {
                gameObject.GetComponent<Animator>().enabled = true;
            }
        } else if(rb.velocity.magnitude == 0) {    
            if(AudioManager.audioManager.findSound("Walk").source.isPlaying) {
                AudioManager.audioManager.stopSound("Walk");
            }
            // Disabling the animator while standing still freezes the current frame; it stays
            // running while ShouldStart is true so the start animation can reach its idle state.
            if(gameObject.GetComponent<Animator>().enabled && !animator.GetBool("ShouldStart")) {
                gameObject.GetComponent<Animator>().enabled = false;
            }
        }

        if(dashState == state.DASHING) {
            // In FixedUpdate, Time.deltaTime is the fixed step; when the dash runs out, speed
            // returns to normal and the timer is refilled for the next dash.
            dashTime -= Time.deltaTime;
            if(dashTime < 0) {
                dashState = state.COOLDOWN;
                dashMult = 1;
                dashTime = setDashTime;
            }
        }
        
        
    }
    private void getInput()
    {
        dir = Vector2.zero;
        targetPos = Vector2.zero;

        if (Input.GetKey(KeyCode.W))
        {
            dir += Vector2.up;
        }
        if (Input.GetKey(KeyCode.S))
        {
            dir += Vector2.down;
        }
        if (Input.GetKey(KeyCode.A))
        {
            dir += Vector2.left;
        }
        if (Input.GetKey(KeyCode.D))
        {
            dir += Vector2.right;
        }

        // Pressing the button starts a dash only from READY; the dash moves along whatever WASD
        // direction is held, so with no keys held the velocity stays zero.
        if (Input.GetMouseButton(1) && dashState == state.READY)
        {
            dashState = state.DASHING;
            dashMult = playerStats.dashSpeed;
            // The null check skips the event when nothing has subscribed.
            if(onDash != null) {
                onDash();
            }
            AudioManager.audioManager.playSound("Woosh");
        }
    }

    private void move()
    {
        // Normalizing keeps diagonal speed equal to straight speed: W+D gives (1,1), which becomes
        // about (0.71,0.71); opposite keys cancel to zero.
        dir.Normalize();
        
        rb.velocity = dir * PlayerStats.playerStats.speed * dashMult;
        setDir(dir);
    }

    private void setDir(Vector2 dir)
    {
        // Turns vector parameter into usable integers for usage by animators.
        animator.SetInteger("xDir", (int)System.Math.Round(dir.x));
        animator.SetInteger("yDir", (int)System.Math.Round(dir.y));
    }
}
