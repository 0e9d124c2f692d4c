/*
 * Flies the player along its local right axis, turning toward the mouse, or toward Cpos when
 * overide is set; there is no steering while manuvar is set. The mouse wheel sets the speed within
 * MinSpeed to MaxSpeed. A right click runs a boost coroutine that ramps the speed up, holds it,
 * ramps it down and then recharges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerFly : MonoBehaviour
{
    public float turnSpeed;
    public float flySpeed;
    public float MaxSpeed;
    public float MinSpeed;
    public float scrollSpeed;
    public Camera cam;
    public Rigidbody2D rb;
    public Vector2 targetPos;
    public bool overide;
    public float boostSpeed;
    public float boostRechargeTime;
    public float boostDuration;
    public float accelarationRate;
    public Slider boostBar;
    bool boostReady = true;
    bool boosting;
    public DataHolder dataManager;
    public bool manuvar;

    public Transform Cpos;
    private void Start()
    {
        dataManager = GameObject.FindGameObjectWithTag("DataHolder").GetComponent<DataHolder>();
        // The DataHolder multipliers are applied once at start, so the speed cap includes
        // upgrades.
        MaxSpeed *= dataManager.GetValue("flySpeed");
        turnSpeed *= dataManager.GetValue("turnSpeed");
    }

    private void FixedUpdate()
    {
       
        if(!overide && !manuvar)
        {
            targetPos = Input.mousePosition;
        }
        if (overide)
        {
            // Cpos is converted to screen space because targetPos is turned back into world space
            // below; the field Cpos, not Land's argument, drives the landing.
            targetPos = cam.WorldToScreenPoint(Cpos.position);
        }
        if (!manuvar){
            Vector3 direction = cam.ScreenToWorldPoint(targetPos) - transform.position;
            Quaternion toRotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, Vector3.forward);
            transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime * turnSpeed);
        }

        transform.Translate(Vector3.right * flySpeed * Time.deltaTime);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(1) && boostReady)
        {
            StartCoroutine(BoostIt());
        }
        if (!boosting)
        {
            flySpeed += Input.mouseScrollDelta.y * scrollSpeed;
            flySpeed = Mathf.Clamp(flySpeed, MinSpeed, MaxSpeed);
        }
        boostBar.value += Time.deltaTime;
    }

    IEnumerator BoostIt()
    {
        boostReady = false;
        boosting = true;
        boostBar.value = 0;
        // The ramps take 10 × rate going up and 20 × 2 × rate coming down, 50 × rate in all, so
        // the bar fills as the boost and its recharge end.
        boostBar.maxValue = (accelarationRate * 50) + boostDuration + boostRechargeTime;
        // With boostSpeed 20 and MaxSpeed 10, the speed rises by 1 ten times and falls by 0.5
        // twenty times, a net change of zero.
        float interval = boostSpeed - MaxSpeed;
        interval /= 10;
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(accelarationRate);
            flySpeed += interval;
        }
       
        yield return new WaitForSeconds(boostDuration);


        for (int i = 0; i < 20; ++i)
        {
            yield return new WaitForSeconds(accelarationRate*2);
            flySpeed -= (interval/2);
        }

        boosting = false;
        yield return new WaitForSeconds(boostRechargeTime);
        boostReady = true;
    }

    public void Land(Transform Cpos)
    {
        overide = true;
        targetPos = Cpos.position;
    }

}
