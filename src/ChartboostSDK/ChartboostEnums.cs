#if UNITY_ANDROID || UNITY_IPHONE
namespace ChartboostSDK
{

	public enum  CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}

	public enum CBClickError
	{
		UriInvalid      = 0,
		UriUnrecognized = 1,
		AgeGateFailure  = 2,
		Internal        = 3,
	}
	
	public enum CBLevelType
	{
		/** 1 */
		HIGHEST_LEVEL_REACHED = 1,
		/** 2 */
		CURRENT_AREA = 2,
		/** 3 */
		CHARACTER_LEVEL = 3,
		/** 4 */
		OTHER_SEQUENTIAL = 4,
		/** 5 */
		OTHER_NONSEQUENTIAL = 5
	}

}

#endif
