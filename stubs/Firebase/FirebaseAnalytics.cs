// Stand-in for Firebase Analytics: each event is written to the log.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { Debug.Log("Analytics " + name); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { Debug.Log("Analytics " + name + " " + parameterName + " " + parameterValue); }
    }
}
