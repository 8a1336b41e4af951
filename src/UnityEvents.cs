using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 常用的UnityEvent, 等价于UnityEvent
/// </summary>
[Serializable]
public class VoidEvent : UnityEvent { }

/// <summary>
/// 常用的UnityEvent, 等价于UnityEvent<bool>
/// </summary>
[Serializable]
public class BoolEvent : UnityEvent<bool> { }

/// <summary>
/// 常用的UnityEvent, 等价于UnityEvent<float>
/// </summary>
[Serializable]
public class FloatEvent : UnityEvent<float> { }

/// <summary>
/// 常用的UnityEvent, 等价于UnityEvent<int>
/// </summary>
[Serializable]
public class IntEvent : UnityEvent<int> { }


/// <summary>
/// 常用的UnityEvent, 等价于UnityEvent<Transform>
/// </summary>
[Serializable]
public class TransformEvent : UnityEvent<Transform> { }

/// <summary>
/// 常用的UnityEvent, 等价于UnityEvent<Transform, Transform>
/// </summary>
[Serializable]
public class TransformTransformEvent : UnityEvent<Transform, Transform> { }
