/*
 * Static settings shared by other code, starting as false and empty strings until something
 * assigns them.
 */
using UnityEngine;

public class RuntimeConfig
{
    // 使用动态程序
    public static bool UseDynamicAssembly = false;

    // 版本
    public static string Version = string.Empty;
    // 程序地址
    public static string ProgramAddress = string.Empty;
    // 文件名
    public static string FileName = string.Empty;
    // 程序集名
    public static string AssemblyName = string.Empty;
}
