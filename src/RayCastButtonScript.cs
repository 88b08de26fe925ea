/*
 * Sets the isKinematic flag of this object's Rigidbody: true in TurnOffDetection, false in
 * TurnOnDetection.
 */
using UnityEngine;

public class RayCastButtonScript : MonoBehaviour
{
    public void TurnOffDetection()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public void TurnOnDetection()
    {
        GetComponent<Rigidbody>().isKinematic = false;
    }
}
