/// <summary>
/// Calendar repeat units, each a distinct power of two from 2 to 2048; None is 0.
/// </summary>
public enum PushRepeatType
{
	None = 0,
	Era = 2,
	Year = 4,
	Month = 8,
	Day = 16,
	Hour = 32,
	Minute = 64,
	Second = 128,
	Week = 256,
	Weekday = 512,
	WeekdayOrdinal = 1024,
	Quarter = 2048
}
