/// <summary>
/// Native ad types; the single member has code 27.
/// </summary>
public enum NativeAds{
	ADMOBNATIVEAD=27
}
