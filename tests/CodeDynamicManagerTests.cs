/*
 * Tests CodeDynamicManager. Load turns on the static config flags, sets AssemblyFile and calls
 * LoadGameAssembly; the tests then check which assembly CodeAssembly holds. A game zip or a raw
 * Game.dll yields the Game assembly, while a junk or missing file leaves the manager's own
 * assembly in place. Calls by class and method name return null and log a message when a name is
 * not found. LogError prefixes its formatted text with whatever object and field it is given.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game assembly from a zip, raw, or the built-in one; calls by name; LogError.
public class CodeDynamicManagerTests
{
    static CodeDynamicManager Load(string file)
    {
        // These are static, so they stay set for any later code in the same process.
        RuntimeUtil.EnableConfig = true;
        RuntimeConfig.UseDynamicAssembly = true;
        var manager = new CodeDynamicManager { AssemblyFile = file };
        manager.LoadGameAssembly();
        return manager;
    }

    [Fact]
    public void LoadsTheZipElseTheRawAssemblyElseKeepsTheBuiltInOne()
    {
        var log = Device.Capture();
        var folder = Path.Combine(Device.Persistent, "assembly");
        var zipped = Load(Device.GameZip(folder));
        Assert.Equal("Game", zipped.CodeAssembly.GetName().Name);
        // An empty log shows that a valid zip loads without any warning or error.
        Assert.Equal("", log.ToString());
        zipped.CallMethodStatic("CodeDynamicCommon", "StartGame");
        Assert.Contains("Game: StartGame", log.ToString());

        // A raw Game.dll from the test output folder also loads as the Game assembly.
        Assert.Equal("Game", Load(Path.Combine(AppContext.BaseDirectory, "Game.dll")).CodeAssembly.GetName().Name);

        var junk = Path.Combine(folder, "junk.bin");
        File.WriteAllText(junk, "neither a zip nor an assembly");
        // Both a file that is neither zip nor assembly and a missing path keep the built-in
        // assembly, and no exception reaches the test.
        Assert.Same(typeof(CodeDynamicManager).Assembly, Load(junk).CodeAssembly);
        Assert.Same(typeof(CodeDynamicManager).Assembly, Load(Path.Combine(folder, "missing.zip")).CodeAssembly);
    }

    [Fact]
    public void CallsByNameAndLogsWhatItCannotFind()
    {
        var log = Device.Capture();
        var manager = Load(Device.GameZip(Path.Combine(Device.Persistent, "calls")));
        // An unknown class or method gives null, and each case logs its own message naming the
        // class.
        Assert.Null(manager.CallMethodStatic("NoSuchClass", "StartGame"));
        Assert.Contains("CallMethodStatic type not find className : NoSuchClass", log.ToString());
        Assert.Null(manager.CallMethodStatic("CodeDynamicCommon", "NoSuchMethod"));
        Assert.Contains("CallMethodStatic MethodInfo not find className : CodeDynamicCommon", log.ToString());

        // CallMethod invokes a method on the given object by name: ToUpperInvariant on "abc" gives
        // "ABC".
        Assert.Equal("ABC", manager.CallMethod("abc", "ToUpperInvariant"));
        Assert.Null(manager.CallMethod("abc", "NoSuchMethod"));
        // The message is matched exactly, including the double spaces.
        Assert.Contains("CallMethod MethodInfo is not find  ClassName : String   MethodName : NoSuchMethod", log.ToString());
    }

    [Fact]
    public void LogErrorNamesTheObjectClassAndField()
    {
        var log = Device.Capture();
        var manager = new CodeDynamicManager();
        var label = new GameObject("Title").AddComponent<UILabel>();
        // A component adds its GameObject name and class, a plain object adds only its class, and
        // a null object and field leave just the message.
        manager.LogError(label, typeof(UILabel).GetField("text"), "bad {0}", 1);
        manager.LogError(new KeyValue("k", "v"), typeof(KeyValue).GetField("key"), "bad {0}", 2);
        manager.LogError(null, null, "bad {0}", 3);
        // Each line ends with a newline, so the split leaves a trailing empty string. The exact
        // array also proves nothing else was logged.
        Assert.Equal(new[] {
            "Error: GameObject : Title  ClassName : UILabel  FieldName : System.String text  bad 1",
            "Error: ClassName : KeyValue  FieldName : System.String key  bad 2",
            "Error: bad 3", "" }, log.ToString().Split(Environment.NewLine));
    }
}
