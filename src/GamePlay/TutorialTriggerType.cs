namespace GamePlay
{
/// <summary>
/// What a tutorial trigger on the track asks the player to do (OneTutorialTrigger, TutorialCtrl).
/// NOT_SELECTED comes first so a trigger left unset in the inspector is reported and ignored.
/// </summary>
public enum TutorialTriggerType
{
    NOT_SELECTED,
    ACCELERATE,
    BRAKE,
    HAND_BRAKE,
    FINISH,
    TURN_LEFT,
    TURN_RIGHT,
    CAMERA,
    NOS_START,
    NOS_STOP_OR_HANDBRAKE
}
}
