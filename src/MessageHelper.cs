/*
 * Keeps one static table, shared by every caller, from each message name to its listeners in
 * adding order. All AddListener and RemoveListener overloads differ only in the handler type they
 * accept and pass it on to AddDelegate and RemoveDelegate, so one name may hold handlers of mixed
 * types. Each Broadcast overload walks a snapshot of that name's list. It calls a handler whose
 * type matches its own argument types directly, and passes any other handler to InvokeOther, which
 * converts the arguments by reflection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named in-game messages: a listener added for a MessageName gets every broadcast of that name,
/// with its arguments, until it is removed. Listeners run in the order they were added; adding the
/// same handler twice makes it run twice, and each RemoveListener takes away one of them.
/// A broadcast with nobody listening does nothing.
/// </summary>
public static class MessageHelper
{
    /// <summary>
    /// A name's list is created with its first listener and stays in the table after its last
    /// listener is removed; GetListeners treats such an empty list like a missing name.
    /// </summary>
    private static Dictionary<MessageName, List<Delegate>> ms_kListeners = new Dictionary<MessageName, List<Delegate>>();

    public static void AddListener(MessageName eName, MessageHandler kHandler)
    {
        AddDelegate(eName, kHandler);
    }

    public static void AddListener<T>(MessageName eName, MessageHandler<T> kHandler)
    {
        AddDelegate(eName, kHandler);
    }

    public static void AddListener<T1, T2>(MessageName eName, MessageHandler<T1, T2> kHandler)
    {
        AddDelegate(eName, kHandler);
    }

    public static void AddListener<T1, T2, T3>(MessageName eName, MessageHandler<T1, T2, T3> kHandler)
    {
        AddDelegate(eName, kHandler);
    }

    public static void AddListener<T1, T2, T3, T4>(MessageName eName, MessageHandler<T1, T2, T3, T4> kHandler)
    {
        AddDelegate(eName, kHandler);
    }

    public static void RemoveListener(MessageName eName, MessageHandler kHandler)
    {
        RemoveDelegate(eName, kHandler);
    }

    public static void RemoveListener<T>(MessageName eName, MessageHandler<T> kHandler)
    {
        RemoveDelegate(eName, kHandler);
    }

    public static void RemoveListener<T1, T2>(MessageName eName, MessageHandler<T1, T2> kHandler)
    {
        RemoveDelegate(eName, kHandler);
    }

    public static void RemoveListener<T1, T2, T3>(MessageName eName, MessageHandler<T1, T2, T3> kHandler)
    {
        RemoveDelegate(eName, kHandler);
    }

    public static void RemoveListener<T1, T2, T3, T4>(MessageName eName, MessageHandler<T1, T2, T3, T4> kHandler)
    {
        RemoveDelegate(eName, kHandler);
    }

    public static void Broadcast(MessageName eName)
    {
        Delegate[] kList = GetListeners(eName);
        // kList is a snapshot, so a listener removed by an earlier listener of this broadcast is
        // still called this time, and one added during it waits for the next broadcast.
        for (int i = 0; i < kList.Length; ++i)
        {
            // The cast succeeds only for a handler of the no-argument type; any other handler
            // registered under this name goes through reflection, where one that takes arguments
            // is logged and skipped.
            MessageHandler kHandler = kList[i] as MessageHandler;
            if (kHandler != null)
            {
                kHandler();
            }
            else
            {
                InvokeOther(eName, kList[i], new object[0]);
            }
        }
    }

    public static void Broadcast<T>(MessageName eName, T arg)
    {
        Delegate[] kList = GetListeners(eName);
        for (int i = 0; i < kList.Length; ++i)
        {
            // For example, with listeners added as MessageHandler<int> and MessageHandler<long>
            // under one name, Broadcast<int>(name, 5) calls the first directly, and InvokeOther
            // hands the second 5 converted to 5L.
            MessageHandler<T> kHandler = kList[i] as MessageHandler<T>;
            if (kHandler != null)
            {
                kHandler(arg);
            }
            else
            {
                InvokeOther(eName, kList[i], new object[] { arg });
            }
        }
    }

    public static void Broadcast<T1, T2>(MessageName eName, T1 arg1, T2 arg2)
    {
        Delegate[] kList = GetListeners(eName);
        for (int i = 0; i < kList.Length; ++i)
        {
            MessageHandler<T1, T2> kHandler = kList[i] as MessageHandler<T1, T2>;
            if (kHandler != null)
            {
                kHandler(arg1, arg2);
            }
            else
            {
                InvokeOther(eName, kList[i], new object[] { arg1, arg2 });
            }
        }
    }

    public static void Broadcast<T1, T2, T3>(MessageName eName, T1 arg1, T2 arg2, T3 arg3)
    {
        Delegate[] kList = GetListeners(eName);
        for (int i = 0; i < kList.Length; ++i)
        {
            MessageHandler<T1, T2, T3> kHandler = kList[i] as MessageHandler<T1, T2, T3>;
            if (kHandler != null)
            {
                kHandler(arg1, arg2, arg3);
            }
            else
            {
                InvokeOther(eName, kList[i], new object[] { arg1, arg2, arg3 });
            }
        }
    }

    public static void Broadcast<T1, T2, T3, T4>(MessageName eName, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
    {
        Delegate[] kList = GetListeners(eName);
        for (int i = 0; i < kList.Length; ++i)
        {
            MessageHandler<T1, T2, T3, T4> kHandler = kList[i] as MessageHandler<T1, T2, T3, T4>;
            if (kHandler != null)
            {
                kHandler(arg1, arg2, arg3, arg4);
            }
            else
            {
                InvokeOther(eName, kList[i], new object[] { arg1, arg2, arg3, arg4 });
            }
        }
    }

    private static void AddDelegate(MessageName eName, Delegate kHandler)
    {
        // A null handler is dropped here, so it never enters a list and Broadcast need not check
        // for one.
        if (kHandler == null)
        {
            return;
        }
        List<Delegate> kList;
        if (!ms_kListeners.TryGetValue(eName, out kList))
        {
            kList = new List<Delegate>();
            ms_kListeners.Add(eName, kList);
        }
        kList.Add(kHandler);
    }

    private static void RemoveDelegate(MessageName eName, Delegate kHandler)
    {
        if (kHandler == null)
        {
            return;
        }
        List<Delegate> kList;
        if (!ms_kListeners.TryGetValue(eName, out kList))
        {
            // Removing from a name that never had a listener does nothing.
            return;
        }
        // Delegates made from the same method and target are equal, so a handler wrapped in a new
        // delegate object is still found.
        for (int i = kList.Count - 1; i >= 0; --i)
        {
            // The scan starts at the end, so among duplicates the most recently added copy is
            // found first, and the break takes away just that one.
            if (kList[i].Equals(kHandler))
            {
                kList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// A copy, so a listener may add or remove listeners while a broadcast runs.
    /// </summary>
    private static Delegate[] GetListeners(MessageName eName)
    {
        List<Delegate> kList;
        if (!ms_kListeners.TryGetValue(eName, out kList) || kList.Count == 0)
        {
            return new Delegate[0];
        }
        return kList.ToArray();
    }

    /// <summary>
    /// A listener whose parameter types differ from the broadcast's argument types (an enum
    /// broadcast to an int listener, say) gets the arguments converted to its own types; one that
    /// takes a different number of arguments is reported and skipped.
    /// </summary>
    private static void InvokeOther(MessageName eName, Delegate kHandler, object[] args)
    {
        // Only the parameter count is checked first; the types are matched one argument at a time
        // below.
        System.Reflection.ParameterInfo[] kParams = kHandler.Method.GetParameters();
        if (kParams.Length != args.Length)
        {
            Debug.LogError("MessageHelper: " + eName + " broadcast with " + args.Length +
                " arguments to a listener taking " + kParams.Length);
            return;
        }
        object[] kArgs = new object[args.Length];
        for (int i = 0; i < args.Length; ++i)
        {
            Type kType = kParams[i].ParameterType;
            object arg = args[i];
            // A null argument, or one already of the parameter's type or a subtype of it, is
            // passed unchanged.
            if (arg == null || kType.IsInstanceOfType(arg))
            {
                kArgs[i] = arg;
            }
            else if (kType.IsEnum)
            {
                // An enum parameter takes the value through its underlying type: an int 2 sent to
                // a listener whose enum is int-based becomes that enum's value 2, whether or not a
                // member has that value.
                kArgs[i] = Enum.ToObject(kType, Convert.ChangeType(arg, Enum.GetUnderlyingType(kType)));
            }
            else
            {
                try
                {
                    kArgs[i] = Convert.ChangeType(arg, kType);
                }
                catch (Exception)
                {
                    // A failed conversion skips only this listener; Broadcast's loop goes on to
                    // the rest.
                    Debug.LogError("MessageHelper: " + eName + " argument " + i + " is " + arg.GetType() +
                        ", the listener takes " + kType);
                    return;
                }
            }
        }
        // DynamicInvoke wraps an exception thrown by the listener in a TargetInvocationException,
        // and nothing here catches it, so it ends the broadcast for the listeners after this one.
        kHandler.DynamicInvoke(kArgs);
    }
}
