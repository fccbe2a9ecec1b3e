namespace AssetBundles
{
    using System.Collections;

    /// <summary>
    /// Base class for asset bundle load operations that can be
    /// yielded in a coroutine until they are done.
    /// </summary>
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public abstract bool Update();

        public abstract bool IsDone();

        protected AssetBundleLoadOperation()
        {
        }

        public object Current
        {
            get { return null; }
        }

        /// <summary>
        /// A coroutine keeps waiting while the operation is not done; Current is always null, so
        /// each wait lasts one frame.
        /// </summary>
        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        }
    }
}
