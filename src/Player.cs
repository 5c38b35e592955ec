/*
 * Moves the player horizontally from the Move input, with Run switching from WalkSpeed to
 * RunSpeed, and feeds an Animator with movement and ground flags. Each frame Update sets velocity,
 * tilts the body to the ground found by raycasts, recomputes the flags and stores the position
 * used next frame to detect being stuck. Ground raycasts also record a Platform's NameOfAudio for
 * footstep clips. StopPlayer and StartPlayer pause and resume input.
 */
using UnityEngine;

/// <summary>
/// Pairs a surface name, compared with Platform.NameOfAudio, with its footstep clip.
/// </summary>
[System.Serializable]
public class PlayerAudioStep
{
    public string NameOfObject;
    public AudioClip audioClip;
}

public class Player : MonoBehaviour
{
    public float distance = 1f;
    private AudioSource AudioKrokyPlayer;

    public InputMaster controls;

    public PlayerAudioStep[] playerAudioSteps;

    public float WalkSpeed = 1f;

    public float RunSpeed = 1f;

    public float startPoint;

    public float Smer = 0f;

    private Vector2 velocity;

    public bool IsWalking = false;

    public bool IsRunning = false;

    public bool IsFalling = false;

    public bool IsOnGround = false;

    public bool IsAboveGround = false;

    private string NameOfAudioKrok = "Normal";

    public bool IsFallingPlatform = false;

    /// <summary>
    /// Sent to the Animator as IsJumpMiddle; StopFallingRestartAnim sets it and Update clears it on
    /// any frame where IsFalling is false.
    /// </summary>
    public bool StopFallAnimReset;

    private Vector3 PredchoziPozice;

    private int CountPredchoziPozice = 0;

    void Start()
    {
        AudioKrokyPlayer = GameObject.FindGameObjectsWithTag("Player")[0].transform.Find("Kroky").gameObject.GetComponent<AudioSource>();
    }

    public void StopFallingRestartAnim()
    {
        StopFallAnimReset = true;
    }



    public void SetPosOnGameObject(GameObject pos)
    {
        transform.position = pos.transform.position;
    }

    public void SetPosOnVector(Vector3 pos)
    {
        transform.position = pos;
    }

    /// <summary>
    /// Plays the clip whose NameOfObject equals the current surface name, or the first entry when
    /// none matches; an empty playerAudioSteps array would throw on that fallback.
    /// </summary>
    private void KrokAudio()
    {
        bool found = false;
        foreach (PlayerAudioStep audioStep in playerAudioSteps)
        {
            if (audioStep.NameOfObject == NameOfAudioKrok)
            {
                AudioKrokyPlayer.PlayOneShot(audioStep.audioClip);
                found = true;
                break;
            }
        }
        if (!found)
        {
            AudioKrokyPlayer.PlayOneShot(playerAudioSteps[0].audioClip);
        }
    }


    void Awake()
    {
        controls = new InputMaster();
        // Run is tracked through started and canceled callbacks, so IsRunning stays true for as
        // long as the button is held.
        controls.Player.Run.started += ctx => IsRunning = true;
        controls.Player.Run.canceled += ctx => IsRunning = false;
    }

    /// <summary>
    /// Besides disabling input, this clears the state flags, though Update keeps running and
    /// recomputes them from the next frame on.
    /// </summary>
    public void StopPlayer()
    {
        controls.Disable();
        IsWalking = false;
        IsRunning = false;
        IsFalling = false;
        IsOnGround = false;
        IsAboveGround = false;
    }

    public void StartPlayer()
    {
        controls.Enable();
    }

    public void DisablePlayerControls()
    {
        controls.Disable();   
    }

    // Update is called once per frame
    void Update()
    {
        float moveInput = controls.Player.Move.ReadValue<Vector2>().x;
        velocity = GetComponent<Rigidbody2D>().velocity;
        // Only x is replaced; y keeps the physics value, so gravity is untouched. For example,
        // moveInput 0.5 with WalkSpeed 4 gives x = 2.
        velocity.x = moveInput * WalkSpeed;
        if (IsRunning)
        {
            velocity.x = moveInput * RunSpeed;
        }
        GetComponent<Rigidbody2D>().velocity = velocity;
        GroundRotation();
        SetBooleans();
        // This is saved after SetBooleans, so on the next frame SetBooleans compares against this
        // frame's position.
        PredchoziPozice = transform.position;
        GetComponent<Animator>().SetFloat("TheWayYouMove", Smer);
        GetComponent<Animator>().SetBool("IsWalking", IsWalking);
        GetComponent<Animator>().SetBool("IsRunning", IsRunning);
        GetComponent<Animator>().SetBool("IsFalling", IsFalling);
        GetComponent<Animator>().SetBool("IsJumpMiddle", StopFallAnimReset);
        GetComponent<Animator>().SetBool("IsOnGround", IsOnGround);
        GetComponent<Animator>().SetBool("IsAboveGround", IsAboveGround);        
        if (!IsFalling)
        {
            StopFallAnimReset = false;
        }

    }
    private void OnEnable()
    {
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }

    void SetBooleans()
    {
        float moveInput = controls.Player.Move.ReadValue<Vector2>().x;
        if (moveInput != 0)
        {

            // Counts frames with input held but no movement, capped at 50. After 50 such frames in
            // a row, as when pushing against a wall, IsWalking turns off; any movement resets the
            // count.
            if (transform.position == PredchoziPozice)
            {
                if (CountPredchoziPozice != 50)
                {
                    CountPredchoziPozice = CountPredchoziPozice + 1;
                }
            }
            else
            {
                CountPredchoziPozice = 0;
            }
            if (CountPredchoziPozice == 50)
            {
                IsWalking = false;
            }
            else
            {
                IsWalking = true;
            }
            Smer = moveInput;
        }
        else
        {
            IsWalking = false;
        }
        float verticalSpeed = GetComponent<Rigidbody2D>().velocity.y;
        // IsFallingPlatform forces IsFalling on until vertical speed drops below -2.5, after which
        // the normal speed test decides from the next frame.
        if (IsFallingPlatform)
        {
            IsFalling = true;
            
            if (verticalSpeed < -2.5)
            {
                
                IsFallingPlatform = false;
            }
        }
        else
        {
            if (verticalSpeed < -2.5)
            {
                IsFalling = true;
            }
            else
            {
                IsFalling = false;
            }
        }
        // Both tests go through JeNaZemi, so the 2.5 probe, when it runs, sets the footstep
        // surface name last.
        IsOnGround = JeNaZemi(1.22f);
        if (verticalSpeed <= 0)
        {
            IsAboveGround = JeNaZemi(2.5f);
        }
        else
        {
            IsAboveGround = false;
        }
    }

    void GroundRotation()
    {
        // The probe starts 0.3 units behind the facing side and 1 unit below the pivot. dir is the
        // body's local down, (sin θ, -cos θ), so at 0° it is (0, -1).
        Vector2 pos = new Vector2(transform.position.x - 0.3f * Mathf.Sign(transform.localScale.x), transform.position.y - 1f);
        float radians = transform.localEulerAngles.z * Mathf.Deg2Rad;
        float x = Mathf.Sin(radians); float y = Mathf.Cos(radians + 180 * Mathf.Deg2Rad); Vector2 dir = new Vector2(x, y);
        // Inverting 1 << 7 lets the casts hit every layer except layer 7.
        int layerMask = 1 << 7;
        layerMask = ~layerMask;
        RaycastHit2D hit = Physics2D.Raycast(pos, dir, 0.22f, layerMask);
        // The body copies the z rotation of the collider it hits. If neither the rear nor the
        // front probe finds one within 0.22 units, the tilt resets to 0.
        if (hit.collider)
        {
            transform.localEulerAngles = new Vector3(0f, 0f, hit.collider.transform.localEulerAngles.z);
        }
        else
        {
            Vector2 pos2 = new Vector2(transform.position.x + 0.3f * Mathf.Sign(transform.localScale.x), transform.position.y - 1f);
            RaycastHit2D hit2 = Physics2D.Raycast(pos2, dir, 0.22f, layerMask);
            if (hit2.collider)
            {
                transform.localEulerAngles = new Vector3(0f, 0f, hit2.collider.transform.localEulerAngles.z);
            }
            else
            {
                transform.localEulerAngles = new Vector3(0f, 0f, 0);
            }
        }
    }


    /// <summary>
    /// Uses the same two-probe cast as GroundRotation, but from the pivot's height and with the
    /// caller's length. A miss on both sides resets the surface name to Normal.
    /// </summary>
    private bool JeNaZemi(float DistanceFromGround)
    {
        Vector2 pos = new Vector2(transform.position.x - 0.3f  * Mathf.Sign(transform.localScale.x), transform.position.y);
        float radians = transform.localEulerAngles.z * Mathf.Deg2Rad;
        float x = Mathf.Sin(radians); float y = Mathf.Cos(radians + 180 * Mathf.Deg2Rad); Vector2 dir = new Vector2(x, y);
        int layerMask = 1 << 7;
        layerMask = ~layerMask;
        var hit = Physics2D.Raycast(pos, dir, DistanceFromGround, layerMask);
        if (hit.collider)
        {
            if (hit.transform.GetComponent<Platform>() != null)
            {
                NameOfAudioKrok = hit.transform.GetComponent<Platform>().NameOfAudio;
            }
            return true;
        }
        else
        {
            Vector2 pos2 = new Vector2(transform.position.x + 0.3f * Mathf.Sign(transform.localScale.x), transform.position.y);
            RaycastHit2D hit2 = Physics2D.Raycast(pos2, dir, DistanceFromGround, layerMask);
            if (hit2.collider)
            {
                if (hit2.transform.GetComponent<Platform>() != null)
                {
                    NameOfAudioKrok = hit2.transform.GetComponent<Platform>().NameOfAudio;
                }
                return true;
            }
            else
            {
                NameOfAudioKrok = "Normal";
                return false;
            }
        }
    }
}
