// Stand-in for the Android device and the game's Java activity that Plugin calls. It prints
// each call; Call<T> answers what the host set in Host.ActivityAnswers for the function, and a
// function with no answer fails as a missing Java method does.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // The activity's methods take the function's name, then its arguments as strings.
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Activity: " + methodName + " " + string.Join(" ", args.Select(a => a is string[] ? "[" + string.Join(", ", (string[])a) + "]" : a)));
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Call(methodName, args);
            object answer;
            if (!Host.ActivityAnswers.TryGetValue((string)args[0], out answer))
            {
                throw new Exception("java.lang.NoSuchMethodError: " + args[0]);
            }
            return (ReturnType)answer;
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
            {
                throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
            }
            return (FieldType)(object)new AndroidJavaObject();
        }
    }
}
