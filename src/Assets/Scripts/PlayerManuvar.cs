/*
 * Turns middle-mouse gestures into manoeuvres for the player. Pressing the button samples the
 * mouse, waits 0.2 s and samples again. A horizontal move past sensitivity starts a one-second
 * barrel roll that shifts the player sideways. A smaller move starts a knife edge that is held
 * until the button is released. Each manoeuvre sets fly.manuvar and the animator's "Right" value,
 * and clears both when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManuvar : MonoBehaviour
{
    
    public playerFly fly;
    public float sensitivity;
    public Animator animator;

    /// <summary>
    /// Local-space offset per second applied during a right roll; the left roll mirrors its y.
    /// </summary>
    public Vector2 rollVector;

    private Vector2 moveVector;

    private bool knifeEdge;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(2))
        {
            StartCoroutine(GetInput());
        }
        // Ends a knife edge once the button is up. If the button was released during the 0.2 s
        // sampling wait, the knife edge ends on the frame after it starts.
        if(!Input.GetMouseButton(2) && knifeEdge == true)
        {
            knifeEdge = false;
            animator.SetInteger("Right", 0);
            fly.manuvar = false;
        }
        
    }

    private void FixedUpdate()
    {
        // Translate works in local space, so moveVector is relative to the plane's facing.
        transform.Translate(moveVector * Time.deltaTime);
    }

    IEnumerator GetInput()
    {
        Vector2 mouseStart = Input.mousePosition;
        yield return new WaitForSeconds(.2f);
        Vector2 mouseEnd = Input.mousePosition;
        // Start minus end, so a positive x means the mouse moved left. Moving from x 500 to 420
        // gives 80, which with sensitivity 50 rolls right.
        Vector2 dir = mouseStart - mouseEnd;
        if (dir.x > 0)
        {
            
            if (dir.x > sensitivity)
            {
                StartCoroutine(BarrelRollRight());
            }
            else
            {
                KnifeEdge();
            }
            

        }
        else
        {
            

            if (dir.x < -sensitivity)
            {
                StartCoroutine(BarrelRollLeft());
            }
            else
            {
                KnifeEdge();
            }
          
        }
    }

    IEnumerator BarrelRollRight()
    {
        fly.manuvar = true;
        animator.SetInteger("Right", 1);
        moveVector = rollVector;
        yield return new WaitForSeconds(1);
        animator.SetInteger("Right", 0);
        moveVector = Vector2.zero;
        fly.manuvar = false;
    }

    

    IEnumerator BarrelRollLeft()
    {
        fly.manuvar = true;
        animator.SetInteger("Right", -1);
        moveVector = new Vector2(rollVector.x, -rollVector.y);
        yield return new WaitForSeconds(1);
        animator.SetInteger("Right", 0);
        moveVector = Vector2.zero;

        fly.manuvar = false;
    }
    void KnifeEdge()
    {
        fly.manuvar = true;
        animator.SetInteger("Right", 2);
        knifeEdge = true;

    }

    
}
