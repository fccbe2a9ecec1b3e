/// <summary>
/// Used to filter the logging output
/// </summary>
public enum GoLogLevel
{
    /// <summary>
    /// Values run 0 to 3 in declared order, and None is the default.
    /// </summary>
    None,
    Info,
    Warn,
    Error
}
