using System.Linq;
using UnityEngine;

// Hello World - Displays text from lua using luanet
public class HelloWorld : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Each sample creates its own LuaState and holds it only in a local, so the interpreter is
        // unreachable once Start returns.
        LuaInterface.LuaState lua = new LuaInterface.LuaState();

        lua.DoString("print('hello world 世界')");
    }

    // Update is called once per frame
    void Update()
    {
    }
}

// Dynamically creates a GameObject during startup
public class CreateGameObject : MonoBehaviour
{
    private string script =
    @"
            luanet.load_assembly('UnityEngine')
            GameObject = luanet.import_type('UnityEngine.GameObject')

            local newGameObj = GameObject('NewObj')
            newGameObj:AddComponent('ParticleSystem')
        ";

    // Use this for initialization
    void Start()
    {
        LuaInterface.LuaState lua = new LuaInterface.LuaState();
        lua.DoString(script);
    }

    // Update is called once per frame
    void Update()
    {
    } 
}


// Runs script from a text file
public class ScriptsFromFile : MonoBehaviour
{
    public TextAsset scriptFile;

    // Use this for initialization
    void Start()
    {
        LuaInterface.LuaState lua = new LuaInterface.LuaState();
        // Throws NullReferenceException if no TextAsset is assigned in the inspector.
        lua.DoString(scriptFile.text);
    }

    // Update is called once per frame
    void Update()
    {
    }
}

// Calls a Lua function with a message parameter returning a number
public class CallLuaFunction : MonoBehaviour
{
    private string script =
        @"
            function luaFunc(message)
                print(message)
                return 42
            end
        ";

    // Use this for initialization
    void Start()
    {
        LuaInterface.LuaState lua = new LuaInterface.LuaState();
        lua.DoString(script);
        LuaInterface.LuaFunction func = lua.GetFunction("luaFunc");
        // Arguments go in an object array, and the result array holds the Lua return values in
        // order.
        object[] result = func.Call(new object[] { "I called a lua function!" });

        // Prints 42, the single value luaFunc returns.
        MonoBehaviour.print(result[0]);
    }

    // Update is called once per frame
    void Update()
    {
    }
}

// Demonstrates handling a coroutine from lua
public class LuaCoroutines : MonoBehaviour
{
    LuaInterface.LuaThread co;
    /// <summary>
    /// myFunc prints fib(0) to fib(10), which is 0, 1, 1, 2 up to 55: eleven values about one
    /// second apart.
    /// </summary>
    private string script =
        @"
            luanet.load_assembly('UnityEngine')
            local Time = luanet.import_type('UnityEngine.Time')

            -- This yields every frame that the global game time is still less than the desired timestamp
            function waitSeconds(t)
                local timeStamp = Time.time + t
                while Time.time < timeStamp do
                    coroutine.yield()
                end
            end

            function fib(n)
                local a, b = 0, 1
                while n > 0 do
                    a, b = b, a + b
                    n = n - 1
                end

                return a
            end

            function myFunc()
                print('Coroutine started')
                local i = 0
                for i = 0, 10, 1 do
                    print(fib(i))
                    waitSeconds(1)
                end
                print('Coroutine ended')
            end
        ";

    // Use this for initialization
    void Start()
    {
        LuaInterface.LuaState lua = new LuaInterface.LuaState();
        lua.DoString(script);
        LuaInterface.LuaFunction func = lua.GetFunction("myFunc");

        // Create the Lua coroutine
        co = new LuaInterface.LuaThread(lua, func);

        // Start the coroutine
        co.Start();
    }

    // Update is called once per frame
    void Update()
    {
        if (co == null)
            return;

        // Each Resume runs the Lua code until its next coroutine.yield, so the wait in waitSeconds
        // is checked once per frame.
        if (!co.IsDead())
            co.Resume();
        else
        {
            MonoBehaviour.print("Coroutine has exited.");
            // Cleared so the exit message prints once and later frames return early.
            co = null;
        }
    }
}
