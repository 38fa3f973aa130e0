namespace GamePlay
{
/// <summary>
/// Kind of bonus popup shown on the gameplay HUD (PopupGamePlayMngr, OnePopupItem). NOT_SELECTED
/// comes first so a prefab whose type was never chosen reads as "not selected".
/// </summary>
public enum PopupItemType
{
    NOT_SELECTED,
    DRIFT,
    OFF_ROAD,
    ON_AIR,
    OPONENT_CONTACT,
    PERFECT_DRIVE,
    KNOCKOUT
}
}
