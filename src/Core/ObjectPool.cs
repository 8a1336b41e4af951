/*
 * Keeps one static last-in, first-out list of spare objects per type, shared by all callers.
 * Return pushes an object onto the list for its type. Take pops the most recently returned one, or
 * builds a new instance when the list is empty or missing. ReleaseAll empties a type's list, and
 * the list helpers hand out cleared integer lists.
 */
using System.Collections.Generic;
using System;

namespace Core
{

    public class ObjectPool
    {
        static private Dictionary<Type, Object> m_poolDictionary = new Dictionary<Type, Object>();

        static public T Take<T>()
        {
            if (m_poolDictionary.ContainsKey(typeof(T)))
            {
                List<T> list = (List<T>)m_poolDictionary[typeof(T)];

                int count = list.Count;
                if (count > 0)
                {
                    // Pops from the end: after Return(a) then Return(b), Take gives b, then a,
                    // then a new instance.
                    T model = list[count - 1];
                    list.RemoveAt(count - 1);
                    return model;
                }
            }

            // Activator needs a public parameterless constructor on T.
            return (T)CreateInstance(typeof(T));
        }
        static public void Return<T>(T obj)
        {

            if (obj == null)
            {
                return;
            }


            // Keyed by the static type T, and each call adds one entry with no check for an object
            // already pooled.
            if (m_poolDictionary.ContainsKey(typeof(T)))
            {
                List<T> list = (List<T>)m_poolDictionary[typeof(T)];
                list.Add(obj);
            }
            else
            {
                List<T> list = new List<T>();
                m_poolDictionary.Add(typeof(T), list);

                list.Add(obj);
            }
        }
        static public void ReleaseAll<T>()
        {
            if (m_poolDictionary.ContainsKey(typeof(T)))
            {
                List<T> list = (List<T>)m_poolDictionary[typeof(T)];
                list.Clear();
            }
        }

        static public object CreateInstance(Type t)
        {
            return Activator.CreateInstance(t);
        }
        static public List<long> TakeListLong()
        {
            List<long> list = Take<List<long>>();
            // Pooled lists keep whatever they held when returned, so they are emptied before use.
            list.Clear();
            return list;
        }
        static public List<int> TakeListInt()
        {
            List<int> list = Take<List<int>>();
            list.Clear();
            return list;
        }
    }

}
