/// <summary>
/// Declares the callback type that receives an updated metrics configuration object.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
