/*
 * Holds one lazily created hub that maps an enum value plus a delegate type to a multicast
 * delegate. AddListener combines callbacks into that delegate and RemoveListener takes them out.
 * Dispatch builds the exact Action type from its type arguments and invokes that entry's listeners
 * in the order they were added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 消息管理：按枚举值收发消息。不同枚举的相同数值互不相干，每种参数形式各有一套监听，
/// Dispatch 只送达同一键上同一形式的监听。
/// </summary>
public class MessageManager
{
    private static MessageManager instance;

    public static MessageManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MessageManager();
            }
            return instance;
        }
    }

    private Dictionary<(Enum, Type), Delegate> dicListeners = new Dictionary<(Enum, Type), Delegate>();

    private void Add(Enum type, Delegate callBack)
    {
        // Keying on the delegate's runtime type keeps Action<object> and Action<string> apart, so
        // Dispatch<string> never reaches an Action<object> listener on the same enum value.
        var key = (type, callBack.GetType());
        Delegate old;
        dicListeners.TryGetValue(key, out old);
        // Combine with a null old value just returns callBack. Adding the same handler twice makes
        // it run twice per dispatch.
        dicListeners[key] = Delegate.Combine(old, callBack);
    }

    private void Remove(Enum type, Delegate callBack)
    {
        var key = (type, callBack.GetType());
        Delegate old;
        if (dicListeners.TryGetValue(key, out old))
        {
            // Delegate.Remove drops the handler's last occurrence. Once the last listener is gone
            // the entry stays with a null value, which Get treats as no listeners.
            dicListeners[key] = Delegate.Remove(old, callBack);
        }
    }

    private T Get<T>(Enum type) where T : Delegate
    {
        Delegate d;
        dicListeners.TryGetValue((type, typeof(T)), out d);
        return d as T;
    }

    public void AddListener(Enum type, Action callBack)
    {
        Add(type, callBack);
    }

    public void AddListener<T>(Enum type, Action<T> callBack)
    {
        Add(type, callBack);
    }

    public void AddListener<T1, T2>(Enum type, Action<T1, T2> callBack)
    {
        Add(type, callBack);
    }

    public void RemoveListener(Enum type, Action callBack)
    {
        Remove(type, callBack);
    }

    public void RemoveListener<T>(Enum type, Action<T> callBack)
    {
        Remove(type, callBack);
    }

    public void RemoveListener<T1, T2>(Enum type, Action<T1, T2> callBack)
    {
        Remove(type, callBack);
    }

    public void Dispatch(Enum type)
    {
        Get<Action>(type)?.Invoke();
    }

    public void Dispatch<T>(Enum type, T t1)
    {
        // T is inferred from the argument, so passing a derived object looks up Action<Derived>,
        // and listeners added as Action<Base> are missed unless T is written explicitly.
        Get<Action<T>>(type)?.Invoke(t1);
    }

    public void Dispatch<T1, T2>(Enum type, T1 t1, T2 t2)
    {
        Get<Action<T1, T2>>(type)?.Invoke(t1, t2);
    }
}
