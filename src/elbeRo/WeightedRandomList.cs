using System.Collections.Generic;

namespace elbeRo
{
    /// <summary>
    /// Picks items at random, each with the chance of its weight among the sum of all weights.
    /// </summary>
    public sealed class WeightedRandomList<T> where T : IHasRandomWeight
    {
        private readonly List<T> items;

        public WeightedRandomList(List<T> items)
        {
            this.items = items;
        }

        /// <summary>
        /// The item at the share value (0 to 1) of the summed weights; the default value when no item has weight.
        /// </summary>
        public T GetItem(float value)
        {
            float total = 0;
            for (int i = 0; i < items.Count; i++)
                total += items[i].RandomWeight;

            float target = value * total;
            T last = default(T);
            for (int i = 0; i < items.Count; i++)
            {
                float weight = items[i].RandomWeight;
                if (weight <= 0)
                    continue;
                if (target < weight)
                    return items[i];
                target -= weight;
                last = items[i];
            }
            return last;
        }
    }
}
