/// <summary>
/// Names of analytics events sent with key-value data through ST_AnalyticManager.
/// </summary>
public enum EventName {
	DailyChalangeRestore
}
