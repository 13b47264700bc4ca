/// <summary>
/// Platform.
/// </summary>
public enum Platform {
	/// <summary>
	/// Values start at 41 and are not zero-based; code comparing them must use these numbers.
	/// </summary>
	Google = 41,
	Apple = 42,
	Amazon =43
}
