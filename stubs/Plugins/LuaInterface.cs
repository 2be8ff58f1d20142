// Stand-in for the LuaInterface bridge: `using LuaInterface;` reaches LuaTable and LuaFunction,
// which the NLua package provides.
global using LuaTable = NLua.LuaTable;
global using LuaFunction = NLua.LuaFunction;

namespace LuaInterface { }
