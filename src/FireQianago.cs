/*
 * Once the click counter exceeds two, it disables the Ymove component, launches the body up and to
 * the right, and hides the child object. All three steps repeat on every physics step after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireQianago : MonoBehaviour
{
    private int click;
    private Rigidbody2D rb;
    private Ymove move;
    public GameObject child;
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        move = GetComponent<Ymove>();
    }

    private void FixedUpdate()
    {
        OnMouseUp();
        if (click > 2)
        {
            move.enabled = false;
            // (up + 0.5 · right) · 120 gives a velocity of (60, 120). It is reassigned each step,
            // so the body keeps that exact velocity.
            rb.velocity = (Vector3.up + Vector3.right * 0.5f) * 120;
            child.SetActive(false);
        }
    }

    private IEnumerator OnMouseUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Each run of this body with the left button released that frame adds one. Three such
            // releases start the launch.
            click++;
            yield return new WaitForFixedUpdate();
        }
    }
}
