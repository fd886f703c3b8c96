/// <summary>
/// An ObjectPool of ItemData records made by UIItemDataBasedCreatorStrategy, whose Dispose and Free
/// only defer to the base pool, unlike GameObjectPool, which destroys objects.
/// </summary>
public class UIItemObjectPool : ObjectPool<ItemData> {

    private CreatorStrategy<ItemData> _creatorStrategy;

    public UIItemObjectPool(int count) : base(count) {
        _creatorStrategy = new UIItemDataBasedCreatorStrategy();
    }

    protected override CreatorStrategy<ItemData> CreatorStrategy {
        get { return _creatorStrategy; }
    }

    public override void Dispose() {
        base.Dispose();
    }

    public override void Free(ItemData uiItemData) {
        base.Free(uiItemData);
    }
}
