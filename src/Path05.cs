/*
 * Rolls while flying forward until waitTime, then rocks its roll between −25° and 25° instead.
 * From waitTime + 2 s it also flies forward at moveSpeed + 8.
 */
using UnityEngine;

public class Path05 : PlanePath {
	public float rotateSpeed;
    public float waitTime = 6.3f;
    /// <summary>
    /// Starting at 25 makes PingPong(a, 50) − 25 begin at 0° roll; at 15 per second, one full rock
    /// takes about 6.7 s.
    /// </summary>
    float a = 25;
    public override void Update()
    {

        base.Update();
        if (t < waitTime)
        {
            thisTransform.Translate(thisTransform.forward * Time.deltaTime * moveSpeed, Space.World);
            thisTransform.Rotate(thisTransform.forward * Time.deltaTime * rotateSpeed, Space.World);
        }
        else//驼峰
        {
            a += Time.deltaTime * 15;
            thisTransform.rotation = Quaternion.Euler(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, Mathf.PingPong(a, 50) - 25);
        }

        if (t > waitTime + 2f)//正常速度飞行
        {
            thisTransform.Translate(thisTransform.forward * Time.deltaTime * (moveSpeed + 8), Space.World);
            thisTransform.Rotate(thisTransform.forward * Time.deltaTime * rotateSpeed, Space.World);
        }
    }
}
