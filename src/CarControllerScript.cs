/*
 * Unity behaviour whose Start and Update callbacks are empty, so it adds no per-frame work.
 */
using UnityEngine;

public class CarControllerScript : MonoBehaviour
{
    
    void Start()
    {
       
    }

    
    void Update()
    {
       
    }
}
