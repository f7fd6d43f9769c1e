// Stand-in for the vehicle asset's controllers: they hold the inputs the car UI sets.
using UnityEngine;

public class AxisCarController : MonoBehaviour
{
    public float steerInputN, throttleInputN, brakeInputN;
}

public class CarCamerasController : MonoBehaviour
{
    public bool cam;
}
