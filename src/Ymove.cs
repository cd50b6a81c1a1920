/*
 * Simulates an object held on a spring above the anchor targetObject. While the left button is
 * held, the object follows the mouse within a radius of its start. Once released, it plays its
 * AudioSource and begins moving. Each physics step it first turns so its up axis points from the
 * anchor toward itself. Once started, it integrates stretch along the spring by hand and rotates
 * about the anchor like a damped pendulum. Rigidbody2D gravity is zeroed, and only its mass is
 * read; positions are written to the transform directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ymove : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector3 v;
    private float p;
    private Vector3 bottom;
    private float k;
    private float L;
    private float springDamping;

    private float g = 10000.8f;
    private float swingDamping;
    private bool start;
    public Transform targetObject; // 要环绕旋转的游戏物体
    private float angularSpeed;
    private Vector3 rotateAxis;
    private float time;
    private float limit;
    private Vector3 oriPosition;
    private AudioSource audio;
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        bottom = targetObject.position;
        k = 300;
        // Rest length is the starting height above the anchor, and the drag radius is 80% of it.
        // For example, L = 5 gives limit = 4.
        L = gameObject.transform.position.y - bottom.y;
        limit = 0.8f * L;
        oriPosition = transform.position;
        springDamping = 0.9999f;
        swingDamping = 0.97f;
        start = false;
        // The axis is perpendicular to the starting anchor-to-object offset and to down.
        // SpringSwing rotates about it and compares later cross products with it to tell which
        // side the object is on.
        rotateAxis = Vector3.Cross(transform.position - targetObject.position, Vector3.down);
        rb.gravityScale = 0;
        // Motion is stepped in FixedUpdate, so the fixed step is the time unit for every
        // integration here.
        time = Time.fixedDeltaTime;
        audio = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        OnMouseDown();
        Look2D();
        OnMouseUp();
        if(start)
        {
            SpringMove();
            SpringSwing();
        }


    }

    void SpringMove()
    {
        transform.position += v * time;
        v *= springDamping;

        Vector3 dis = transform.position - bottom;
        // Stretch beyond L pulls toward the anchor, and compression pushes away. With k = 300, a
        // stretch of 0.1 gives a force of 30 before dividing by mass.
        float force = k * (dis.magnitude - L);
        AddForce(-dis.normalized * force);
    }

    void AddForce(Vector3 force)
    {
        Vector3 a = force / rb.mass;
        v += a * time;
        // Besides changing velocity, it moves the object by ½·a·dt² at once. This adds to the v·dt
        // move already made in SpringMove.
        transform.position += 0.5f * a * Mathf.Pow(time, 2);
    }

    void SpringSwing()
    {
        float distance = Vector3.Distance(transform.position, targetObject.position);
        float sideOffset = Vector3.Distance(new Vector3(targetObject.position.x, transform.position.y, transform.position.z), transform.position);
        // Distance alone has no sign, so a negative dot product marks the opposite side of the
        // anchor and flips the offset.
        if (Vector3.Dot(Vector3.Cross(transform.position - targetObject.position, Vector3.down), rotateAxis) < 0)
        {
            sideOffset = -sideOffset;
        }
        // The pull back grows with the sideways offset and falls with the squared distance. An
        // offset of 1 at distance 10 gives −g/100.
        float a = -g * sideOffset / Mathf.Pow(distance, 2);
        angularSpeed += a * time;
        angularSpeed *= swingDamping;

        // Radians become degrees, halved, before rotating about the anchor.
        float angle = angularSpeed * time * Mathf.Rad2Deg / 2;
        transform.RotateAround(targetObject.position, rotateAxis, angle);
    }

    void Look2D()
    {
        Vector3 currentGravityDirection = targetObject.position - transform.position;
        currentGravityDirection.z = 0;
        transform.rotation = Quaternion.FromToRotation(Vector3.up, -currentGravityDirection);
    }

    IEnumerator OnMouseDown()
    {
        Vector3 targetScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
        while (Input.GetMouseButton(0))
        {
            start = false;
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
            Vector3 currentPosition = Camera.main.ScreenToWorldPoint(mousePosition) + offset;
            // Positions beyond limit from the start are skipped, leaving the object at its last
            // accepted spot.
            if (Vector3.Distance(currentPosition, oriPosition) <= limit)
            {
                transform.position = currentPosition;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator OnMouseUp()
    {
        if(Input.GetMouseButtonUp(0))
        {
            // Start the simulation from wherever the drag left the object.
            start = true;
            audio.Play();
            yield return new WaitForFixedUpdate();
        }
        
    }

}
