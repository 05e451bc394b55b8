/*
 * Shows a facial expression by swapping the emission texture of the face material. Awake takes
 * this renderer's material and shows the neutral texture. ChangeExpression maps a Face value to
 * one of the assigned texture fields and writes it to _EmissionMap. Start caches an
 * AbilityStateManager from the parent objects.
 */
using UnityEngine;

public class ExpressionController : MonoBehaviour
{
    AbilityStateManager abilityStateManager;

    Material face;
    public Texture neutral;
    public Texture closedEyes;
    public Texture concentrate;
    public Texture damaged;
    public Texture furious;
    public Texture weak;
    public Texture angry;
    public Texture shock;
    public Texture surprise;

    Texture[] textures;

    private void Awake()
    {
        // Renderer.material gives this renderer its own material instance, so texture changes
        // don't reach other objects that share the material.
        face = GetComponent<Renderer>().material;
        face.SetTexture("_EmissionMap", neutral);
    }

    void Start()
    {
        abilityStateManager = gameObject.GetComponentInParent<AbilityStateManager>();
    }
    public void ChangeExpression(Face expression)
    {
        // A texture field left empty in the inspector is passed on as null, which shows no
        // emission texture.
        Texture currentTexture = neutral;

        switch (expression)
        {
            case Face.neutral:
                currentTexture = neutral;
                break;
            case Face.closedEyes:
                currentTexture = closedEyes;
                break;
            case Face.concentrate:
                currentTexture = concentrate;
                break;
            case Face.damaged:
                currentTexture = damaged;
                break;
            case Face.weak:
                currentTexture = weak;
                break;
            case Face.angry:
                currentTexture = angry;
                break;
            case Face.shock:
                currentTexture = shock;
                break;
            case Face.surprise:
                currentTexture = surprise;
                break;
            case Face.furious:
                currentTexture = furious;
                break;
            // Face values without a case of their own fall back to the neutral texture.
            default:
                currentTexture = neutral;
                break;
        }
        face.SetTexture("_EmissionMap", currentTexture);
    }
}
