// Stand-in for the Android side of the ad SDK (UnityEngine.AndroidJavaClass / AndroidJavaObject): the activity
// prints each call it gets; it shows no ad and grants nothing. The SDK's answers come from the host (SendMessage).
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Android: " + methodName + "(" + string.Join(", ", args.Select(Show)) + ")");
        }

        // UChannel answers the channel the host set; any other answer is the type's default
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            if (methodName == "UChannel" && Engine.androidChannel is T channel)
            {
                return channel;
            }
            return default(T);
        }

        public override string ToString()
        {
            return "currentActivity";
        }

        static string Show(object arg)
        {
            return arg is string[] list ? "[" + string.Join(", ", list) + "]" : arg.ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject, IDisposable
    {
        static AndroidJavaObject currentActivity = new AndroidJavaObject();
        string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && currentActivity is T activity)
            {
                return activity;
            }
            return default(T);
        }

        public void Dispose()
        {
        }
    }
}
