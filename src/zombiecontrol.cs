/*
 * Moves a second character from the same player input as ctrl, running each action through a
 * coroutine that waits delaySeconds before applying it. Every delay used is zero, so move,
 * facemove and latejump apply after WaitForSeconds(0) rather than at once. Start also schedules
 * one jump five seconds in. The animation states follow the same jump, fall and idle rules as
 * ctrl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class zombiecontrol : MonoBehaviour
{
    public Rigidbody2D gangti;
    public float speed;
    public float jumpforce;
    public Animator anim;
    public LayerMask ground;
    public Collider2D coll;
    public GameObject deadbody;
    Vector2 checkpoint;
    public bool isground = true;
    float horizon;
    float face;

    void Start()
    {
        // One automatic jump after five seconds, whatever isground is.
        Invoke("latejump",5f);
    }


    void Update()
    {
        movement();
        switchjump();
    }

    private void movement()
    {
        horizon = Input.GetAxis("Horizontal");
        face = Input.GetAxisRaw("Horizontal");

        if (horizon != 0)
        {
            move();
        }
        if (face != 0)
        {
            facemove();
        }
        if (Input.GetButton("Jump") && isground == true)
        {
            latejump();
        }
    }
    private void move()
    {
        // Copied into a local so the coroutine uses this frame's input, not a later value stored
        // in the field.
        float h = horizon;
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            gangti.velocity = new Vector2(h * speed * 2, gangti.velocity.y);
            anim.SetFloat("running", Mathf.Abs(h));
        },0f));
    }
    private void facemove()
    {
        float f = face;
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            transform.localScale = new Vector3(-f, 1, 1);
        }, 0f));
    }
    private void latejump()
    {
        // Cleared before the delay, so Jump held across frames queues one jump.
        isground = false;
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            gangti.AddForce(Vector2.up * jumpforce);
            anim.SetBool("jump", true);
        }, 0f));
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("ground"))
        {
            // Only a ground-tagged collision re-enables jumping; there is no trap or checkpoint
            // handling here.
            isground = true;
        }
    }

    private void switchjump()
    {
        anim.SetBool("idle", false);
        if (anim.GetBool("jump") == true)
        {
            if (gangti.velocity.y < 0)
            {
                anim.SetBool("jump", false);
                anim.SetBool("fall", true);
            }
        }
        else if (coll.IsTouchingLayers(ground))
        {
            anim.SetBool("fall", false);
            anim.SetBool("idle", true);
        }

    }
    public class DelayToInvoke : MonoBehaviour
    {
        /// <summary>
        /// Nested helper whose static coroutine the outer component starts with StartCoroutine, so
        /// no instance of this class is needed.
        /// </summary>
        public static IEnumerator DelayToInvokeDo(Action action,float delaySeconds)
        {
            yield return new WaitForSeconds(delaySeconds);
            action();
        }
    }
}
