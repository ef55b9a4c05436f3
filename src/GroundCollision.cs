using UnityEngine;

/// <summary>
/// On each level's terrain: tracks which parts of the car touch it, and while the level is played
/// sends E_GameLost when the driver's head hits it and E_GameWin when the car enters its finish
/// trigger.
/// </summary>
public class GroundCollision : MonoBehaviour
{
    [HideInInspector]
    public bool WheelLIsGrounded;
    [HideInInspector]
    public bool WheelRIsGrounded;
    [HideInInspector]
    public bool CarIsGrounded;

    void OnCollisionEnter2D(Collision2D collision)
    {
        SetGrounded(collision.collider, true);
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        SetGrounded(collision.collider, false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        NewCarController car = FindObjectOfType<NewCarController>();
        if (MVC.GetModel<GameModel>().IsPlaying && other.transform.root == car.transform.root)
        {
            MVC.SendEvent(Consts.E_GameWin);
        }
    }

    void SetGrounded(Collider2D part, bool grounded)
    {
        NewCarController car = FindObjectOfType<NewCarController>();
        if (part == car.wheelAttribute[0])
        {
            WheelLIsGrounded = grounded;
        }
        else if (part == car.wheelAttribute[1])
        {
            WheelRIsGrounded = grounded;
        }
        else
        {
            CarIsGrounded = grounded;
            if (grounded && part.name == "Head" && MVC.GetModel<GameModel>().IsPlaying)
            {
                MVC.SendEvent(Consts.E_GameLost);
            }
        }
    }
}
