// Plain stand-in for the Unity engine (which can't run here): Unity Analytics, whose events are printed.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0
    }

    public static class Analytics
    {
        /// <summary>Prints "Analytics: name {k=v, ...}".</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            StringBuilder sb = new StringBuilder("Analytics: ").Append(customEventName).Append(" {");
            if (eventData != null)
            {
                bool first = true;
                foreach (KeyValuePair<string, object> pair in eventData)
                {
                    if (!first)
                        sb.Append(", ");
                    first = false;
                    sb.Append(pair.Key).Append('=').Append(Debug.Format(pair.Value));
                }
            }
            sb.Append('}');
            System.Console.WriteLine(sb.ToString());
            return AnalyticsResult.Ok;
        }
    }
}
