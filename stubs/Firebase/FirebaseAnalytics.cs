// Stand-in for Firebase Analytics (Firebase.Analytics): LogEvent prints what it logs.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine("Firebase event " + name);
    }
}
