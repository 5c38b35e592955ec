/*
 * Moves a liana sprite between two child marker positions while carrying the player. StartMove
 * freezes the player and makes its body kinematic. Update slides the sprite toward the opposite
 * marker and pins the player to the AttachPlayer point. On arrival it swaps its target, re-enables
 * player input and fires EventOnFinnish, leaving the player hanging until horizontal input
 * launches them off.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;

public class LianaMain : MonoBehaviour
{
    public bool NaJednoPouziti;
    public UnityEvent EventOnFinnish;
    private bool Pouzito = false;
    public bool StartMoving;

    /// <summary>
    /// Which marker the sprite sits at; Start uses it to place the sprite and pick Protiklad, the
    /// marker it will move to next.
    /// </summary>
    public bool JeVytazena = true;

    public bool PlayerJeNaKytce;

    private GameObject Liana;

    private GameObject LianaVytazena;

    private GameObject LianaZatazena;

    private GameObject Protiklad;

    private GameObject LianaAttachPlayer;

    private GameObject Player;

    private GameObject Trigger;
    public InputMaster controls;

    private float speed = 1.4f;

    /// <summary>
    /// A separate InputMaster instance, so reading Move here still works after Player.StopPlayer
    /// disables the player's own controls.
    /// </summary>
    void Awake()
    {
        controls = new InputMaster();
    }

    private void OnEnable()
    {
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }

    void Start()
    {
        Liana = transform.Find("lianaSprite").gameObject;
        LianaVytazena = transform.Find("VytazenaPos").gameObject;
        LianaZatazena = transform.Find("ZatazenaPos").gameObject;
        LianaAttachPlayer = transform.Find("lianaSprite/AttachPlayer").gameObject;
        Trigger = transform.Find("lianaSprite/Trigger").gameObject;
        Player = GameObject.FindGameObjectWithTag("Player");
        if (JeVytazena)
        {
            Liana.transform.localPosition = LianaVytazena.transform.localPosition;
            Protiklad = LianaZatazena;
        }
        else
        {
            Liana.transform.localPosition = LianaZatazena.transform.localPosition;
            Protiklad = LianaVytazena;
        }
    }

    /// <summary>
    /// Both branches do the same work; the second runs only for a single-use liana not yet used,
    /// and later calls then do nothing.
    /// </summary>
    public void StartMove()
    {
        if (!NaJednoPouziti)
        {
            GameObject.Find("Sounds/LianaSound").GetComponent<AudioSource>().Play();
            StartMoving = true;
            Trigger.SetActive(false);
            Player.GetComponent<Player>().StopPlayer();
            Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            Player.GetComponent<Rigidbody2D>().isKinematic = true;
            PlayerJeNaKytce = true;
        }
        else if (!Pouzito)
        {
            GameObject.Find("Sounds/LianaSound").GetComponent<AudioSource>().Play();
            Pouzito = true;
            StartMoving = true;
            Trigger.SetActive(false);
            Player.GetComponent<Player>().StopPlayer();
            Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            Player.GetComponent<Rigidbody2D>().isKinematic = true;
            PlayerJeNaKytce = true;
        }
    }

    void Update()
    {
        if (StartMoving)
        {
            float step = speed * Time.deltaTime;

            Liana.transform.localPosition = Vector3.MoveTowards(Liana.transform.localPosition, Protiklad.transform.localPosition, step);

            Player.transform.position = LianaAttachPlayer.transform.position;

            // Arrival is declared within 0.5 units, not exactly at the marker. For example, with
            // markers 3 units apart the sprite stops after 2.5 units, about 1.8 s at 1.4 units per
            // second.
            if (Vector3.Distance(Liana.transform.localPosition, Protiklad.transform.localPosition) < 0.5)
            {
                StartMoving = false;
                // Flipping JeVytazena and swapping Protiklad lets the next StartMove send the
                // liana back the other way.
                JeVytazena = !JeVytazena;
                if (JeVytazena)
                {
                    Protiklad = LianaZatazena;
                }
                else
                {
                    Protiklad = LianaVytazena;
                }
                Player.GetComponent<Player>().StartPlayer();
                EventOnFinnish.Invoke();
            }
        }
        else if (PlayerJeNaKytce)
        {
            // The body is still kinematic after arrival, so the player hangs at the attach point
            // until pushing left or right. That push restores physics and applies a force of 200
            // up and 200 toward the input side.
            if (controls.Player.Move.ReadValue<Vector2>().x > 0)
            {
                PlayerJeNaKytce = false;
                Player.GetComponent<Rigidbody2D>().isKinematic = false;
                Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(200, 200));
                if (!NaJednoPouziti)
                {
                    Trigger.SetActive(true);
                }
            }
            else if (controls.Player.Move.ReadValue<Vector2>().x < 0)
            {
                PlayerJeNaKytce = false;
                Player.GetComponent<Rigidbody2D>().isKinematic = false;
                Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-200, 200));
                if (!NaJednoPouziti)
                {
                    Trigger.SetActive(true);
                }
            }
        }
    }
}
