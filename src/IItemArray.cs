/// <summary>
/// An item collection queried by id or by item; add and remove use a count of one by default.
/// </summary>
public interface IItemArray
{

	IItem GetItem(int id);

	bool Contains(int id);
	bool Contains(IItem item);

	bool AddItem   (IItem item, int count = 1);
	bool RemoveItem(IItem item, int count = 1);

	void Clear();

	int Count(IItem item);
	int Count(int id);
}
