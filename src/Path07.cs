/*
 * Backs toward the camera at 9 units per second, net −3 after the base drift, until it is below
 * 30% of the screen height. It then waits 2 s with the shared static IsLookAt set, and finally
 * resets its first child's rotation and flies forward at Speed.
 */
using UnityEngine;

public class Path07 : PlanePath {
    float waitTime;
    bool IsBack;
    float Speed = 6;
    public override void Update()
    {

        base.Update();
        if (Camera.main.WorldToScreenPoint(thisTransform.position).y >= Screen.height * 0.3f && !IsBack)
        {
            thisTransform.Translate(Vector3.back * Time.deltaTime * 9, Space.World);
        }
        else
        {
            waitTime += Time.deltaTime; 
            if (waitTime >= 2f)
            {
                // IsBack stops the backing branch from running again once the plane is leaving.
                IsBack = true;
                thisTransform.GetChild(0).rotation = Quaternion.identity;
                thisTransform.Translate(Vector3.forward * Time.deltaTime * Speed, Space.World);
            }
            else
            {
                IsLookAt = true;
            }
        }
    }
}
