// The host's part: builds one school level of the game's components the way a scene load does (each
// object inactive while its fields are filled, then activated), runs the frame loop until the level's
// mission is complete, then prints the level time and the player's money.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// A new object with one component: a root starts inactive, a child is inactive with its parent.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        // Only a root is deactivated itself; a child keeps its own active flag and is held
        // inactive by its inactive parent, so it wakes together with that parent once the parent
        // is set active.
        if (parent == null)
        {
            go.SetActive(false);
        }
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    static int Main()
    {
        var dayTime = Add<LanvozaDayTimeSystem>("DayTimeSystem");
        dayTime.sun = Add<Light>("Sun", dayTime.transform);
        RenderSettings.skybox = new Material();
        dayTime.AddNewData();
        dayTime.ClearNowCurveData();
        // Three light keys: noon gets full light 1 and the hours 0 and 24 get 0.2, so the sky
        // colour is (0.3, 0.5, 1) at 12 and (0.06, 0.1, 0.2) at 0 and 24; each set of field values
        // is passed to SettingNowValue in turn.
        foreach (float hour in new[] { 0f, 12f, 24f })
        {
            float light = hour == 12 ? 1 : 0.2f;
            dayTime.nowTime = hour;
            dayTime.sunColor = new Color(light, light, light);
            dayTime.skyColor = new Color(0.3f * light, 0.5f * light, light);
            dayTime.skyBoxColor = dayTime.skyColor;
            dayTime.shadowStrength = light;
            dayTime.SettingNowValue();
        }
        dayTime.timeInitType = LanvozaDayTimeSystem.TimeInitType.FieldValue;
        // The loop left nowTime at 24, so the start hour is set again here, before the object is
        // activated.
        dayTime.nowTime = 8;
        dayTime.gameObject.SetActive(true);

        var dayNight = Add<DayNightItem>("StreetLamps");
        dayNight.dayItem = new[] { new GameObject("LampOff") };
        dayNight.nightItem = new[] { new GameObject("LampOn") };
        dayNight.gameObject.SetActive(true);

        var school = Add<FinishSchool>("FinishSchool");
        school.maincamera = Add<Camera>("MainCamera", school.transform);
        school.animationStudentCount = 3;
        school.peopleload = Add<PeoplePrefabLoader>("PeopleLoader", school.transform);
        // The list holds one prefab, so RandomDancePeoplePrefab, which draws an index from 0 up to
        // but not including the count, always returns this student.
        school.peopleload.dancePeoplePrefabs.Add(Add<DancePeople>("Student"));
        var stop = Add<FinishSchoolAnimationPoint>("SchoolStop", school.transform);
        stop.transform.position = new Vector3(10, 0, 5);
        stop.targetCamera = Add<Camera>("StopCamera", stop.transform);
        stop.targetCamera.enabled = false;
        stop.targetCamera.transform.position = new Vector3(10, 4, -4);
        stop.cameraTween = stop.targetCamera.gameObject.AddComponent<CameraTween>();
        // The stop camera stands at (10, 4, -4), and its tween ends at (10, 3, 2) after 2 seconds;
        // CameraTween starts from wherever the camera stands when Play is called.
        stop.cameraTween.endPosition = new Vector3(10, 3, 2);
        stop.cameraTween.duration = 2;
        // One stand point for each animated student: 3 points at x 9, 10 and 11, all at y 0.5 and
        // z 6, each parented to the stop.
        for (int i = 0; i < school.animationStudentCount; i++)
        {
            Transform point = new GameObject("StandPoint" + i).transform;
            point.parent = stop.transform;
            point.position = new Vector3(9 + i, 0.5f, 6);
            stop.studentPosition.Add(point);
        }
        school.startschoolPoints.Add(stop);
        school.gameObject.SetActive(true);

        var node = Add<InitLevelDataNode>("SchoolStartNode");
        node.transform.position = new Vector3(11, 0, 3);
        node.isStartAnimation = true;
        node.isFinishAnimationStart = true;
        node.gameObject.SetActive(true);

        var rule = Add<CarParkGameRule>("CarParkGameRule");
        rule.uiCtrl = Add<GameUIControl>("UIControl", rule.transform);
        rule.skipAnimationButton = Add<Button>("SkipButton", rule.transform);
        // The button stays hidden until ToggleSkipAnimationButton shows it.
        rule.skipAnimationButton.gameObject.SetActive(false);
        Add<HideUiSprite>("Speedometer", rule.transform);
        // CarParkGameRule.Start initialises and starts this node, so the level begins when that
        // Start runs, not here.
        rule.firstNode = node;
        rule.gameObject.SetActive(true);

        // The level runs until the start node completes or 1000 frames have passed.
        for (int frame = 0; frame < 1000 && !node.isComplete; frame++)
        {
            PlayerLoop.RunFrame(0.02f);
        }
        // levelTime is printed with two decimals, so 12.3456 shows as 12.35.
        Console.WriteLine("Level time: " + rule.levelTime.ToString("F2") + " s");
        // global:: is needed because, inside Program, the name Main means the method Program.Main,
        // not the Main class.
        Console.WriteLine("Money: " + global::Main.Sington().GetUserData().money);
        // The exit code is 0 when the node completed and 1 when the frame limit ran out first.
        return node.isComplete ? 0 : 1;
    }
}
