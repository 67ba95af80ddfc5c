using System.Collections;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TruckTests : LevelTest
{
    /// <summary>J29: the bin asks for a collect; the whole sequence runs through the arm button and moves the bin's weight into the truck.</summary>
    [Fact]
    public void CollectMovesTheBinsWeightIntoTheTruck()
    {
        CarParkGameRule rule = Play(4);
        TrashcanControl bin = Part("Bin").GetComponent<TrashcanControl>();
        Enter("Bin");
        Assert.True(Shown(rule.uiCtrl.collectTrashButton));
        Enter("Bin", false);
        Assert.False(Shown(rule.uiCtrl.collectTrashButton));
        Enter("Bin");
        rule.CollectTrashButtonClick();
        Assert.False(rule.userCar.canControl);
        Until(() => Shown(rule.uiCtrl.arcShapeActionButton));
        EngineHost.Run(3);
        Assert.True(rule.trashmaster.inActionState);
        Assert.Equal(0, rule.levelMissionInfo.trashmasterCurrentTrashWeightValue);
        rule.ArcShapeActionButtonClick();
        Until(() => !rule.trashmaster.inActionState);
        EngineHost.Run(1);
        Assert.Equal(50, rule.levelMissionInfo.trashmasterCurrentTrashWeightValue);
        Assert.True(bin.HasClear);
        Assert.False(bin.currentTrash);
        Assert.Equal(Part("Bin").transform.parent, rule.levelTrashcanCreator.transform);
        Assert.True(rule.userCar.canControl);
        Assert.True(rule.trashmaster.isOpenCapClampState);
        Enter("Bin", false);
        Enter("Bin");
        Assert.False(Shown(rule.uiCtrl.collectTrashButton));
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J30: dumping backs the truck up and moves the load into the mission; a dump that leaves trash keeps the level going
    /// (and calls its caller back), the last one wins.</summary>
    [Fact]
    public void DumpDeliversTheLoadAndWins()
    {
        CarParkGameRule rule = Play(4);
        Collect();
        Collect("Bin2");
        Vector3 at = rule.userCar.transform.position;
        Enter("GuideBin");
        Enter("GuideDump");
        rule.ClearTrashButtonClick();
        EngineHost.Run(2.5f);
        Assert.True(Vector3.Distance(at, rule.userCar.transform.position) > 2.9f);
        Until(() => !rule.trashmaster.inActionState);
        Assert.True(Vector3.Distance(at, rule.userCar.transform.position) < 0.01f);
        EngineHost.Run(1);
        Assert.Equal(0, rule.levelMissionInfo.trashmasterCurrentTrashWeightValue);
        Assert.False(rule.hasWin);
        Assert.True(rule.trashmaster.isOpenCapClampState);
        Assert.True(rule.userCar.canControl);
        int cleared = 0;
        rule.trashmasterAnimator.ClearTrash(() => cleared++);
        Until(() => !rule.trashmaster.inActionState);
        Assert.Equal(1, cleared);
        Collect("Bin3");
        Dump();
        Assert.True(rule.hasWin);
        Assert.Equal(GameState.win, rule.gameState);
        Assert.False(rule.trashmaster.isOpenCapClampState);
    }

    /// <summary>J31: with the level's three 50 kg bins the truck fills up and the hints tell to dump, then to collect again.</summary>
    [Fact]
    public void CapacityHints()
    {
        CarParkGameRule rule = Play(4);
        Text tip = rule.trashmasterCapacityTips.infoTextMesh;
        Collect();
        Collect("Bin2");
        EngineHost.Run(1.1f);
        Assert.Equal("Time to clear the trash!", tip.text);
        Enter("Bin3");
        Assert.False(Shown(rule.uiCtrl.collectTrashButton));
        EngineHost.Run(0.1f);
        Assert.Equal("Not enough space for the next trashcan!", tip.text);
        Dump();
        EngineHost.Run(1.1f);
        Assert.Equal("The truck is empty: collect some trash!", tip.text);
    }

    /// <summary>J31: levels up to 3 give no text hints; level 3 shows its own tip when the full truck reaches a bin.</summary>
    [Fact]
    public void EarlyLevelsUseTipsInsteadOfHints()
    {
        CarParkGameRule rule = Play(3);
        Collect();
        Collect("Bin2");
        Assert.Null(Find<Tip>());
        Enter("Bin3");
        EngineHost.Run(1.1f);
        Assert.Equal("", rule.trashmasterCapacityTips.infoTextMesh.text);
        Assert.NotNull(Find<Tip>());
    }

    /// <summary>J32: skipping fast-forwards the truck's sequences; from level 4 on only, where the skip button shows.</summary>
    [Fact]
    public void SkipFastForwardsTheAnimation()
    {
        CarParkGameRule rule = Play(4);
        Enter("Bin");
        rule.CollectTrashButtonClick();
        EngineHost.Run(1.1f);
        Assert.True(Shown(rule.uiCtrl.skipButton));
        rule.OnSkipTrashmasterAnimation();
        Assert.False(Shown(rule.uiCtrl.skipButton));
        Until(() => Shown(rule.uiCtrl.arcShapeActionButton), 1.5f);
        rule.ArcShapeActionButtonClick();
        EngineHost.Run(0.6f);
        rule.OnSkipTrashmasterAnimation();
        Until(() => !rule.trashmaster.inActionState, 1.5f);
        Assert.Equal(50, rule.levelMissionInfo.trashmasterCurrentTrashWeightValue);
        Assert.False(rule.trashmaster.inSkip);
        Assert.Equal(rule.trashmaster.Worker.transform.localPosition, Vector3.zero);
        rule = Play(3);
        Enter("Bin");
        rule.CollectTrashButtonClick();
        EngineHost.Run(1.1f);
        Assert.False(Shown(rule.uiCtrl.skipButton));
    }

    /// <summary>J33: the camera button cycles the views while driving; collect and dump switch to their action views and back.</summary>
    [Fact]
    public void CameraCyclesAndFollowsTheActions()
    {
        CarParkGameRule rule = Play(4);
        SmoothFollow cam = rule.followCamera;
        string start = cam.cameraName;
        rule.uiCtrl.CameraNextChange();
        string second = cam.cameraName;
        rule.uiCtrl.CameraNextChange();
        rule.uiCtrl.CameraNextChange();
        Assert.Equal(new[] { "Camera1", "Camera2", "Camera1" }, new[] { start, second, cam.cameraName });
        Enter("Bin");
        rule.CollectTrashButtonClick();
        EngineHost.Run(0.1f);
        Assert.Equal("CollectView", cam.cameraName);
        Assert.Equal("CollectView", rule.cameraTransform.parent.name);
        rule.uiCtrl.CameraNextChange();
        rule.NextCameraView();
        Assert.Equal("CollectView", cam.cameraName);
        Until(() => Shown(rule.uiCtrl.arcShapeActionButton));
        rule.ArcShapeActionButtonClick();
        Until(() => !rule.trashmaster.inActionState);
        Assert.Equal("Camera1", cam.cameraName);
        Assert.Same(rule.cameraNormalParent, rule.cameraTransform.parent);
        Enter("GuideBin");
        Enter("GuideDump");
        rule.ClearTrashButtonClick();
        Assert.Equal("ClearView", cam.cameraName);
    }

    /// <summary>J27: the control scheme is chosen once by default, saved when changed; the dashboard shows time and speed.</summary>
    [Fact]
    public void ControlSchemeIsSavedAndDashboardShown()
    {
        CarParkGameRule rule = Play(4, 0.1f);
        CtrlChoose ctrl = Find<CtrlChoose>();
        Assert.Equal(0, PlayerPrefs.GetInt("CtrlType", -1));
        Assert.True(ctrl.yess[0].activeSelf);
        ctrl.Choose3();
        Assert.True(ctrl.yess[2].activeSelf && !ctrl.yess[0].activeSelf);
        rule.userCar.speed = 42.7f;
        DirCtrl dir = Find<DirCtrl>();
        dir.OnDown();
        dir.button.Press();
        Assert.Equal(-1, CnInputManager.GetAxis("Vertical"));
        EngineHost.Step();
        Assert.Equal("42KM/H", rule.uiCtrl.carSpeedText.text);
        Assert.Equal("02:59", rule.uiCtrl.gameTimeText.text);
        Restart();
        Play(4, 0.1f);
        ctrl = Find<CtrlChoose>();
        Assert.True(ctrl.yess[2].activeSelf && !ctrl.yess[0].activeSelf);
        Assert.Equal(2, ctrl.nowChoose);
    }

    /// <summary>J49: V rides the car in front of the trigger, C gets off at the trigger.</summary>
    [Fact]
    public void RideAndUnrideKeys()
    {
        CarParkGameRule rule = Play(4, 0.1f);
        RideTriger ride = Find<RideTriger>();
        VehicleController vehicle = ride.car.GetComponent<VehicleController>();
        EngineHost.PressKey(KeyCode.V);
        EngineHost.Run(1.1f);
        Assert.True(vehicle.isCanUse);
        Assert.False(rule.player.activeSelf);
        Assert.Same(ride.car.transform, rule.followCamera.target);
        EngineHost.PressKey(KeyCode.C);
        EngineHost.Run(1.1f);
        Assert.False(vehicle.isCanUse);
        Assert.True(rule.player.activeSelf);
        Assert.Equal(ride.transform.position, rule.player.transform.position);
        Assert.Equal("Camera1", rule.followCamera.cameraName);
    }
}
