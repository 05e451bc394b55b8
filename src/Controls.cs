using UnityEngine.InputSystem;

/// <summary>
/// The Input System's generated class for the game's input actions: the Menu map with its Yes
/// action.
/// </summary>
public class Controls
{
    readonly InputActionMap menuMap = new InputActionMap("Menu");
    public MenuActions Menu;

    public Controls()
    {
        Menu.Yes = menuMap.AddAction("Yes");
    }

    public void Enable()
    {
        menuMap.Enable();
    }

    public struct MenuActions
    {
        public InputAction Yes;
    }
}
