/*
 * Drives a two-wheeled physics car from the Horizontal input axis or from gas and brake flags set
 * by UI buttons. Init must run first: it finds the GroundCollision object, copies the wheel joint
 * motors and suspensions, and applies the car's CarInfoArgs. Each FixedUpdate then chooses
 * forward, reverse or idle, eases the motor speeds toward a target, toggles dust and smoke
 * particles, zooms the camera and counts air time for awards. LateUpdate refreshes speed, which
 * the next FixedUpdate compares against its thresholds, and engine pitch is kept in the shared
 * Sound.CarPitch.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class NewCarController : MonoBehaviour
{
    /// <summary>
    /// Init fills this through FindObjectOfType. Its wheel and body grounded flags decide every
    /// branch in FixedUpdate, so FixedUpdate depends on Init having run.
    /// </summary>
    [HideInInspector]
    public GroundCollision GroundCollision;

    public int CarID;

    /// <summary>
    /// Index 0 is the wheel driven in single-drive mode; index 1 is driven only when IsDualDrive is
    /// set.
    /// </summary>
    public WheelJoint2D[] WheelJoints;

    /// <summary>
    /// JointMotor2D and JointSuspension2D are structs, so these fields hold copies. Edits reach the
    /// joints only when they are assigned back to WheelJoints[n].motor or .suspension.
    /// </summary>
    private JointMotor2D motorLeft;
    private JointMotor2D motorRight;
    private JointSuspension2D SuspensionL;
    private JointSuspension2D SuspensionR;
    public Transform centerOfMass;
    public CircleCollider2D[] wheelAttribute;

    /// <summary>
    /// Velocity magnitude from LateUpdate. It has no sign, so it grows whether the car moves
    /// forward or backward.
    /// </summary>
    public float speed;
    public float smokeTargetSpeed = 17f;
    public ParticleSystem wheelParticleL;
    public ParticleSystem wheelParticleR;

    private ParticleSystem.EmissionModule emL;
    private ParticleSystem.EmissionModule emR;
    public Transform particlePositionL;
    public Transform particlePositionR;

    public bool useSmoke;
    public ParticleSystem smoke;

    private ParticleSystem.EmissionModule emSmoke;

    public bool IsDualDrive; //车辆是否为双驱动

    private bool isGrounded;
    private bool canRotate;

    /// <summary>
    /// Awake puts the camera at z = -28, and idle input eases it back there. Forward driving eases
    /// it to -24 and reverse to -14.
    /// </summary>
    private float cameraDistance = 28f; //摄像机原始距离    

    /// <summary>
    /// Base motor power set in Init. motorPower is rebuilt from it every step, so it can drop to 0
    /// above maxSpeed and recover below it.
    /// </summary>
    private float powerTemp;

    private float speedUpTemp;

    /// <summary>
    /// Threshold in world units: isRight is true only when x grew by more than 0.1 since the
    /// previous step, for example from 5.00 to 5.15.
    /// </summary>
    private float pos = 0.1f;
    private bool isGasDown;
    private bool isBrakeDown;

    private bool isSpeedUp;

    private bool isRight;

    private Vector3 oldPos;

    private Vector3 newPos;

    private float HoriTemp;//接收手机下来的斜率

    private float motorPower;

    private float maxSpeed;
    private float speedUp;


    private float rotateForce;
    private float jumpTime;
    private float coolTime;
    private float climbTime;

    /// <summary>
    /// Whole seconds spent in the air during the current jump; it resets whenever the wheels or
    /// body touch the ground.
    /// </summary>
    private int awardNum;

    private Vector3 posCamera;

    private CarInfoArgs CarArgs;

    
    /// <summary>
    /// Gas and brake setters for on-screen buttons; FixedUpdate turns the two flags into HoriTemp.
    /// </summary>
    public void IsGasDownOn()
    {
        isGasDown = true;
    }

    public void IsGasDownOff()
    {
        isGasDown = false;
    }

    public void IsBrakeDownOn()
    {
        isBrakeDown = true;
    }

    public void IsBrakeDownOff()
    {
        isBrakeDown = false;
    }

    void Awake()
    {
        // This class changes only posCamera.z. The x and y written back each FixedUpdate are the
        // ones read here.
        posCamera = Camera.main.transform.position;
        Camera.main.transform.position = new Vector3(posCamera.x, posCamera.y, -cameraDistance);
    }

    private void Start()
    {
        Singleton<Game>.Instance.Sound.PlayCarMusic("Engine Sound");
    }

    #region 原有控制
    void FixedUpdate()
    {
        // Pressing gas and brake together gives -1, so brake wins. With neither pressed, HoriTemp
        // is 0 and only the keyboard axis can move the car.
        if (isGasDown)
        {
            if (isBrakeDown)
            {
                HoriTemp = -1;
            }
            else
            {
                HoriTemp = 1;
            }
        }
        else if (isBrakeDown)
        {
            HoriTemp = -1;
        }
        else
        {
            HoriTemp = 0;
        }

        // Above maxSpeed the motor target becomes 0, so the wheels ease toward a stop instead of
        // being pushed further.
        if (speed > maxSpeed)
        {
            motorPower = 0;
        }
        else
        {
            motorPower = powerTemp;
        }

        speedUp = speedUpTemp;

        if (Input.GetAxis("Horizontal") > 0 || HoriTemp > 0)
        {
            // Fully airborne means neither wheel nor the body is grounded. The torque tilts the
            // car and angularDrag 5 damps the spin. If only the body touches the ground, this
            // branch does nothing.
            if (!GroundCollision.WheelLIsGrounded && !GroundCollision.WheelRIsGrounded)
            {
                if (!GroundCollision.CarIsGrounded)
                {
                    EngineSoundMin();
                    GetComponent<Rigidbody2D>().angularDrag = 5f;
                    GetComponent<Rigidbody2D>().AddTorque(rotateForce, ForceMode2D.Force);
                    emL.enabled = false;
                    emR.enabled = false;
                    if (IsDualDrive)
                    {
                        motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.06f);
                        // motorRight is computed from motorLeft's just-updated speed rather than
                        // from its own.
                        motorRight.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.06f);
                    }
                    else
                    {
                        motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.1f);
                    }
                }
            }
            else
            {
                this.GetComponent<Rigidbody2D>().angularDrag = 0.05f;
                EngineSoundMobileRight();
                if (IsDualDrive)
                {
                    WheelJoints[0].useMotor = true;
                    WheelJoints[1].useMotor = true;
                    if (GroundCollision.WheelLIsGrounded || GroundCollision.WheelRIsGrounded)
                    {
                        // A leftover positive (reverse) speed is dropped to 0 before easing toward
                        // -motorPower. With speed 200, motorPower 1000, speedUp 2 and a 0.02 s
                        // step, the speed is reset to 0, then Lerp(0, -1000, 0.04) gives -40.
                        if (motorLeft.motorSpeed > 0)
                        {
                            motorLeft.motorSpeed = 0;
                        }
                        motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, -motorPower, Time.deltaTime * speedUp);
                        motorRight.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, -motorPower, Time.deltaTime * speedUp);
                    }
                    // Writing the structs back is what applies the new speeds to the joints.
                    WheelJoints[0].motor = motorLeft;
                    WheelJoints[1].motor = motorRight;
                }
                else
                {
                    WheelJoints[0].useMotor = true;
                    WheelJoints[1].useMotor = false;
                    if (GroundCollision.WheelLIsGrounded)
                    {
                        if (motorLeft.motorSpeed > 0)
                        {
                            motorLeft.motorSpeed = 0;
                        }
                        motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, -motorPower, Time.deltaTime * speedUp);
                    }

                    WheelJoints[0].motor = motorLeft;
                }
                //如果爬的很吃力
                if (speed < 15f)//车子允许抬起此速度，高于此速度不算爬坡
                {
                    // Dust shows on each grounded driven wheel. Every 1.6 s of continuous slow
                    // forward driving raises an AngerFace event and restarts the timer.
                    if (GroundCollision.WheelLIsGrounded)
                    {
                        emL.enabled = true;
                    }
                    else
                    {
                        emL.enabled = false;
                    }

                    if (IsDualDrive)
                    {
                        if (GroundCollision.WheelRIsGrounded)
                        {
                            emR.enabled = true;
                        }
                        else
                        {
                            emR.enabled = false;
                        }
                    }

                    climbTime += Time.deltaTime;
                    if (climbTime >= 1.6f)
                    {
                        climbTime = 0;
                        MVC.SendEvent("E_Face", "AngerFace");
                    }
                }
                else
                {
                    climbTime = 0;
                    emL.enabled = false;
                    emR.enabled = false;
                }
                // Forward driving on the ground eases the camera in toward z = -24, using a Lerp
                // factor of 0.5 * deltaTime.
                posCamera.z = Mathf.Lerp(posCamera.z, -24f, Time.deltaTime * 0.5f);
            }
        }
        else if (Input.GetAxis("Horizontal") < 0 || HoriTemp < 0)
        {
            if (!GroundCollision.WheelLIsGrounded && !GroundCollision.WheelRIsGrounded)
            {
                if (!GroundCollision.CarIsGrounded)
                {
                    EngineSoundMin();
                    GetComponent<Rigidbody2D>().angularDrag = 5f;
                    GetComponent<Rigidbody2D>().AddTorque(-rotateForce, ForceMode2D.Force);
                    emL.enabled = false;
                    emR.enabled = false;
                    if (IsDualDrive)
                    {
                        motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.06f);
                        motorRight.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.06f);
                    }
                    else
                    {
                        motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.1f);
                    }
                }
            }
            else
            {
                this.GetComponent<Rigidbody2D>().angularDrag = 0.05f;
                // isRight comes from the previous step's movement, so reverse input brakes instead
                // of driving backward while the car is still rolling forward.
                if (isRight)
                {
                    if (GroundCollision.WheelLIsGrounded || GroundCollision.WheelRIsGrounded)
                    {
                        BrakingCar();
                    }
                }
                else
                {
                    EngineSoundMobileLeft();
                    if (IsDualDrive)
                    {
                        WheelJoints[0].useMotor = true;
                        WheelJoints[1].useMotor = true;
                        if (GroundCollision.WheelLIsGrounded || GroundCollision.WheelRIsGrounded)
                        {
                            if (motorLeft.motorSpeed < 0)
                            {
                                motorLeft.motorSpeed = 0;
                            }
                            // Reverse aims for a positive speed of only motorPower / 1.28; a power
                            // of 1000 gives a target of 781.25.
                            motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, motorPower / 1.28f, Time.deltaTime * speedUp);
                            motorRight.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, motorPower / 1.28f, Time.deltaTime * speedUp);
                        }
                        WheelJoints[0].motor = motorLeft;
                        WheelJoints[1].motor = motorRight;
                    }
                    else
                    {
                        WheelJoints[0].useMotor = true;
                        WheelJoints[1].useMotor = false;
                        if (GroundCollision.WheelLIsGrounded)
                        {
                            if (motorLeft.motorSpeed < 0)
                            {
                                motorLeft.motorSpeed = 0;
                            }
                            motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, motorPower / 1.28f, Time.deltaTime * speedUp);
                        }

                        WheelJoints[0].motor = motorLeft;
                    }

                    // Reverse shows dust below speed 12, a lower threshold than the forward
                    // threshold of 15.
                    if (speed < 12f)
                    {
                        if (GroundCollision.WheelLIsGrounded)
                        {
                            emL.enabled = true;
                        }
                        else
                        {
                            emL.enabled = false;
                        }
                        if (IsDualDrive)
                        {
                            if (GroundCollision.WheelRIsGrounded)
                            {
                                emR.enabled = true;
                            }
                            else
                            {
                                emR.enabled = false;
                            }
                        }
                    }
                    else
                    {
                        emL.enabled = false;
                        emR.enabled = false;
                    }
                }
                posCamera.z = Mathf.Lerp(posCamera.z, -14f, Time.deltaTime * 0.5f);
            }

            // Any reverse input, airborne or not, restarts the climb timer.
            climbTime = 0;

        }
        else
        {
            EngineSoundMin();
            emL.enabled = false;
            emR.enabled = false;
            // With no input the motors are switched off. The eased speeds take effect only when a
            // drive branch later writes them back to the joints.
            WheelJoints[0].useMotor = false;
            WheelJoints[1].useMotor = false;
            climbTime = 0;
            GetComponent<Rigidbody2D>().angularDrag = 0.05f;
            if (IsDualDrive)
            {
                motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.1f);
                motorRight.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.1f);
            }
            else
            {
                motorLeft.motorSpeed = Mathf.Lerp(motorLeft.motorSpeed, 0, Time.deltaTime * 0.2f);
            }
            posCamera.z = Mathf.Lerp(posCamera.z, -cameraDistance, Time.deltaTime * 0.5f);
        }

        Camera.main.transform.position = posCamera;

        // Air time counts only while both wheels and the body are off the ground. Each full second
        // sends E_JumpAward with the running count and adds 1 to achievement progress slot 4.
        // Subtracting 1 keeps the remainder, so 2.5 s airborne gives awards 1 and 2. coolTime
        // resets to 0 instead and sends CoolFace every 1.8 s.
        if (!GroundCollision.WheelLIsGrounded && !GroundCollision.WheelRIsGrounded && !GroundCollision.CarIsGrounded)
        {
            jumpTime += Time.deltaTime;
            coolTime += Time.deltaTime;
            if (jumpTime >= 1)//在空中超过1秒持续记录一次
            {
                jumpTime -= 1;
                awardNum++;
                MVC.SendEvent("E_JumpAward", awardNum);
                Saver.SetAchieveProgress(4, Saver.GetAchieveProgress(4) + 1);
            }
            if (coolTime >= 1.8f)
            {
                coolTime = 0;
                MVC.SendEvent("E_Face", "CoolFace");
            }

        }
        else
        {
            coolTime = 0;
            jumpTime = 0;
            awardNum = 0;
        }

        if (useSmoke)
        {
            // Smoke emits only while driving forward below smokeTargetSpeed. Init takes emSmoke
            // from smoke only when smoke is set.
            if (Input.GetAxis("Horizontal") > 0 || HoriTemp > 0)
            {
                if (speed < smokeTargetSpeed)
                {
                    emSmoke.enabled = true;
                }
                else
                {
                    emSmoke.enabled = false;
                }
            }
            else
            {
                emSmoke.enabled = false;
            }
        }

        newPos = new Vector3(transform.position.x - pos, transform.position.y, transform.position.z);
        if (newPos.x > oldPos.x)
        {
            isRight = true;
        }
        else
        {
            isRight = false;
        }
        // oldPos is saved after the comparison, so each check measures one step of movement.
        oldPos = transform.position;
    }
    #endregion

    public void Init(CarInfoArgs CarInfoArgs)
    {//将传过来的CarArgs重新赋值
        // Init must come before the first FixedUpdate. It sets GroundCollision and the motor and
        // suspension copies that FixedUpdate uses, and it clears the grounded flags for the new
        // car.
        CarArgs = CarInfoArgs;

        GroundCollision = FindObjectOfType<GroundCollision>();

        GroundCollision.WheelLIsGrounded = false;
        GroundCollision.WheelRIsGrounded = false;
        GroundCollision.CarIsGrounded = false;

        motorLeft = WheelJoints[0].motor;
        motorRight = WheelJoints[1].motor;
        SuspensionL = WheelJoints[0].suspension;
        SuspensionR = WheelJoints[1].suspension;
        // Map progress 1 gives both wheel dust emitters a fixed pale colour.
        if (Saver.GetMapProgress() == 1)
        {
            wheelParticleL.startColor = new Color(202f / 255f, 223f / 255f, 247f / 255f, 1f);
            wheelParticleR.startColor = new Color(202f / 255f, 223f / 255f, 247f / 255f, 1f);
        }

        emL = wheelParticleL.emission;
        emL.enabled = false;
        emR = wheelParticleR.emission;
        emR.enabled = false;
        if (smoke)
        {
            emSmoke = smoke.emission;
            emSmoke.enabled = false;
        }
        GetComponent<Rigidbody2D>().mass = CarArgs.carMass;

        // sharedMaterial is the PhysicsMaterial2D asset itself, so these values also reach every
        // other collider that shares it.
        wheelAttribute[0].sharedMaterial.friction = CarArgs.wheelFriction;//车轮摩擦力
        wheelAttribute[0].sharedMaterial.bounciness = CarArgs.wheelBounciness;//车轮弹力
        wheelAttribute[1].sharedMaterial.friction = CarArgs.wheelFriction;//车轮摩擦力
        wheelAttribute[1].sharedMaterial.bounciness = CarArgs.wheelBounciness;//车轮弹力

        motorPower = CarArgs.motorPower;
        powerTemp = motorPower;
        maxSpeed = CarArgs.maxSpeed;
        speedUpTemp = CarArgs.speedUp;  //车速上升速度

        rotateForce = CarArgs.rotateForce;

        // The damping ratio is kept below 1: 0.7 is used as given, and 1.2 becomes 0.99.
        if (CarArgs.dampingRatio < 1)
        {
            SuspensionL.dampingRatio = CarArgs.dampingRatio;
            SuspensionR.dampingRatio = CarArgs.dampingRatio;
        }
        else
        {
            SuspensionL.dampingRatio = 0.99f;
            SuspensionR.dampingRatio = 0.99f;
        }

        SuspensionL.frequency = CarArgs.frequency;
        SuspensionR.frequency = CarArgs.frequency;

        WheelJoints[0].suspension = SuspensionL;
        WheelJoints[1].suspension = SuspensionR;

        //creat rigidbody center of mass
        centerOfMass.localPosition = new Vector2(centerOfMass.transform.localPosition.x, centerOfMass.transform.localPosition.y - CarArgs.centerOfMass);
        GetComponent<Rigidbody2D>().centerOfMass = centerOfMass.transform.localPosition;
        Debug.Log("汽车赋值成功");
    }

    private void LateUpdate()
    {
        // Read in LateUpdate and used by the next FixedUpdate's speed checks.
        speed = GetComponent<Rigidbody2D>().velocity.magnitude;
    }

    /// <summary>
    /// Holds both wheels by enabling both motors at speed 0, which FixedUpdate does when reverse is
    /// pressed while the car is still moving right. Each dust emitter follows its own wheel's
    /// ground contact.
    /// </summary>
    public void BrakingCar()
    {
        WheelJoints[0].useMotor = true;
        WheelJoints[1].useMotor = true;
        motorLeft.motorSpeed = 0;
        motorRight.motorSpeed = 0;
        WheelJoints[0].motor = motorLeft;
        WheelJoints[1].motor = motorRight;
        if (GroundCollision.WheelLIsGrounded)
        {
            emL.enabled = true;
        }
        else
        {
            emL.enabled = false;
        }
        if (GroundCollision.WheelRIsGrounded)
        {
            emR.enabled = true;
        }
        else
        {
            emR.enabled = false;
        }
    }

    /// <summary>
    /// Pitch settings: the target pitch is input times 1.5, kept within 0.8 to 2.8.
    /// </summary>
    float Multiplyer = 1.5f;
    float minP = 0.8f;

    float maxP = 2.8f;
    public void EngineSoundMin()
    {
        // Lowers pitch by 1.4 per second while it is above 0.8, so one step can end slightly below
        // 0.8.
        if (Singleton<Game>.Instance.Sound.CarPitch > minP)
        {
            Singleton<Game>.Instance.Sound.CarPitch -= 1.4f * Time.deltaTime;
        }
    }
    public void EngineSoundMobileRight()
    {
        // The target is Clamp(HoriTemp * 1.5, 0.8, 2.8): 1.5 with the gas button, and 0.8 with the
        // keyboard alone because HoriTemp is then 0. The pitch eases toward it at 3 * deltaTime
        // per step.
        Singleton<Game>.Instance.Sound.CarPitch = Mathf.Lerp(Singleton<Game>.Instance.Sound.CarPitch, Mathf.Clamp(HoriTemp * Multiplyer, minP, maxP), Time.deltaTime * 3);
    }
    public void EngineSoundMobileLeft()
    {
        // Negating HoriTemp lets the brake button's -1 also target pitch 1.5.
        Singleton<Game>.Instance.Sound.CarPitch = Mathf.Lerp(Singleton<Game>.Instance.Sound.CarPitch, Mathf.Clamp(-HoriTemp * Multiplyer, minP, maxP), Time.deltaTime * 3);
    }
}
