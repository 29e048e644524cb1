/*
 * Builds a one-slot ObjectBuffer over a prefab held under an inactive parent, then draws, returns
 * and redraws objects. The buffer list is set while the pool is inactive, so it is in place when
 * the pool turns on. The first draw gives the pooled object at the asked position and the second
 * gives an extra named "CanDestroy". After one frame the pooled object is inactive but alive and
 * is handed out again, while the extra is destroyed.
 */
using UnityEngine;
using Xunit;

public class BufferTests
{
	[Fact]
	public void PoolHandsOutItsObjectsThenExtrasThatDestroyingRemoves()
	{
		Host.Reset();
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		GameObject prefab = new GameObject("Bullet");
		prefab.transform.parent = holder.transform;
		GameObject pool = new GameObject("ObjectBuffer");
		pool.SetActive(false);
		pool.AddComponent<ObjectBuffer>().buffer = new Buffer[] { new Buffer { prefab = prefab, bufferSize = 1 } };
		pool.SetActive(true);

		GameObject first = ObjectBuffer.InstantiateObject(prefab, new Vector3(1, 0, 2), Quaternion.identity);
		Assert.True(first.activeSelf);
		Assert.Equal(new Vector3(1, 0, 2), first.transform.position);
		GameObject extra = ObjectBuffer.InstantiateObject(prefab, Vector3.zero, Quaternion.identity);
		Assert.Equal("CanDestroy", extra.name);

		ObjectBuffer.DestroyBufferObject(first);
		ObjectBuffer.DestroyBufferObject(extra);
		Host.Step(1 / 30f);
		Assert.False(first.activeSelf);
		Assert.True(first != null);
		Assert.True(extra == null);
		Assert.Same(first, ObjectBuffer.InstantiateObject(prefab, Vector3.zero, Quaternion.identity));
	}
}
