// "Fort Pawprint", the base: SceneSetter, the follow camera, the exit paired with "TStoFP" (where a new game
// starts), the canvases the scripts look up, the SaveGraphic and ResetGame's button.
using UnityEngine;
using UnityStandardAssets._2D;

public static partial class World
{
    [Scene("Fort Pawprint")]
    static void FortPawprint()
    {
        Obj("SceneSetter").With<SceneSetter>();
        FollowCamera();
        Obj("Main Camera").With<Camera>();

        GameObject exit = Obj("TStoFP").At(4, -2);
        exit.tag = "LevelExit";
        Obj("StartPoint", Obj("Entrance", exit)).At(1.5f, 0);

        GameObject notifications = Obj("NotificationCanvas");
        notifications.With<Canvas>();
        notifications.With<CameraSetter>();
        GameObject menus = Obj("Menus");
        Obj("MenuHolderC", menus).With<Canvas>();
        GameObject saveGraphic = Obj("SaveGraphic");
        saveGraphic.With<Animator>();
        saveGraphic.With<GeneralFunctions>();
        UIButton("Button-ResetGame", menus).With<ResetGame>();
    }

    // the camera that follows the player (SceneSetter points it, ControllingCameraAspect fits its view)
    static void FollowCamera()
    {
        GameObject container = Obj("MainCameraContainer");
        container.With<Animator>();
        GameObject follow = Obj("MainCameraPlayerFollow", container);
        follow.tag = "MainCamera";
        follow.transform.localPosition = new Vector3(0, 0, -10);
        follow.With<Camera>();
        follow.With<Camera2DFollow>(c => c.target = container.transform);
        follow.With<ControllingCameraAspect>();
    }
}
