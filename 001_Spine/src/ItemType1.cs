/// <summary>
/// Store item shown with a title and a description.
/// </summary>
public class ItemType1 : BaseItem
{
	public string mTitle;
	public string mDescription;
}
