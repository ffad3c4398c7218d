/*
 * Drives a physics board from touch swipes and keys. Each FixedUpdate reads the static drag data
 * of DragTail, DragMaf and DragNose and then clears it. In the air, swipes add spin torque. On the
 * ground, they steer, jump, turn in place or flip. Collisions handle slide effects, half-pipe
 * boosts and speed pads.
 */
using UnityEngine;
using System.Collections;

public class SkateTest : MonoBehaviour
{



    /// <summary>
    /// Raised, possibly more than once in one step, each time an airborne swipe applies spin torque
    /// in FixedUpdate.
    /// </summary>
    public static event TrickCalled OnPopShove;


    public delegate void TrickCalled();

    public Vector3 jumpForce = new Vector3(0, 6, 0);
    private Vector3 swipeJumpForce = new Vector3(0, 6, 0);

    public float holdingBreakForce = 45f;
    public float holdingBreakTorque = 45f;

    VehicleParent vp;
    StuntDetect stunts;

    public static bool isSliding;

    public TouchMeDrive go;
    public TouchMe left;
    public TouchMe right;

    public ETCDPad pad;

    public enum CurrentTrick
    {
        none, ollie, halfPipe,
    }

    Rigidbody rigid;

    public Transform rotatePoint;
    Transform boardModel;

    Transform olliePosOne;
    Transform olliePosTwo;

    Transform kickFlipLeft;

    bool ollie;
    bool doingTrick;
    bool isRotating;

    public AudioSource skateSound;
    public ParticleEmitter sparks;
    public AudioSource rocks;
    public AudioSource ollieClip;
    public AudioSource crashClip;

    public Transform sp;

    public float steer;

    [HideInInspector]
    public GameObject heldObj;      //object which we pick up
    private Vector3 holdPos;        //offset of object motion

    FixedJoint joint;

    bool checkingStuck;

    float ollieMouseTimer;

    void Start()
    {
        print("Top speed : " +XPSettings.topSpeed);

        isSliding = false;
        vp = GetComponent<VehicleParent>();
        stunts = GetComponent<StuntDetect>();
        rigid = GetComponent<Rigidbody>();

        olliePosOne = GameObject.Find("olliepos1").transform;
        olliePosTwo = GameObject.Find("olliepos2").transform;

        kickFlipLeft = GameObject.Find("kickFlipLeft").transform;

        StartCoroutine(CheckStuck());
   

    }

    void FixedUpdate()
    {
        // Steer decays toward zero every step, so a key or swipe must keep setting it to hold a
        // turn.
        SlowlyReduceSteer();
        float accel = 0;


        if (stunts.isInAir)
        {
            skateSound.mute = true;
            Vector3 torque = Vector3.zero;

            // Tail swipes yaw the board: negative x spins it about local up, positive x about
            // down, at 0.6 of the swipe speed.
            if (DragTail.drag.x < 0)
            {
                if (OnPopShove != null) { 
					OnPopShove();
				}

                torque = Vector3.up * DragTail.dragSpeed * 0.6f;
                rigid.AddRelativeTorque(torque);
            }

            if (DragTail.drag.x > 0)
            {
                if (OnPopShove != null) { 
					OnPopShove();
				}
                torque = Vector3.down * DragTail.dragSpeed * 0.6f;
                rigid.AddRelativeTorque(torque);
            }

            // Middle swipes roll the board about its local forward axis at a tenth of the swipe
            // speed.
            if (DragMaf.drag.x > 0)
            {
                if (OnPopShove != null) { 
					OnPopShove();
				}

                torque = Vector3.back * DragMaf.dragSpeed * 0.1f;
                rigid.AddRelativeTorque(torque);
            }

            if (DragMaf.drag.x < 0)
            {
                if (OnPopShove != null) { 
					OnPopShove();
				}

                torque = Vector3.forward * DragMaf.dragSpeed * 0.1f;
                rigid.AddRelativeTorque(torque);
            }

            // Caps airborne spin at 15 radians per second; any touch cancels all spin.
            rigid.maxAngularVelocity = 15;

            if (TouchStart.touch)
                rigid.angularVelocity = Vector3.zero;
        }
        else
        {
            
            
            // The up arrow accelerates only while DragTail has no drag direction; touch and W
            // always do.
            if ((TouchStart.touch || Input.GetKey(KeyCode.W) || (Input.GetKey(KeyCode.UpArrow) && DragTail.dragDirection == null)))
            {
                accel = 1;
            }
            if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || (DragMaf.dragDirection == "Left" && Mathf.Abs(DragMaf.drag.x) > 1))
            {
            
                steer = -1;
            }

            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || (DragMaf.dragDirection == "Right" && Mathf.Abs(DragMaf.drag.x) > 1))
            {
                steer = 1;
            }

            // Below a squared speed of 10, about 3.2 units per second, tail swipes turn the board
            // in place with fixed torque.
            if (rigid.velocity.sqrMagnitude < 10)
            {
                if (DragTail.dragDirection == "Left") {   
                    rigid.AddRelativeTorque(Vector3.up * -50);
                }
                if (DragTail.dragDirection == "Right")
                {
                    rigid.AddRelativeTorque(Vector3.up * 50);
                }
            }
            skateSound.mute = false;
            
            // An upward middle swipe above 50 jumps with one hundredth of the swipe speed, clamped
            // to 0 to 15; a speed of 800 gives 8.
            if (DragMaf.drag.y > 50)
            {
                float dragSpeed = DragMaf.dragSpeed * 0.01f;
                dragSpeed = Mathf.Clamp(dragSpeed, 0, 15);
                swipeJumpForce.y = dragSpeed;

                Jump(swipeJumpForce);
            }

            if (rigid.velocity.sqrMagnitude < 10)
            {
                if (DragNose.dragDirection == "Left" || DragNose.dragDirection == "Right")
                {
                    FlipTheBoard();
                }
            }      
            
            
            
            
        }
       

        
        vp.SetAccel(accel);
        vp.SetSteer(steer);
        
        // The forward push of 10 per unit of accel is added only while squared speed is under
        // topSpeed, so topSpeed acts as a squared value.
        if (rigid.velocity.sqrMagnitude < XPSettings.topSpeed)
        {
            rigid.AddForce(transform.forward * 10 * accel);

        }
       

        // Drag values are cleared every step so each swipe applies once; the drag classes must set
        // them again for the next step.
        DragNose.drag = Vector2.zero;
        DragNose.dragSpeed = 0;

        DragTail.drag = Vector2.zero;
        DragTail.dragSpeed = 0;

        DragMaf.drag = Vector2.zero;
        DragMaf.dragSpeed = 0;

        
        // Drag is zero only when accelerating without full steer; hard turns or coasting use 0.5.
        if (accel > 0 && Mathf.Abs(steer) != 1)
        {
            rigid.drag = 0;
        }
        else
        {
            rigid.drag = 0.5f;
		}
        

       

    }

    void SlowlyReduceSteer()
    {
        // Moves steer 10 percent of the way to zero per call; a full turn of 1 falls to about 0.35
        // after ten physics steps.
        steer = Mathf.Lerp(steer, 0, 0.1f);
    }

    public void Jump(Vector3 jumpVelocity)
    {
        ollieClip.Play();
        rigid.AddRelativeForce(jumpVelocity, ForceMode.Impulse);
    }

    /// <summary>
    /// Pushes back, waits 0.3 seconds, turns 180 degrees, and keeps isRotating set two more seconds
    /// to block another flip.
    /// </summary>
    IEnumerator FlipBoard()
    {
        isRotating = true;

        rigid.AddRelativeForce(Vector3.back * 70);
        yield return new WaitForSeconds(0.3f);

        transform.rotation *= Quaternion.AngleAxis(180, transform.up);

        yield return new WaitForSeconds(2);
        isRotating = false;
    }

    IEnumerator Ollie()
    {

        ollie = true;
        ollieClip.Play();
        yield return new WaitForSeconds(0.05f);
        yield return new WaitForSeconds(1.5f);
        ollie = false;

    }

    public void FlipTheBoard()
    {
        if(!isRotating)
            StartCoroutine("FlipBoard");
    }

    public void Respawn()
    {
        rigid.velocity = Vector3.zero;
        transform.position = sp.position;
        transform.rotation = sp.rotation;
    }

    /// <summary>
    /// Boosts forward in proportion to forward local velocity; doingTrick blocks another boost and
    /// slide effects for three seconds.
    /// </summary>
    IEnumerator HalfPipe()
    {
        doingTrick = true;

        rigid.AddForce(transform.forward * vp.localVelocity.z * 200);
        yield return new WaitForSeconds(3f);


        doingTrick = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if (!crashClip.isPlaying && contact.thisCollider.name == "NoseTrigger")
            {
                crashClip.Play();
            }
        }
    }

    /// <summary>
    /// Every six seconds, shows a direction hint if squared speed is under 0.5; the loop never ends
    /// on its own.
    /// </summary>
    IEnumerator CheckStuck()
    {
        while (true)
        {
            yield return new WaitForSeconds(6);
            if (rigid.velocity.sqrMagnitude < 0.5f)
            {
                UIManager.Instance.ShowInfo("Swipe left or right at bottom or top of board to change direction");
            }
        }
    }
    void OnCollisionStay(Collision collision)
    {
        // Slide effects run only on a Slider-tagged contact while not in a trick and while
        // StuntDetect reports airborne; any other contact turns them off.
        if (collision.gameObject.CompareTag("Slider") && !doingTrick && stunts.isInAir)
        {
            rocks.volume = 1;
            isSliding = true;

            sparks.emit = true;
        }
        else
        {
            sparks.emit = false;
            rocks.volume = 0;
            isSliding = false;
        }

    	if(collision.gameObject.name == "Pipe")
    	{
    		if(Mathf.Abs(vp.localVelocity.z) > 1)
    		{
    			if(!doingTrick)
    			StartCoroutine("HalfPipe");
    		}
    	}

        if (!stunts.isInAir)
        {
            // Speed pads push only on the ground and only when squared speed is between 100 and
            // topSpeed; SpeedUp2 pushes fourteen times harder.
            if (collision.gameObject.CompareTag("SpeedUp"))
            {
                if (rigid.velocity.sqrMagnitude < XPSettings.topSpeed)
                {
                    if (rigid.velocity.sqrMagnitude > 100)
                    {
                        rigid.AddForce(transform.forward * 0.2f);
                    }
                }
            }
        }

        if (!stunts.isInAir)
        {

            if (collision.gameObject.CompareTag("SpeedUp2"))
            {
                if (rigid.velocity.sqrMagnitude < XPSettings.topSpeed)
                {
                    if (rigid.velocity.sqrMagnitude > 100)
                    {
                        rigid.AddForce(transform.forward * 2.8f);
                    }
                }
            }
        }
    }
}
