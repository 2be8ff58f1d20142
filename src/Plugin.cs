/*
 * Routes calls from Unity C# to named Java methods on the current Android activity. Every argument
 * is turned into a string before it crosses the bridge. Each public CallFunction goes through a
 * fixed dispatcher method on the activity, passing the target function name and a string array.
 * For a typed result, the C# return type picks which dispatcher is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Plugin
{
    //--------功能函数 第一个参数为函数名 后面是参数--------------
    static void U3dNdCallFunction(string methodName, params object[] args)
    {
        // The UnityPlayer class and its currentActivity are looked up again on every call and
        // disposed when the using blocks end, so no Java reference is kept between calls.
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // The params array is forwarded as is, so the Java method receives exactly the values
            // the caller passed after methodName, such as a function name followed by a string
            // array.
            obj_Activity.Call(methodName, args);
        }
    }

    static T U3dNdCallFunction<T>(params object[] args)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // The Java method name comes from T, so an unsupported T throws in getFunctionByType
            // before any Java call is made.
            return obj_Activity.Call<T>(getFunctionByType(typeof(T)), args);
        }
    }

    private static string getFunctionByType(Type type)
    {
        // Only these six return types have a dispatcher name. Int64 and double, for example, fall
        // through to the exception.
        if (type == typeof(bool))
        {
            return "CallFunctionReturnBool";
        }
        else if (type == typeof(sbyte))
        {
            return "CallFunctionReturnInt8";
        }
        else if (type == typeof(Int16))
        {
            return "CallFunctionReturnInt16";
        }
        else if (type == typeof(int))
        {
            return "CallFunctionReturnInt32";
        }
        else if(type == typeof(float))
        {
            return "CallFunctionReturnFloat";
        }
        else if(type == typeof(string))
        {
            return "CallFunctionReturnString";
        }
        else
        {
            throw new Exception("不能识别的返回类型 " + type.ToString());
        }
    }

    static string[] GetStringsByObjects(params object[] args)
    {
        List<string> list = new List<string>();

        for (int i = 0; i < args.Length; ++i)
        {
            if (args[i] is bool)
            {
                // A bool is written as lowercase true or false rather than the True or False that
                // bool.ToString gives.
                list.Add((bool)args[i] ? "true" : "false");
            }
            else
            {
                // A null element throws here, because ToString is called on it.
                list.Add(args[i].ToString());
            }
        }

        return list.ToArray();
    }

    static int[] GetTypesByObjects(params object[] args)
    {
        List<int> list = new List<int>();

        for (int i = 0; i < args.Length; ++i)
        {
            if (args[i] is bool)
            {
                list.Add(0);
            }
            else if (args[i] is sbyte)
            {
                list.Add(1);
            }
            else if (args[i] is Int16)
            {
                list.Add(2);
            }
            else if (args[i] is int)
            {
                list.Add(3);
            }
            else if (args[i] is Int64)
            {
                list.Add(4);
            }
            else if (args[i] is float)
            {
                list.Add(5);
            }
            else if (args[i] is double)
            {
                list.Add(6);
            }
            else if (args[i] is string)
            {
                list.Add(7);
            }
            else
            {
                throw new Exception(string.Format("不支持此类型  {0}", args[i].GetType().ToString()));
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// 执行Android函数（无返回值）
    /// </summary>
    /// <param name="function">函数名</param>
    /// <param name="args">参数列表</param>
    public static void CallFunction(string function, params object[] args)
    {
        // For example, CallFunction("Foo", 3, true) calls the activity's CallFunctionNoReturn with
        // "Foo" and the array {"3", "true"}.
        U3dNdCallFunction("CallFunctionNoReturn", function, GetStringsByObjects(args));
    }

    /// <summary>
    /// 执行Android函数
    /// </summary>
    /// <typeparam name="T">返回值类型 string, int, float, bool, sbyte, Int16</typeparam>
    /// <param name="function">函数名</param>
    /// <param name="args">参数列表</param>
    public static T CallFunction<T>(string function, params object[] args)
    {
        // For example, CallFunction<int>("Bar") calls CallFunctionReturnInt32 with "Bar" and an
        // empty string array, and returns the Java int.
        return U3dNdCallFunction<T>(function, GetStringsByObjects(args));
    }
}
