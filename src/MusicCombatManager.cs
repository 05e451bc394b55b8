/*
 * Sets sound-engine music switches on this object: Start sets the neutral switch, and Update sets
 * the advantage switch every frame.
 */
using UnityEngine;

public class MusicCombatManager : MonoBehaviour
{
    public AkSwitch AkNeutral;
    public AkBank AkMusic;
    [SerializeField]
    private AK.Wwise.Switch NeutralSwitch;
    [SerializeField]
    private AK.Wwise.Switch AdvantageSwitch;
    [SerializeField]
    private AK.Wwise.Switch DisadvantageSwitch;
    [SerializeField]
    private AK.Wwise.Switch VictorySwitch;
    AkSwitch aky;

    void Start()
    {
        NeutralSwitch.SetValue(gameObject);
    }


    void Update()
    {
        AdvantageSwitch.SetValue(gameObject);

    }

    private void VictoryTheme()
    {
    }
}
