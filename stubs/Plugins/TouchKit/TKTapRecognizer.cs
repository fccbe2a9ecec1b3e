// Stands in for the TouchKit plugin (not in the tree): the tap recognizer, which the developer console names in a
// field it never sets.
public class TKTapRecognizer
{
}
