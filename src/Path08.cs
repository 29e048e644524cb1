/*
 * Moves back along world z at PlaneSpeed against the base +6 drift; e.g. 10 gives −4 per second.
 */
using UnityEngine;

public class Path08 : PlanePath {
    public int PlaneSpeed;
    public override void Update()
    {

        base.Update();
        thisTransform.Translate(Vector3.back * Time.deltaTime * PlaneSpeed, Space.World);
    }
}
