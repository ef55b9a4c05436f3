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
        // Finds the car controller 0.3 s after start; the input handlers below need it to be set.
        yield return new WaitForSeconds(0.3f);
        carController = FindObjectOfType<NewCarController>();
    }
    public void Gas()
    {
        carController.IsGasDownOn();
    }

    public void Brake()
    {
        carController.IsBrakeDownOn();
    }

    public void ReleaseGas()
    {
        carController.IsGasDownOff();
    }

    public void ReleaseBrake()
    {
        carController.IsBrakeDownOff();
    }
}
