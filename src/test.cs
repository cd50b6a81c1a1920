/*
 * A spring model anchored at the object named Bottom1, stepped in Update with frame time. While
 * the left button is held the object is dragged freely. Any release of the button anywhere starts
 * it moving along the spring and swinging about the Z axis through the anchor. Every frame it also
 * adds a constant upward force of 9.8.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class test : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector3 v;
    private float p;
    private Vector3 bottom;
    private float k;
    private float L;
    private float angularSpeed;
    private float damping;
    private bool start;
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        bottom = GameObject.Find("Bottom1").transform.position;
        k = 50;
        // Rest length is the starting height above Bottom1. With k = 50, a stretch of 0.2 gives a
        // force of 10.
        L = gameObject.transform.position.y - bottom.y;
        angularSpeed = 0;
        damping = 0.9995f;
        start = false;
    }

    void Update()
    {
        OnMouseDown();
        // The release need not happen over this object; any left-button release starts the motion.
        if(Input.GetMouseButtonUp(0))    
        {
            start = true;
        }
        if(start)
        {
            SpringMove();
            SpringSwing();
        }
    }
    void SpringMove()
    {
        transform.position += v * Time.deltaTime;
        // Damping per frame rather than per second, so the decay rate depends on frame rate.
        v *= damping;
        // Divided by rb.mass in AddForce, so a mass of 2 gives an upward acceleration of 4.9.
        AddForce(new Vector3(0, 9.8f, 0));

        Vector3 dis = transform.position - bottom;
        float force = k * (dis.magnitude - L);
        AddForce(-dis.normalized * force);
    }

    void AddForce(Vector3 force)
    {
        // a = F/m changes velocity and also shifts position by ½·a·dt² this frame.
        Vector3 a = force / rb.mass;
        v += a * Time.deltaTime;
        transform.position += 0.5f * a * Mathf.Pow(Time.deltaTime, 2);
    }
    void SpringSwing()
    {
        Vector3 dis = transform.position - bottom;
        // Like a pendulum under the upward 9.8: the sideways offset turns it back toward upright.
        angularSpeed += 9.8f * dis.x / Mathf.Pow(dis.magnitude, 2) * Time.deltaTime;
        angularSpeed *= damping;
        // The same damping factor applies to the swing.
        transform.RotateAround(bottom, Vector3.forward, angularSpeed * Time.deltaTime * Mathf.Rad2Deg);
    }

    IEnumerator OnMouseDown()
    {
        Vector3 targetScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
        while (Input.GetMouseButton(0))
        {
            // Holding the button stops the simulation, while v and angularSpeed keep their values.
            start =false;
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
            Vector3 currentPosition = Camera.main.ScreenToWorldPoint(mousePosition) + offset;
            // There is no distance limit here, so the object can be dragged anywhere.
            transform.position = currentPosition;
            yield return new WaitForFixedUpdate();
        }
    }
}
