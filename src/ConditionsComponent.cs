/*
 * Decides whether a button may be clicked or activated. Each check starts at true, takes the Lua
 * function's first result when one is set, then lets a set delegate overwrite that result rather
 * than combine with it.
 */
using UnityEngine;
using LuaInterface;

/// <summary>
/// 用于配置按钮脚本.
/// luaFunction和luaTable用来处理逻辑.
/// onClickConditions和onCheckConditions用来控制按钮状态.
/// </summary>
public class ConditionsComponent : MonoBehaviour {

    //处理本身(按钮)相关逻辑
    public LuaTable luaTable;

    //处理按钮状态
    public LuaFunction luaFunction;

    public delegate bool OnClickConditions(object args);


    //处理点击事件
    //每次点击都会判定
    public OnClickConditions onClickConditions;

    //处理按钮相关逻辑
    public delegate bool OnCheckConditions(bool state, object args);

    //每次事件(点击),激活状态设置都会判断
    public OnCheckConditions onCheckConditions;

    //扩展按钮回调事件
    //当条件回调类型不一样的时候,可以在这做extend
    public object conditionsArgs;

	public bool IsClickConditions()
    {
        bool value = true;
        if (luaFunction != null)
        {
            // Lua receives the table as the first argument; its first return value must be a bool
            // or the cast throws.
            value = (bool)(luaFunction.Call(luaTable, conditionsArgs)[0]);
        }

        if (onClickConditions != null)
        {
            value = onClickConditions(conditionsArgs);
        }

        return value;
    }

    public bool IsCheckConditions(bool state)
    {
        bool value = true;
        if (luaFunction != null)
        {
            // The same Lua function also serves the click check, here called with state placed
            // before the args.
            value = (bool)(luaFunction.Call(luaTable, state, conditionsArgs)[0]);
        }

        if (onCheckConditions != null)
        {
            value = onCheckConditions(state, conditionsArgs);
        }

        return value;
    }
}
