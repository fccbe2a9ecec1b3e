/*
 * Exposes the runtime Type of the assets a collection holds.
 */
using System;

namespace elbeRo.Database
{
    public interface IGenericCollection
    {
        Type AssetType { get; }
    }
}
