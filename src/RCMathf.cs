using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Small math and component helpers for the race logic.
/// </summary>
public static class RCMathf
{
    /// <summary>
    /// Adds a new component of the original's type to the destination and copies the original's
    /// settings onto it: its serialized fields (public, or marked SerializeField) and its public
    /// read/write properties, declared from the component's own type down to (not including)
    /// Component, so the engine's object bookkeeping (gameObject, transform, name) is left alone.
    /// Returns the new component.
    /// </summary>
    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        if (original == null || destination == null)
        {
            Debug.LogError("RCMathf : CopyComponent : original or destination == null");
            return null;
        }

        Type _type = original.GetType();
        Component _copy = destination.AddComponent(_type);

        BindingFlags _flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        for (Type t = _type; t != null && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(_flags))
            {
                bool _isSerialized = field.IsPublic || field.IsDefined(typeof(SerializeField), true);
                if (!_isSerialized || field.IsInitOnly || field.IsLiteral)
                {
                    continue;
                }
                field.SetValue(_copy, field.GetValue(original));
            }

            foreach (PropertyInfo property in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (property.GetSetMethod() == null || property.GetGetMethod() == null)
                {
                    continue;
                }
                property.SetValue(_copy, property.GetValue(original));
            }
        }

        return _copy as T;
    }

    /// <summary>
    /// Distance between two points on the ground (XZ) plane, ignoring height. For example
    /// (0,5,0) and (3,0,4) are 5 apart.
    /// </summary>
    public static float DistanceExcudingYaxies(Vector3 a, Vector3 b)
    {
        float _dx = a.x - b.x;
        float _dz = a.z - b.z;
        return Mathf.Sqrt(_dx * _dx + _dz * _dz);
    }
}
