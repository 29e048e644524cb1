/*
 * Pools GameObjects per prefab. Each Buffer pre-creates bufferSize inactive copies under a parent
 * named after the prefab, and ObjectBuffer maps each prefab to its Buffer through a static
 * hashtable built in Awake. InstantiateObject takes the next inactive copy, positions it and
 * activates it; when every pooled copy is active, it makes an extra copy named CanDestroy.
 * DestroyBufferObject destroys those extras and only deactivates pooled ones. Awake must therefore
 * run before any static call.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Buffer
{
	public GameObject prefab;
	public int bufferSize;
	GameObject[] objects;
	int index = 0;
	
	[HideInInspector]
	public GameObject obj;
	[HideInInspector]
	public GameObject objParent;
	
	
	public void Init()
	{
		objects = new GameObject[bufferSize];
		
		objParent = new GameObject(prefab.name);
		objParent.tag = prefab.tag;
		
		for (int i = 0; i < bufferSize; i ++)
		{
			objects[i] = Object.Instantiate(prefab) as GameObject;
			
			objects[i].transform.parent = objParent.transform;
			objects[i].SetActive(false);
		}
	}
	
	public GameObject GetGameObject()
	{
		// Scans at most bufferSize slots from the rotating index, wrapping around. For example,
		// with size 3 and index 2, slots 2, 0 and 1 are tried.
		for (int i = 0; i < bufferSize; i ++)
		{
			obj = objects[index];
			
			if(!obj.activeSelf)
			{
				break;
			}
			
			index = (index + 1)%bufferSize;
		}
		
		// If obj is still active, no free slot was found, because the loop leaves obj at the last
		// slot it tried.
		if(obj.activeSelf)
		{
			// The overflow copy is not stored in the array, so only its name marks it for
			// destruction on release.
			obj = Object.Instantiate(prefab) as GameObject;
			obj.SetActive(false);
			obj.name = "CanDestroy";
			obj.transform.parent = objParent.transform;
			return obj;
		}
		else
		{
			// Advancing past the returned slot makes the next search start after it.
			index = (index + 1)%bufferSize;
			return obj;
		}
	}
}

public class ObjectBuffer : MonoBehaviour
{
	static ObjectBuffer objectBuffer;
	public Buffer[] buffer;
	static Transform thisTransform;
	static Hashtable hash = new Hashtable();
	
	void Awake()
	{
		objectBuffer = this;
		
		thisTransform = transform;
		
		// Rebuilt here so the static table holds only this instance's prefabs. A prefab listed
		// twice makes Add throw.
		hash = new Hashtable();
		
		for (int i = 0; i < buffer.Length; i ++)
		{
			//初始化
			buffer[i].Init();
			
			//归属脚本
			buffer[i].objParent.transform.parent = thisTransform;
			
			
			
			//加入哈希表
			hash.Add(buffer[i].prefab,i);
		}
	}
	
	public static GameObject InstantiateObject(GameObject objectIndex, Vector3 pos, Quaternion mRotation)
	{
		GameObject obj = null;
		
		if(hash.ContainsKey(objectIndex))
		{
			//获取对象
			obj = objectBuffer.buffer[(int)hash[objectIndex]].GetGameObject();
			
			//设置坐标和方向
			obj.transform.position = pos;
			obj.transform.rotation = mRotation;
			
			//显示对象
			obj.SetActive(true);
		}
		else
		{
			print(objectIndex+" is null");
		}
		
		return obj;
	}
	
	public static void DestroyBufferObject(GameObject obj)
	{
		if(obj.name == "CanDestroy")
		{
			Destroy(obj);
		}
		else
		{	
			obj.SetActive(false);	
		}
	}
}
