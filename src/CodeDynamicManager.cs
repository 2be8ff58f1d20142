/*
 * Picks the assembly that holds game logic and calls methods in it by name through reflection. The
 * assembly is either the one built into the app or one loaded at runtime from a compressed or raw
 * file. LoadGameAssembly must run before CallMethodStatic, which looks up types only in
 * CodeAssembly, while CallMethod uses the given object's own type. The file also holds data
 * objects for streaming-asset loads and for an address request that reports platform, channel,
 * version and package name.
 */
using System;
using UnityEngine;
using System.Reflection;
using Commons.Util;

/// <summary>
/// 玩家脚本管理
/// </summary>
public class CodeDynamicManager : Commons.Util.Singleton<CodeDynamicManager>
{
    public string AssemblyName = "Game";
    public string AssemblyFile = string.Empty;

    public Assembly CodeAssembly { get; private set; }

    /// <summary>
    /// Starts from the assembly that contains this class and replaces it only when config is
    /// enabled and RuntimeConfig asks for a dynamic assembly.
    /// </summary>
    public void LoadGameAssembly()
    {
        var logicAssembly = GetType().Assembly;
        if (RuntimeUtil.EnableConfig && RuntimeConfig.UseDynamicAssembly)
        {
            try
            {
                var data = FileUtil.GetFileBuffer(AssemblyFile);
                try
                {
                    // The file is first treated as compressed, and if decompressing or loading
                    // fails, the same bytes are loaded as a plain assembly image.
                    logicAssembly = Assembly.Load(ZipUtil.Decompress(data, string.Empty));
                }
                catch (Exception e)
                {
                    RuntimeUtil.LogError("Load Error : {0}", e.ToString());
                    try
                    {
                        logicAssembly = Assembly.Load(data);
                    }
                    catch (Exception e2)
                    {
                        RuntimeUtil.LogError("Load Error : {0}", e2.ToString());
                    }
                }

            }
            catch (Exception e)
            {
                RuntimeUtil.LogError("Load Error : {0}", e.ToString());
            }
        }
        // A failed read or a failed load leaves the built-in assembly here, so CodeAssembly is
        // never null after this method has run.
        CodeAssembly = logicAssembly;
    }

    /// <summary>
    /// With a null obj only the caller's message is logged; otherwise the class name and field are
    /// prefixed, plus the GameObject name for components.
    /// </summary>
    public void LogError(object obj, FieldInfo field, string format, params object[] args)
    {
        if (obj == null)
        {
            RuntimeUtil.LogError(format, args);
        }
        else if (obj.GetType().IsSubclassOf(typeof(Component)))
        {
            RuntimeUtil.LogError("GameObject : {0}  ClassName : {1}  FieldName : {2}  {3}", (obj as Component).gameObject.name, obj.GetType().Name, field, string.Format(format, args));
        }
        else
        {
            RuntimeUtil.LogError("ClassName : {0}  FieldName : {1}  {2}", obj.GetType().Name, field, string.Format(format, args));
        }
    }

    /// <summary>
    /// 运行脚本内对象方法代码
    /// </summary>
    public object CallMethod(object obj, string methodName, params object[] args)
    {
        if (obj == null || string.IsNullOrEmpty(methodName))
        {
            return null;
        }

        // GetMethod(string) finds public methods only and throws AmbiguousMatchException if the
        // name is overloaded.
        var methodInfo = obj.GetType().GetMethod(methodName);
        if (methodInfo == null)
        {
            RuntimeUtil.LogError("CallMethod MethodInfo is not find  ClassName : {0}   MethodName : {1}", obj.GetType().Name, methodName);
            return null;
        }
        // args must match the method's parameters in count and type, and exceptions thrown inside
        // the method arrive wrapped in TargetInvocationException.
        return methodInfo.Invoke(obj, args);
    }

    /// <summary>
    /// 运行脚本内静态方法代码
    /// </summary>
    public object CallMethodStatic(string className, string methodName, params object[] args)
    {
        if (CodeAssembly == null)
        {
            RuntimeUtil.LogError("CodeAssembly is null");
            return null;
        }
        // className must be the namespace-qualified full name, because Assembly.GetType does not
        // match short names.
        var type = CodeAssembly.GetType(className);
        if (type == null)
        {
            RuntimeUtil.LogError("CallMethodStatic type not find className : {0}   MethodName : {1}", className, methodName);
            return null;
        }
        var methodInfo = type.GetMethod(methodName);
        if (methodInfo == null)
        {
            RuntimeUtil.LogError("CallMethodStatic MethodInfo not find className : {0}    MethodName : {1}", className, methodName);
            return null;
        }
        return methodInfo.Invoke(null, args);
    }
}

/// <summary>
/// 启动朗加载内容
/// </summary>
public class StreamingAssetsData
{
    /// <summary>
    /// 请求网络
    /// </summary>
    public WWW www;
    /// <summary>
    /// 错误信息
    /// </summary>
    public string error;

    /// <summary>
    /// 内存数据
    /// </summary>
    public Byte[] bytes;
}

/// <summary>
/// 请求数据
/// </summary>
public class RequestAddressData
{
    /// <summary>
    /// 平台
    /// </summary>
    public int platform;
    /// <summary>
    /// 渠道
    /// </summary>
    public int channel;
    /// <summary>
    /// 版本
    /// </summary>
    public string versionName;
    public string packageName;

    /// <summary>
    /// Reads the RuntimeUtil version and package values at construction, so they must be set before
    /// an instance is created.
    /// </summary>
    public RequestAddressData()
    {
        platform = (int)Application.platform;
        channel = Runtimes.Channel;
        versionName = RuntimeUtil.VersionName;
        packageName = RuntimeUtil.PackageName;
    }
}
public class RequestAddressResult
{
    /// <summary>
    /// 逻辑地址
    /// </summary>
    public string LogicAddress;
    /// <summary>
    /// 资源地址
    /// </summary>
    public string ResourceAddress;

}
