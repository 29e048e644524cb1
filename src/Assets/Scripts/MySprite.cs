/*
 * Builds a flat, upward-facing quad mesh in the XZ plane, textured with a named sprite from an
 * atlas, and scales the object to the sprite's aspect ratio. In the editor it rebuilds every
 * frame, so edits show at once. In play mode it builds in Start and then removes this component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MySprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
	
	void Start ()
	{
		if(!Application.isPlaying)
		{
			ChangeSprite();
		}
		else
		{
			ChangeSprite();
			Destroy(this);
		}
	}
	
	void ChangeSprite()
	{
		UIAtlas.Sprite sprite = null;
		if(atlas != null)
		{
			sprite = atlas.GetSprite(spriteName);
		}
		
		if(sprite != null)
		{
			Mesh mesh = new Mesh();
			gameObject.GetComponent<MeshFilter>().mesh = mesh;
			
			Vector2[] uv = new Vector2[4];
			Vector3[] v = new Vector3[4];
			
			// Two triangles, 0-1-2 and 1-3-2, cover the quad, whose corner vertices sit at x and z
			// of plus or minus 1.
			int[] triangles = new int[6];
			triangles[0] = 0;
			triangles[1] = 1;
			triangles[2] = 2;
			triangles[3] = 1;
			triangles[4] = 3;
			triangles[5] = 2;
			
			Vector3[] normals = new Vector3[4];
			
			v[0] = new Vector3(-1, 0, 1);
				
			v[1] = new Vector3(1, 0, 1);
				
			v[2] = new Vector3(-1, 0, -1);
				
			v[3] = new Vector3(1, 0, -1);
				
			normals[0] = Vector3.up;
			normals[1] = Vector3.up;
			normals[2] = Vector3.up;
			normals[3] = Vector3.up;
				
			// The inner rect goes into the UVs as it is. Its pixel conversion is used only for the
			// scale below.
			Rect inner = sprite.inner;
			Rect newUV = NGUIMath.ConvertToPixels(inner, renderer.sharedMaterial.mainTexture.width,
				renderer.sharedMaterial.mainTexture.height, true);
				
			uv[2] = new Vector2(inner.x, inner.y);
			uv[3] = new Vector2(inner.width + inner.x, inner.y);
				
			uv[0] = new Vector2(inner.x, inner.height + inner.y);
			uv[1] = new Vector2(inner.width + inner.x , inner.height + inner.y);
			
			mesh.vertices = v;
			mesh.uv = uv;
			mesh.normals = normals;
			mesh.triangles = triangles;
			// The width becomes 0.9 times the pixel width divided by the pixel height. For
			// example, a 64 by 32 sprite gives an x scale of 1.8 and a z scale of 0.9.
			transform.localScale = new Vector3(newUV.width/newUV.height*0.9f, 1, 0.9f);
		}
	}
	
	void Update ()
	{
		ChangeSprite();
	}
}
