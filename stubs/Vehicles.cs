// Stand-ins for Randomation Vehicle Physics (VehicleParent, StuntDetect) and Easy Touch Controls (ETCDPad).
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
    public float accelInput;
    public float steerInput;

    public Vector3 localVelocity
    {
        get { return Quaternion.Inverse(transform.rotation) * GetComponent<Rigidbody>().velocity; }
    }

    public void SetAccel(float f)
    {
        accelInput = f;
    }

    public void SetSteer(float f)
    {
        steerInput = f;
    }
}

public class StuntDetect : MonoBehaviour
{
    public bool isInAir;
    public float score;
    float turned;
    Quaternion lastRotation = Quaternion.identity;

    void FixedUpdate()
    {
        bool inAir = transform.position.y > 0;
        if (inAir)
            turned += Quaternion.Angle(lastRotation, transform.rotation);
        else if (isInAir)
        {
            score += turned;
            turned = 0;
        }
        isInAir = inAir;
        lastRotation = transform.rotation;
    }
}

public class ETCDPad : MonoBehaviour
{
}
