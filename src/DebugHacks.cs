/// <summary>
/// A global flag read through disableTrainers; it starts as false.
/// </summary>
public static class DebugHacks
{
	public static bool disableTrainers { get; set; }
}
