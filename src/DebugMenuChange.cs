/*
 * Swaps which debug menu object is shown: ChangeDebugMenu hides the current menu, stores the new
 * one and shows it.
 */
using UnityEngine;


public class DebugMenuChange : MonoBehaviour
{
    public GameObject currentdebugMenu;

	void Start()
    {
        currentdebugMenu.SetActive(true);
    }

    public void ChangeDebugMenu(GameObject _menu)
    {
        // currentdebugMenu must be assigned before Start, since both methods use it without a null
        // check.
        currentdebugMenu.SetActive(false);
        currentdebugMenu = _menu;
        currentdebugMenu.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
