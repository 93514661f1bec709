using UnityEngine;

public class GameStateManager : MonoBehaviour {

    // the current state of our game
    GameState current;

    // Use this for initialization
    void Start () {
        current = null;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public virtual void switchTo(GameState state)
    {
        // call leave function in current state
        if (current != null) { 
            deactivateState(current);
        }

        // call enter function in new state
        if(state != null) { 
            activateState(state);
        }

        // set the state
        current = state;

    }

    public void deactivateState(GameState state)
    {
        print("************** Deactivating " + state.name);
        // call state's onStateLeave function
        state.onStateLeave();

        // deactivates the gameObject that the state script belongs to
        state.gameObject.SetActive(false);
    }

    public void activateState(GameState state)
    {
        print("************** Activating " + state.name);
        // activates the gameObject that the state script belongs to
        state.gameObject.SetActive(true);

        // call state's onStateEnter function
        state.onStateEnter();
    }
}
