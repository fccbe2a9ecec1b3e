/*
 * Audio looping modes: none, a single clip, or variations over a sequence of clips.
 */
namespace elbeRo.Audio
{
    public enum LoopType
    {
        None,
        Clip,
        Sequence,
        SequenceLoopLast,
        SequenceRandomOrder,
        SequenceOnce
    }
}
