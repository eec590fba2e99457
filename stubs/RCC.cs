// Stand-ins for the car-controller asset's RCC_AICarController and RCC_Camera: they hold the
// fields that Playmode sets and don't drive or film anything.
using UnityEngine;

public class RCC_AICarController : MonoBehaviour
{
    public Transform targetChase;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}
