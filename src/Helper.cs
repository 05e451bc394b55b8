/*
 * Extension method that returns component T from the first direct child whose tag matches, or null
 * when no child has that tag.
 */
using UnityEngine;

public static class Helper
{
    public static T FindComponentInChildWithTag<T>(this GameObject parent, string tag) where T : Component
    {
        foreach(Transform child in parent.transform)
        {
            if(child.tag == tag)
            {
                // If that first matching child has no T, null is returned even when a later
                // matching child has one.
                return child.GetComponent<T>();
            }
        }

        return null;
    }
}
