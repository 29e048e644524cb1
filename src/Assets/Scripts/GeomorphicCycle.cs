/*
 * Extends a level by spawning terrain segments as children of this object, stacked along local Z
 * by a running length. The ordered cycle1 list is used once, in sequence. After that, segments
 * come at random from cycle2; if cycle2 is empty, the move speed of the controller that UIManager
 * holds is set to zero.
 */
using UnityEngine;

[System.Serializable]
public class Cycle
{
	public Transform obj;
	public float length;
}

public class GeomorphicCycle : MonoBehaviour
{
	public Cycle[] cycle1;
	public Cycle[] cycle2;
	
	public float currentLength = 0;
	
	int cycle1Index;
	int cycle2Index;
	Transform gameObj;
	
	void TriggerEnter()
	{
		if(cycle1Index < cycle1.Length)
		{
			// The length is added before placing, so each segment sits at the running total
			// including itself. For example, lengths 10 and 20 put the first two segments at z 10
			// and z 30.
			currentLength += cycle1[cycle1Index].length;
			
			gameObj = Instantiate(cycle1[cycle1Index].obj) as Transform;
			gameObj.parent = transform;
			gameObj.localPosition = new Vector3(0,0,currentLength);
			gameObj.localScale = Vector3.one;
			
			cycle1Index ++;
		}
		else if(cycle2.Length == 0)
		{
			UIManager.UIManagerScript.controlScript.moveSpeed = 0;
		}
		else
		{
			cycle2Index = Random.Range(0,cycle2.Length);
		
			currentLength += cycle2[cycle2Index].length;
		
			gameObj = Instantiate(cycle2[cycle2Index].obj) as Transform;
			gameObj.parent = transform;
			gameObj.localPosition = new Vector3(0,0,currentLength);
			gameObj.localScale = Vector3.one;
		}
	}
}
