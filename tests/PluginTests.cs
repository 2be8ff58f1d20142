/*
 * Checks calls from C# to the game's activity. Arguments arrive as strings, and the generic return
 * type decides which Return method is used, with answers taken from Host.ActivityAnswers.
 */
using System;
using UnityEngine;
using Xunit;

// Calls through the game's activity.
public class PluginTests
{
    [Fact]
    public void CallsReachTheActivityAsStringsAndTheReturnTypePicksTheJavaMethod()
    {
        var log = Device.Capture();
        // Each argument becomes text; the bool is written in lowercase as true.
        Plugin.CallFunction("OnEvent", "x", 3, true);
        Assert.Contains("Activity: CallFunctionNoReturn OnEvent [x, 3, true]", log.ToString());

        Host.ActivityAnswers["Name"] = "n";
        Host.ActivityAnswers["Count"] = 5;
        Host.ActivityAnswers["Ratio"] = 0.5f;
        Host.ActivityAnswers["Ready"] = true;
        Host.ActivityAnswers["Small"] = (sbyte)-2;
        Host.ActivityAnswers["Short"] = (short)300;
        Assert.Equal("n", Plugin.CallFunction<string>("Name", false));
        Assert.Equal(5, Plugin.CallFunction<int>("Count"));
        Assert.Equal(0.5f, Plugin.CallFunction<float>("Ratio"));
        Assert.True(Plugin.CallFunction<bool>("Ready"));
        Assert.Equal((sbyte)-2, Plugin.CallFunction<sbyte>("Small"));
        Assert.Equal((short)300, Plugin.CallFunction<short>("Short"));
        // Int32, Float, Bool, Int8 and Int16 correspond to int, float, bool, sbyte and short.
        foreach (var call in new[] { "ReturnString Name [false]", "ReturnInt32 Count []", "ReturnFloat Ratio []", "ReturnBool Ready []", "ReturnInt8 Small []", "ReturnInt16 Short []" })
        {
            Assert.Contains("Activity: CallFunction" + call, log.ToString());
        }
        // double has no matching Return method, so the call throws a plain Exception.
        Assert.Throws<Exception>(() => Plugin.CallFunction<double>("Count"));
    }
}
