/*
 * Shows the target canvas and hides this object, swapping one menu for another.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchMenu : MonoBehaviour
{
    public GameObject canvasTo;

    public void ChangeMenu()
    {
        canvasTo.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
