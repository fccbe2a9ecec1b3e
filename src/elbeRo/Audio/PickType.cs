/*
 * Pick modes for choosing items: disabled, sequence, random, RandomNotTwice, or looping from the
 * first.
 */
namespace elbeRo.Audio
{
    public enum PickType
    {
        Disabled,
        Sequence,
        Random,
        RandomNotTwice,
        LoopStartingWithFirst
    }
}
