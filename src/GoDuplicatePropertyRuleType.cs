/// <summary>
/// Rule options: none, remove the running property, or skip adding the current one.
/// </summary>
public enum GoDuplicatePropertyRuleType
{
    None,
    RemoveRunningProperty,
    DontAddCurrentProperty
}
