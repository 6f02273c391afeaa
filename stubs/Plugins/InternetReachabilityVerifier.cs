// Stand-in for the InternetReachabilityVerifier plugin: reports the status that the host's part sets.
public class InternetReachabilityVerifier
{
	public enum Status { Offline, NetVerified }

	public static InternetReachabilityVerifier Instance = new InternetReachabilityVerifier();

	public Status status = Status.Offline;
}
