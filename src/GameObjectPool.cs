/*
 * An ObjectPool of GameObjects created from one prefab by PrefabBasedCreatorStrategy. GameObjects
 * are destroyed both when freed and when the pool is disposed.
 */
using UnityEngine;

public class GameObjectPool : ObjectPool<GameObject>
{
	private readonly CreatorStrategy<GameObject> _creatorStrategy;

	public GameObjectPool(GameObject prefab, int count) : base(count)
	{
		_creatorStrategy = new PrefabBasedCreatorStrategy(prefab);
	}

	protected override CreatorStrategy<GameObject> CreatorStrategy
	{
		get { return _creatorStrategy; }
	}

	public override void Dispose()
	{
		// Objects are destroyed before base.Dispose, while the base collection still lists them.
		foreach (var item in Objects)
		{
			Object.Destroy(item);
		}
		base.Dispose();
	}

	public override void Free(GameObject go)
	{
		// Base bookkeeping runs first, and only then is the GameObject destroyed, so the base
		// class sees a live object.
		base.Free(go);
		Object.Destroy(go);
	}
}
