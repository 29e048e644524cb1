/*
 * Flies forward at moveSpeed. Between rotateTime and endTime it rolls and turns left with pitch
 * held at zero, then flies straight.
 */
using UnityEngine;

public class Path02 : PlanePath {
	public float ZRotateSpeed = 10;
	public float YRotateSpeed = 55;
	
	public float rotateTime = 3;
	public float endTime = 7;
	
	public override void Update ()
	{
		base.Update();
        thisTransform.Translate(thisTransform.forward * Time.deltaTime * moveSpeed, Space.World);
		
		if(t > endTime)
		{
			return;
		}
		
		if(t > rotateTime)
		{
			thisTransform.Rotate(thisTransform.forward * Time.deltaTime * ZRotateSpeed,Space.World);
			// The default 55° per second over the 4 s window gives about 220° of turn.
			thisTransform.Rotate(-thisTransform.up * Time.deltaTime * YRotateSpeed,Space.World);
			thisTransform.eulerAngles = new Vector3(0,thisTransform.eulerAngles.y,thisTransform.eulerAngles.z);
		}

	}
}
