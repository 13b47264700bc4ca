/// <summary>
/// Ad network queue type.
/// </summary>
public enum AdNetworkQueueType
{
    /// <summary>
    /// Values start at 1; 0 is not a member.
    /// </summary>
    RoundRobin = 1,
    Priority = 2
}
