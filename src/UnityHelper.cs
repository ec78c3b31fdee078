/*
 * Static helpers that walk a Transform hierarchy depth first to count or collect all descendants
 * or to find one by name, plus a check for iPhone or Android players.
 */
using System.Collections.Generic;
using UnityEngine;

public static class UnityHelper
{
    public static int CountDecendants(this Transform transform)
    {
        var result = transform.childCount;

        foreach (Transform trans in transform)
        {
            result += trans.CountDecendants();
        }

        return result;
    }

    public static Transform FindTransform(Transform parent, string name)
    {
        // The search checks the starting transform itself, so passing the named object returns it.
        // The first match in depth-first order wins, and null means no match.
        if (parent.name.Equals(name))
        {
            return parent;
        }

        foreach (Transform child in parent)
        {
            var tChild = FindTransform(child, name);

            if (tChild != null)
            {
                return tChild;
            }
        }

        return null;
    }

    public static Transform[] GetAllChildren(this Transform transform)
    {
        var children = new List<Transform>();
        GetChildren(transform, ref children);
        return children.ToArray();
    }

    public static void GetChildren(Transform transform, ref List<Transform> childTransforms)
    {
        foreach (Transform t in transform)
        {
            // Each child is added before its own children, so the array lists parents ahead of
            // their descendants.
            childTransforms.Add(t);
            GetChildren(t, ref childTransforms);
        }
    }

    public static bool IsTouchPlatform()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.
            platform == RuntimePlatform.Android;
    }
}
