using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Simple object pool class
/// </summary>
public class CObjectPool<T> where T : class
{
    #region Declare Member Variables
    int _creationCount = 0;
    System.Func<T> _createFunction = null;
    Stack<T> _stack = new Stack<T>();
    #endregion

    #region Init
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="creationCount">Object creation count</param>
    /// <param name="createFunction">Function that creates the object</param>
    public CObjectPool(int creationCount, Func<T> createFunction)
    {
        _creationCount = creationCount;
        _createFunction = createFunction;

        // Allocates right away, so createFunction is called creationCount times during
        // construction.
        _stack = new Stack<T>(_creationCount);
        Allocate();
    }
    #endregion

    #region Proc
    /// <summary>
    /// Get the number of stored objects in the pool
    /// </summary>
    public int Count
    {
        get { return _stack.Count; }
    }

    /// <summary>
    /// Get the number of objects to create
    /// </summary>
    public int CreationCount
    {
        get { return _creationCount; }
    }

    /// <summary>
    /// Create a specified number of objects
    /// </summary>
    public void Allocate()
    {
        for (int i = 0; i < _creationCount; ++i)
            _stack.Push(_createFunction());
    }

    /// <summary>
    /// Returns an object stored in the pool
    /// </summary>
    /// <returns>Object to be resurrected from the pool</returns>
    public T Pop()
    {
        // With a creationCount of 0, Allocate adds nothing and Pop throws on the empty stack.
        if (_stack.Count <= 0)
            Allocate();

        return _stack.Pop();
    }

    /// <summary>
    /// Return an object to the pool
    /// </summary>
    /// <param name="pushObject">Object to save in the pool</param>
    public void Push(T pushObject)
    {
        _stack.Push(pushObject);
    }
    #endregion
}
