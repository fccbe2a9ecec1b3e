/// <summary>
/// Gesture recognizer states; failure and ending share the single FailedOrEnded value.
/// </summary>
public enum TKGestureRecognizerState
{
    Possible,
    Began,
    FailedOrEnded,
    RecognizedAndStillRecognizing,
    Recognized
}
