// Part of the replacement for the LuaInterface library (not the library), compiled into the game
// assembly (Game.csproj), not into LuaInterface.dll: the game's files name Lua tables and functions
// LuaTable and LuaFunction, and these are NLua's own types, so that a table or function that a
// script passes into a game method fits its parameter, and what Lua hands back passes the game's
// GetType() == typeof(LuaTable) / typeof(LuaFunction) checks.
global using LuaTable = NLua.LuaTable;
global using LuaFunction = NLua.LuaFunction;
