using UnityEngine;

namespace elbeRo.Database
{
    /// <summary>
    /// A non-generic base class of asset database.
    /// </summary>
    public class AbstractDatabase : ScriptableObject
    {
    }
}
