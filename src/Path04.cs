/*
 * Flies forward. For 1.3 s after rotateTime it speeds up by 5 while pitching and rolling, then
 * eases level toward heading YAngle at normal speed.
 */
using UnityEngine;

public class Path04 : PlanePath {
	public float XRotateSpeed = -200;
	public float ZRotateSpeed = 80;
    /// <summary>
    /// Starts at 0, so the first frame moves only by the base drift.
    /// </summary>
    float curMoveSpeed;
	
	public float rotateTime = 6.3f;
    public float YAngle = 190;
	
	public override void Update ()
	{
		
		base.Update();
        thisTransform.Translate(thisTransform.forward * Time.deltaTime * curMoveSpeed, Space.World);
		
		if(t > rotateTime && t < rotateTime+1.3f)
		{
            curMoveSpeed = moveSpeed + 5;
			// The default −200° per second over 1.3 s gives about 260° of pitch.
			thisTransform.Rotate(thisTransform.right * Time.deltaTime * XRotateSpeed,Space.World);
            thisTransform.Rotate(-thisTransform.forward * Time.deltaTime * ZRotateSpeed, Space.World);
		}
        else if (t > rotateTime + 1.3f)
        {
            curMoveSpeed = moveSpeed;
            thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, Quaternion.Euler(0, YAngle, 0),Time.deltaTime * 4);
        }
        else
        {
            curMoveSpeed = moveSpeed;
        }
		

	}
}
