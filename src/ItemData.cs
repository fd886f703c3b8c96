/// <summary>
/// A plain pooled UI item: its name and one-based index.
/// </summary>
public class ItemData
{
    public string name;
    public int Index;
}
