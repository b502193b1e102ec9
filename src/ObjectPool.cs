using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Keeps released items for reuse. Get hands out a kept item, or a new one when none is kept.
/// </summary>
public class ObjectPool<T> where T : new()
{
    private readonly Stack<T> m_Kept = new Stack<T>();
    private readonly UnityAction<T> m_ActionOnGet;
    private readonly UnityAction<T> m_ActionOnRelease;

    public ObjectPool(UnityAction<T> actionOnGet, UnityAction<T> actionOnRelease)
    {
        m_ActionOnGet = actionOnGet;
        m_ActionOnRelease = actionOnRelease;
    }

    public T Get()
    {
        T item = m_Kept.Count > 0 ? m_Kept.Pop() : new T();
        if (m_ActionOnGet != null)
            m_ActionOnGet(item);
        return item;
    }

    public void Release(T item)
    {
        if (m_ActionOnRelease != null)
            m_ActionOnRelease(item);
        m_Kept.Push(item);
    }
}
