using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarInput : MonoBehaviour
{
    [HideInInspector]
    public NewCarController carController;

    //控车
    IEnumerator Start()
    {
        // Finds the car controller 0.3 s after start; Car() finds it for input that comes earlier.
        yield return new WaitForSeconds(0.3f);
        carController = FindObjectOfType<NewCarController>();
    }
    public void Gas()
    {
        Car().IsGasDownOn();
    }

    public void Brake()
    {
        Car().IsBrakeDownOn();
    }

    public void ReleaseGas()
    {
        Car().IsGasDownOff();
    }

    public void ReleaseBrake()
    {
        Car().IsBrakeDownOff();
    }

    // The car is looked up again while it is not found yet or after a revival destroyed it.
    NewCarController Car()
    {
        if (carController == null)
        {
            carController = FindObjectOfType<NewCarController>();
        }
        return carController;
    }
}
