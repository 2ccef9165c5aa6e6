// Stand-in for the analytics service client: prints what it would send.
using System;

public class AnalyticsClient
{
    public static readonly AnalyticsClient Instance = new AnalyticsClient();

    public void setAnalyticValue(string category, string key, object value)
    {
        Console.WriteLine("Analytics " + category + "/" + key + " = " + value);
    }
}
