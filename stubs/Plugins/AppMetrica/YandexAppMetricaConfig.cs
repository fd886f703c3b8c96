// Stand-in for the analytics SDK's config type: empty, only named by a delegate.
/// <summary>
/// Analytics configuration; holds nothing in this stand-in.
/// </summary>
public class YandexAppMetricaConfig { }
