using GamePlay;
using UnityEngine;

/// <summary>
/// The "Tutorial_Level" scene: the race scene's track, managers, cameras and windows for the
/// player's car alone, plus the tutorial controller, its triggers along the normal layout and the
/// window of hint popups. No level manager: the tutorial keeps its own lap and racer count.
/// </summary>
public static partial class RaceScene
{
    public static void BuildTutorial()
    {
        // Built first: the initializer's Awake looks for it to keep the track's normal direction.
        TutorialCtrl tutorial = SceneKit.Add<TutorialCtrl>("TutorialCtrl", null);
        tutorial.EnableTutorialInThisScene = true;
        // The first level of the first competition, on the race track at build index 2.
        tutorial.LevelAfterTutorial = ((solneNiaSeasonList)Resources.Load("solneNiaSeasonList")).solneNiaSeasons[0].SeasonLevels[0];

        Tracks();
        Managers().NumberOfLaps = 2;
        Racers().noOfAIPlayers = 0;
        Ground();
        Cameras();
        GamePlayRootUiCtrl root = Ui();
        root.GamePlayWndTutorialPopupsObj = TutorialPopups(root.transform);

        // Timed hints on the first half of the loop: at full gas each one's 0.35 s is over before
        // the next trigger, and none shows when the start's accelerate hint ends 5 s after the
        // countdown. The finish comes on the first of two laps: the next race loads 2 s after it,
        // before even the fastest car (upgraded, with NOS) ends the race; its time outlasts that
        // load, so it fires once.
        Transform triggers = SceneKit.Node("TutorialTriggers").transform;
        TutorialTrigger(triggers, TutorialTriggerType.TURN_RIGHT, 11f, 0.35f);
        TutorialTrigger(triggers, TutorialTriggerType.BRAKE, 19.5f, 0.35f);
        TutorialTrigger(triggers, TutorialTriggerType.ACCELERATE, 32f, 0.35f);
        TutorialTrigger(triggers, TutorialTriggerType.HAND_BRAKE, 38.5f, 0.35f);
        TutorialTrigger(triggers, TutorialTriggerType.CAMERA, 48f, 0.35f);
        TutorialTrigger(triggers, TutorialTriggerType.NOS_START, 59f, 0.35f);
        TutorialTrigger(triggers, TutorialTriggerType.NOS_STOP_OR_HANDBRAKE, 81f, 0.35f);
        TutorialTrigger(triggers, TutorialTriggerType.TURN_LEFT, 114f, 0.35f);
        TutorialTrigger(triggers, TutorialTriggerType.FINISH, 132f, 3f);
        SceneKit.EffectSounds();
    }

    static void TutorialTrigger(Transform parent, TutorialTriggerType type, float s, float timeToHide)
    {
        OneTutorialTrigger trigger = SceneKit.Add<OneTutorialTrigger>("Trigger" + type, parent);
        trigger.TriggerType = type;
        trigger.IsTimedPopup = true;
        trigger.TimeToHide = timeToHide;
        trigger.transform.position = OnLoop(1f, s);
        trigger.transform.rotation = Heading(1f, s);
        BoxCollider box = trigger.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(24f, 6f, 1f);
        box.isTrigger = true;
    }

    // A hint: a caption, hidden until its trigger shows it.
    static GameObject Hint(string name, Transform parent, string caption)
    {
        GameObject hint = Labelled(name, parent, caption);
        hint.SetActive(false);
        return hint;
    }

    static GameObject TutorialPopups(Transform canvas)
    {
        GamePlayWndTutorialPopups popups;
        Transform t, vr;
        GameObject window = Window("WndTutorialPopups", canvas, out popups, out t, out vr);
        popups.PivotTutor_Accelerate_Obj_2d = Hint("Accelerate", t, "Hold the gas to speed up");
        popups.PivotTutor_Accelerate_Obj_3d = Hint("Accelerate3d", vr, "Hold the gas to speed up");
        popups.PivotTutor_TurnRight_Obj_2d = Hint("TurnRight", t, "Steer right");
        popups.PivotTutor_TurnRight_Obj_3d = Hint("TurnRight3d", vr, "Steer right");
        popups.PivotTutor_TurnLeft_Obj_2d = Hint("TurnLeft", t, "Steer left");
        popups.PivotTutor_TurnLeft_Obj_3d = Hint("TurnLeft3d", vr, "Steer left");
        popups.PivotTutor_Brake_Obj_2d = Hint("Brake", t, "Press the brake to slow down");
        popups.PivotTutor_Brake_Obj_3d = Hint("Brake3d", vr, "Press the brake to slow down");
        popups.PivotTutor_HandBrake_Obj_2d = Hint("HandBrake", t, "Swipe down for the hand brake");
        popups.PivotTutor_HandBrake_Obj_3d = Hint("HandBrake3d", vr, "Swipe down for the hand brake");
        popups.PivotTutor_Camera_Obj_2d = Hint("Camera", t, "Tap the camera button to change the view");
        popups.PivotTutor_Camera_Obj_3d = Hint("Camera3d", vr, "Tap the camera button to change the view");
        popups.PivotTutor_NosStart_Obj_2d = Hint("NosStart", t, "Swipe up to fire the NOS");
        popups.PivotTutor_NosStart_Obj_3d = Hint("NosStart3d", vr, "Swipe up to fire the NOS");
        popups.PivotTutor_NosStopOrHandBrake_Obj_2d = Hint("NosStop", t, "Swipe down to stop the NOS");
        popups.PivotTutor_NosStopOrHandBrake_Obj_3d = Hint("NosStop3d", vr, "Swipe down to stop the NOS");
        popups.WndFadeIn_2D = Hint("FadeIn", t, "Tutorial passed! The race starts");
        popups.WndFadeIn_3D = Hint("FadeIn3d", vr, "Tutorial passed! The race starts");
        return window;
    }
}
