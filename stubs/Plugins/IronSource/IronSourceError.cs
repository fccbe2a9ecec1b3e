// Stands in for the IronSource ads SDK (not in the tree): IronSourceError, the code and description of a failure.
public class IronSourceError
{
	readonly int code;
	readonly string description;

	public IronSourceError(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public override string ToString() { return code + " : " + description; }
}
