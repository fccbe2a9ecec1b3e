/// <summary>
/// An item record with an id, name, description and stackable flag.
/// </summary>
public interface IItem
{

	int      Id          { get; set; }
	string   Name        { get; set; }
	string   Description { get; set; }
	bool     Stackable   { get; set; }

}
