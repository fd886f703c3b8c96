/*
 * A pool factory that instantiates a prefab and names each copy with a running counter, so the
 * first copy is named "1".
 */
using UnityEngine;

public class PrefabBasedCreatorStrategy : CreatorStrategy<GameObject>
{
	private readonly GameObject _prefab;
	private int _index;
	public PrefabBasedCreatorStrategy(GameObject prefab)
	{
		_index = 0;
		_prefab = prefab;
	}

	public override GameObject Create()
	{
		var item = Object.Instantiate(_prefab);
		item.name = GetName();
		return item;
	}

	public override void Reset()
	{
		// Restarting the count means names created after a reset repeat earlier ones.
		_index = 0;
	}

	private string GetName()
	{
		// Incremented before formatting, so numbering starts at 1.
		_index++;
		return _index.ToString();
	}
}
