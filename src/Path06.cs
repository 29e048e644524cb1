/*
 * Slides toward x = 0 at 15 units per second and descends at 5 per second while above height 68.
 * It adds 3 units per second forward whenever it is less than 35 ahead of the control's z, and
 * rocks its roll between −15° and 15°. After 30 s it flies off forward at 20 units per second.
 */
using UnityEngine;

public class Path06 : PlanePath {
    public bool right = true;
    float a = 15;
    public override void Update()
    {

        base.Update();
        a += Time.deltaTime * 8;
        // With right set, only positions with x > 0 are corrected; with it cleared, only positions
        // with x < 0.
        if(right)
        {
            if (thisTransform.position.x > 0)
            {
                thisTransform.Translate(Vector3.left * Time.deltaTime * 15, Space.World);
            }
        }
        else if (thisTransform.position.x < 0)
        {
            thisTransform.Translate(Vector3.right * Time.deltaTime * 15, Space.World);
        }
        ////飞机高空
        if (thisTransform.position.y > 68)
        {
            thisTransform.Translate(Vector3.down * Time.deltaTime * 5, Space.World);
        }
        ////飞机接近屏幕
        if (thisTransform.position.z < UIManager.UIManagerScript.control.position.z + 35)
        {
            thisTransform.Translate(Vector3.forward * Time.deltaTime * 3, Space.World);
        }
        thisTransform.rotation = Quaternion.Euler(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, Mathf.PingPong(a,30) - 15);
        if (t > 30)
        {
            thisTransform.Translate(thisTransform.forward * Time.deltaTime * 20, Space.World);
        }
    }
}
