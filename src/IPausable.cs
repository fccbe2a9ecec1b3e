/// <summary>
/// Exposes pause state plus Pause and Continue calls, each returning a bool.
/// </summary>
public interface IPausable
{

    bool IsPaused { get; }
    bool Pause();
    bool Continue();
}
