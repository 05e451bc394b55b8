using UnityEngine;
using UnityEngine.SceneManagement;
//Purpose: Basic animation controller for a sprite that destorys itself with its parent after the animation is done.
//Uses legacy animation system, new animation system has compatibility issues



public class FXSpriteAnimController : MonoBehaviour
{
    /// <summary>
    /// Legacy Animation component; its clip length decides the lifetime.
    /// </summary>
    [SerializeField] Animation animE;
    public bool hasParentContainer;
    public bool billboard;
    void Start()
    {

        animE = GetComponent<Animation>();
        if (hasParentContainer)
        {
            // Destroying the parent removes this sprite with it after one clip length.
            Destroy(transform.parent.gameObject, animE.clip.length);
        }
        else
        {
            Destroy(gameObject, animE.clip.length);
        }
    }

	private void LateUpdate()
	{
		if (billboard) {
            // Faces away from the camera's forward so the sprite plane's front points at the
            // viewer.
            transform.forward = -Camera.main.transform.forward;
        }
	}
}
