/// <summary>
/// The four worlds of eleven levels each, and the black hole.
/// </summary>
public enum Universe
{
    First,
    Second,
    Third,
    Fourth,
    BlackHole
}
