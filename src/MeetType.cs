/// <summary>
/// Two values, Sun and UFO, numbered 0 and 1 by default.
/// </summary>
internal enum MeetType
{
    Sun,
    UFO
}
