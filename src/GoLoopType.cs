/// <summary>
/// determines a loop type. Loops only apply to iTweens and Tasks. They do not apply to child
/// tweeners or Timelines. For loops that include children use a Timeline.
/// </summary>
public enum GoLoopType
{
    /// <summary>
    /// RestartFromBeginning is 0, so it is the default loop type.
    /// </summary>
    RestartFromBeginning,
    PingPong
}
