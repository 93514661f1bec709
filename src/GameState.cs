using UnityEngine;

public class GameState : MonoBehaviour
{
    GameStateManager manager;

    public GameStateManager Manager
    {
        get
        {
            return manager;
        }
        set
        {
            manager = value;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual void onStateEnter()
    {
        //intentionally left blank
    }

    public virtual void onStateLeave()
    {
        //intentionally left blank
    }
}
