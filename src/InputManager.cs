/*
 * Creates input handler objects for the human actors listed on this object's Blackboard.
 * StartingInputs runs from Start, sizes playerInputs to the actor count and gives each human actor
 * an instance of the player input prefab. The first actor, if human, also gets a
 * keyboard-and-mouse handler.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    /// <summary>
    /// StartingInputs replaces this initial four-slot array.
    /// </summary>
    private PlayerInputHandler[] playerInputs = new PlayerInputHandler[4];

    public enum PlayerOrder
    {
        AI = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4
    }

    PlayerInputHandler playerInputKBM;

    [SerializeField] GameObject playerInputPrefab;
    [SerializeField] GameObject keyboardInputPrefab;

    Blackboard Blackboard;

    
    // Start is called before the first frame update
    void Start()
    {
        Blackboard = GetComponent<Blackboard>();
        StartingInputs();

    }

    void StartingInputs()
    {
        // Counts all actors, AI included, so the index tracks actor position; the array has a slot
        // for each actor.
        int it = 0;
        playerInputs = new PlayerInputHandler[Blackboard.Actors.Count];

        foreach (GameObject _actor in Blackboard.Actors)
        {
            EntityActor actor = _actor.GetComponent<EntityActor>();
            if (actor.Human)
            {
                if (it == 0)
                {
                    // Only index 0 gets the keyboard prefab, so no keyboard handler is made when
                    // the first actor is AI.
                    GameObject keyboardInput = Instantiate(keyboardInputPrefab, _actor.transform);
                    playerInputKBM = keyboardInput.GetComponent<PlayerInputHandler>();
                    playerInputKBM.GetComponent<PlayerInputHandler>().init();
                    keyboardInput.GetComponent<PlayerInputHandler>().init();
                }

                GameObject playerInput = Instantiate(playerInputPrefab, _actor.transform);
                // AI actors leave their slot null. For actors human, AI, human, slots 0 and 2 are
                // filled.
                playerInputs[it] = playerInput.GetComponent<PlayerInputHandler>();
                playerInput.GetComponent<PlayerInputHandler>().init();
            }

            it++;
        }
    }
}
