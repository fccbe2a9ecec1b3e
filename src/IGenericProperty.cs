/// <summary>
/// Defines a class containing a generic property. This generic property is usefull for
/// tweening purposes
/// </summary>
public interface IGenericProperty
{
    /// <summary>
    /// Read-only through this interface. Each implementer supplies the name.
    /// </summary>
    string propertyName { get; }
}
