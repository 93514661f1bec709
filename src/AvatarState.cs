/*
 * Drives an Animator found under this object from a state value. Whenever the public state field
 * differs from the last applied state, Update calls switchStateTo, which fires the matching
 * trigger and records the state. switchStateTo is public too, so a state can be set either by
 * writing state or by calling the method. The four avatar types use the same state-to-trigger
 * mapping, and any state without its own case, such as NONE, fires Idle. The Animator must define
 * triggers with the names hashed below.
 */
using UnityEngine;

public class AvatarState : MonoBehaviour
{
    public enum AvatarStateType
    {
        NONE,
        IDLE,
        FLYING,
        QUIZZING,
        OPEN,
        CLOSED,
        APPEARING,
    }

    public enum AvatarType
    {
        PARROT,
        ROBOT,
        UFO,
        MONSTER
    }

    /// <summary>
    /// Trigger names are hashed when the component is created, so SetTrigger receives integer IDs
    /// instead of strings.
    /// </summary>
    private int FlyingHash = Animator.StringToHash("Flying");
    private int IdleHash = Animator.StringToHash("Idle");
    private int AppearingHash = Animator.StringToHash("Appearing");
    private int QuestionHash = Animator.StringToHash("Question");
    private int OpenHash = Animator.StringToHash("Open");
    private int CloseHash = Animator.StringToHash("Closed");

    public AvatarType avatar;
    /// <summary>
    /// Last state whose trigger was fired; it starts at NONE, the enum's first value.
    /// </summary>
    private AvatarStateType currentState;


    /// <summary>
    /// Requested state, written from the inspector or by other code and applied by the next Update.
    /// </summary>
    public AvatarStateType state;

    /// <summary>
    /// The first enable applies the state set in the inspector (the default NONE fires the Idle
    /// trigger), and each later re-enable replays the last state, or the one set while disabled.
    /// </summary>
    private void OnEnable()
    {
        switchStateTo(state);
    }

    // Update is called once per frame
    void Update()
    {
        // A trigger fires only on a change, so a state held over many frames fires once.
        if (state != currentState)
        {
            switchStateTo(state);
        }
    }

    public void switchStateTo(AvatarStateType s)
    {
        // The Animator is looked up on every call. GetComponentInChildren also searches this
        // object itself and returns the first Animator it finds.
        Animator threeD = gameObject.transform.GetComponentInChildren<Animator>();
        // The branch for each type maps states to triggers in the same way; for example, QUIZZING
        // fires Question and CLOSED fires Closed.
        if (avatar == AvatarType.PARROT)
        {
            switch (s) {
                case AvatarStateType.FLYING:
                    threeD.SetTrigger(FlyingHash);
                    break;
                case AvatarStateType.IDLE:
                    threeD.SetTrigger(IdleHash);
                    break;
                case AvatarStateType.APPEARING:
                    threeD.SetTrigger(AppearingHash);
                    break;
                case AvatarStateType.OPEN:
                    threeD.SetTrigger(OpenHash);
                    break;
                case AvatarStateType.CLOSED:
                    threeD.SetTrigger(CloseHash);
                    break;
                case AvatarStateType.QUIZZING:
                    threeD.SetTrigger(QuestionHash);
                    break;
                default:
                    threeD.SetTrigger(IdleHash);
                    break;
            }

        }
        if (avatar == AvatarType.ROBOT)
        {
            switch (s)
            {
                case AvatarStateType.FLYING:
                    threeD.SetTrigger(FlyingHash);
                    break;
                case AvatarStateType.IDLE:
                    threeD.SetTrigger(IdleHash);
                    break;
                case AvatarStateType.APPEARING:
                    threeD.SetTrigger(AppearingHash);
                    break;
                case AvatarStateType.OPEN:
                    threeD.SetTrigger(OpenHash);
                    break;
                case AvatarStateType.CLOSED:
                    threeD.SetTrigger(CloseHash);
                    break;
                case AvatarStateType.QUIZZING:
                    threeD.SetTrigger(QuestionHash);
                    break;
                default:
                    threeD.SetTrigger(IdleHash);
                    break;
            }
        }
        if (avatar == AvatarType.UFO)
        {
            switch (s)
            {
                case AvatarStateType.FLYING:
                    threeD.SetTrigger(FlyingHash);
                    break;
                case AvatarStateType.IDLE:
                    threeD.SetTrigger(IdleHash);
                    break;
                case AvatarStateType.APPEARING:
                    threeD.SetTrigger(AppearingHash);
                    break;
                case AvatarStateType.OPEN:
                    threeD.SetTrigger(OpenHash);
                    break;
                case AvatarStateType.CLOSED:
                    threeD.SetTrigger(CloseHash);
                    break;
                case AvatarStateType.QUIZZING:
                    threeD.SetTrigger(QuestionHash);
                    break;
                default:
                    threeD.SetTrigger(IdleHash);
                    break;
            }
        }
        if (avatar == AvatarType.MONSTER)
        {
            switch (s)
            {
                case AvatarStateType.FLYING:
                    threeD.SetTrigger(FlyingHash);
                    break;
                case AvatarStateType.IDLE:
                    threeD.SetTrigger(IdleHash);
                    break;
                case AvatarStateType.APPEARING:
                    threeD.SetTrigger(AppearingHash);
                    break;
                case AvatarStateType.OPEN:
                    threeD.SetTrigger(OpenHash);
                    break;
                case AvatarStateType.CLOSED:
                    threeD.SetTrigger(CloseHash);
                    break;
                case AvatarStateType.QUIZZING:
                    threeD.SetTrigger(QuestionHash);
                    break;
                default:
                    threeD.SetTrigger(IdleHash);
                    break;
            }
        }
        // Both fields are set so that Update sees no difference and does not fire the trigger
        // again, and a direct call also updates the public field.
        state = s;
        currentState = s;
    }
}
