/// <summary>
/// A factory for ItemData records: each Create bumps a counter and stores it both as the name text
/// and as Index, starting at "1"/1, and Reset restarts numbering.
/// </summary>
public class UIItemDataBasedCreatorStrategy : CreatorStrategy<ItemData>
{
	private int _index;

	public UIItemDataBasedCreatorStrategy()
	{
		_index = 0;
	}

	public override ItemData Create()
	{
		_index++;
		return new ItemData
		{
			name = GetName(),
			Index = _index
		};
	}

	public override void Reset()
	{
		_index = 0;
	}

	private string GetName()
	{
		return _index.ToString();
	}
}
