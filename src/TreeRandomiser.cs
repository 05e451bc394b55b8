/*
 * Outside play mode, each inspector edit either randomises every child's rotation and scale or
 * resets them, depending on the PressRandomise checkbox.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeRandomiser : MonoBehaviour
{
    public bool PressRandomise;

    [SerializeField]
    private float minHeight = 1f;

    [SerializeField]
    private float maxHeight = 3f;

    [SerializeField]
    private float minWidth = 1.5f;

    [SerializeField]
    private float maxWidth = 4f;

    [SerializeField]
    private float tiltRange = 7.5f;

    public GameObject PrefabType;
    private List<GameObject> Prefabs;

    private void RandomiseChildren(bool noReset = true)
    {
        // A false argument restores each child to zero rotation and unit scale.
        if (!noReset)
        {
            foreach (Transform child in transform)
            {
                child.transform.eulerAngles = Vector3.zero;
                child.transform.localScale = Vector3.one;
            }
            return;
        }
        foreach (Transform child in transform)
        {
            // X and Z tilt fall within plus or minus tiltRange, which is 7.5 degrees by default.
            // The Y spin uses the int overload, so it is a whole degree from 0 to 359.
            child.transform.eulerAngles = new Vector3(Random.Range(-tiltRange, tiltRange), Random.Range(0, 360), Random.Range(-tiltRange, tiltRange));
            // X and Z widths are drawn separately, so a tree can be wider one way than the other.
            child.transform.localScale = new Vector3(Random.Range(minWidth, maxWidth), Random.Range(minHeight, maxHeight), Random.Range(minWidth, maxWidth));
        }
    }

    private void useButton(ref bool button)
    {
        if (button)
        {
            RandomiseChildren(true);
            return;
        }
        RandomiseChildren(false);
    }

    private void OnValidate()
    {
        // While the box stays ticked, any inspector change re-rolls all children.
        if (!Application.isPlaying)
        {
            useButton(ref PressRandomise);
        }
    }
}
