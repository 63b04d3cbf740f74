/*
 * Scene tests for level-side behaviour: the day-time cycle and what it drives (sun light, ambient
 * and skybox colours, day/night objects, lightmap material values), the school cutscene played
 * when the first level node starts, and smaller car, reward, counter and stand-point behaviours.
 * Static builders assemble the object graphs each test needs, and Activate is called only after
 * every field and child is wired. Time moves forward only through Frames, so the frame counts in
 * each test are the timing under test, and changing one shifts when an assertion runs.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TimeInit = LanvozaDayTimeSystem.TimeInitType;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Parents the new point and then sets its world position, not a local one. This is why
    /// StandPointsAreChildrenWorldPositions can expect the exact vectors passed in even though
    /// their parent sits at (9, 9, 9).
    /// </summary>
    static Transform Point(Transform parent, Vector3 position)
    {
        var p = new GameObject("Point").transform;
        p.parent = parent;
        p.position = position;
        return p;
    }

    /// <summary>
    /// Builds a day-time component with one data set whose curves get keys at hours 0, 12 and 24:
    /// level 1 at noon and 0.2 at both ends. Each key writes sun colour, a green sky colour, a red
    /// skybox tint and shadow strength. Each SettingNowValue call stores the current field values
    /// at nowTime. The start mode and hour are set after the keys, and the component is activated
    /// last.
    /// </summary>
    static LanvozaDayTimeSystem Sky(float hour, TimeInit type = TimeInit.FieldValue)
    {
        Frames(1);
        var d = Add<LanvozaDayTimeSystem>("Sky");
        d.sun = Add<Light>("Sun", d.transform);
        // A skybox material is assigned because the lighting step is checked through the _Tint
        // colour on RenderSettings.skybox.
        RenderSettings.skybox = new Material();
        d.AddNewData();
        d.ClearNowCurveData();
        foreach (float h in new[] { 0f, 12f, 24f })
        {
            float l = h == 12 ? 1 : 0.2f;
            d.nowTime = h;
            d.sunColor = new Color(l, l, l);
            d.skyColor = new Color(0, l, 0);
            d.skyBoxColor = new Color(l, 0, 0);
            d.shadowStrength = l;
            d.SettingNowValue();
        }
        d.timeInitType = type;
        d.nowTime = hour;
        return Activate(d);
    }

    /// <summary>
    /// Returned inactive so callers can set fields or add children, such as a HideUiSprite, before
    /// the rule starts. HideUiSpriteJoinsCutsceneUi expects such a child to end up in
    /// uiCtrl.gameUIControl.
    /// </summary>
    static CarParkGameRule Rule()
    {
        var rule = Add<CarParkGameRule>("Rule");
        rule.uiCtrl = Add<GameUIControl>("UIControl", rule.transform);
        rule.skipAnimationButton = Add<Button>("Skip", rule.transform);
        return rule;
    }

    /// <summary>
    /// Builds a school with one stop at (10, 0, 5) and a first level node at (11, 0, 3) that is
    /// flagged to start and finish with an animation. The stop has a disabled camera whose tween
    /// ends at (0, 0, 4) after 2 seconds, plus three student points at x = 9, 10, 11, y = 0.5, z =
    /// 6. School and node are activated before the rule, which takes the node as firstNode and a
    /// Speedometer child as cutscene UI.
    /// </summary>
    static (CarParkGameRule, InitLevelDataNode, FinishSchool, FinishSchoolAnimationPoint) School()
    {
        var school = Add<FinishSchool>("School");
        school.maincamera = Add<Camera>("Main", school.transform);
        school.animationStudentCount = 3;
        school.peopleload = Add<PeoplePrefabLoader>("Loader", school.transform);
        school.peopleload.dancePeoplePrefabs.Add(Add<DancePeople>("Student"));
        var stop = Add<FinishSchoolAnimationPoint>("Stop", school.transform);
        stop.transform.position = new Vector3(10, 0, 5);
        stop.targetCamera = Add<Camera>("StopCamera", stop.transform);
        stop.targetCamera.enabled = false;
        stop.cameraTween = stop.targetCamera.gameObject.AddComponent<CameraTween>();
        stop.cameraTween.endPosition = new Vector3(0, 0, 4);
        stop.cameraTween.duration = 2;
        for (int i = 0; i < 3; i++)
        {
            stop.studentPosition.Add(Point(stop.transform, new Vector3(9 + i, 0.5f, 6)));
        }
        school.startschoolPoints.Add(stop);
        Activate(school);
        var node = Add<InitLevelDataNode>("Node");
        node.transform.position = new Vector3(11, 0, 3);
        node.isStartAnimation = node.isFinishAnimationStart = true;
        Activate(node);
        var rule = Rule();
        Add<HideUiSprite>("Speedometer", rule.transform);
        rule.firstNode = node;
        Activate(rule);
        return (rule, node, school, stop);
    }

    [Fact]
    public void DayTimeStartsAdvancesAndLightsFromCurves()
    {
        // LocalTime mode is expected to start at the clock hour plus minutes over 60. The 0.04
        // margin lets the hour move slightly before it is read.
        var now = System.DateTime.Now;
        Assert.InRange(Sky(3, TimeInit.LocalTime).nowTime - now.Hour - now.Minute / 60f, 0, 0.04f);
        // LastTime mode ignores the hour given to Sky and resumes from the saved 20. One AddTime
        // call is expected to reach 21.04, which is also saved, and PlayerLoop.Clear leaves that
        // saved value in place.
        PlayerPrefs.SetFloat("LanvozaDayTimeSystem_NowTime", 20);
        var d = Sky(5, TimeInit.LastTime);
        d.AddTime();
        Assert.Equal(21.04f, d.nowTime, 3);
        PlayerLoop.Clear();
        Assert.Equal(21.04f, PlayerPrefs.GetFloat("LanvozaDayTimeSystem_NowTime"), 3);
        Assert.Equal(5, d.nowTime);

        d = Sky(8);
        // Ten frames are expected to move the hour from 8 to 8.04. The pitch range brackets 8.04 ×
        // 15 − 90 = 30.6 degrees, which fits 15 degrees per hour with 0 at hour 6.
        Frames(10);
        Assert.Equal(8.04f, d.nowTime, 3);
        var data = d.datas[0];
        Assert.True(d.sun.shadows == LightShadows.Soft && d.sun.intensity == 1);
        Assert.Equal(data.shadowCurve.Evaluate(d.nowTime), d.sun.shadowStrength);
        Assert.InRange(d.sun.transform.eulerAngles.x, 30.6f, 30.8f);
        Assert.Equal(data.lightColorCurve.GetColor(d.nowTime), d.sun.color);
        Assert.Equal(data.skyColorCurve.GetColor(d.nowTime), RenderSettings.ambientSkyColor);
        Assert.Equal(data.skyBoxColorCurve.GetColor(d.nowTime), RenderSettings.skybox.GetColor("_Tint"));
        // A second data set is added and selected, so SettingNowValue must write sunColor into
        // that set's light curve rather than the first one's.
        d.AddNewData();
        d.index = 1;
        d.SettingNowValue();
        Assert.Equal(d.sunColor, d.datas[1].lightColorCurve.GetColor(d.nowTime));
    }

    [Fact]
    public void DayTimeWrapsAndLightsOnlyBetween6And18()
    {
        // An hour just below 24 is expected to wrap to 0 on start. changeSpeed is zeroed so
        // NormalMode only applies lighting. The cases show the sun lit strictly between 6 and 18:
        // both bounds and a negative hour stay dark.
        var d = Sky(23.99f);
        Assert.Equal(0, d.nowTime);
        d.changeSpeed = 0;
        foreach (var (h, lit) in new[] { (-1f, false), (6f, false), (6.1f, true), (17.9f, true), (18f, false) })
        {
            d.nowTime = h;
            d.NormalMode();
            Assert.Equal(lit ? LightShadows.Soft : LightShadows.None, d.sun.shadows);
            Assert.Equal(lit ? 1 : 0, d.sun.intensity);
        }
    }

    [Fact]
    public void DayNightSwitchesItemsAndLightmaps()
    {
        // The noon sky is created first, before the lightmap handle and the day/night item. The
        // material value 5 survives the first frame, becomes 1 once the hour is 20 and 0 back at
        // noon. Day and Night start in the wrong states and are expected to be corrected as soon
        // as the item is activated.
        var d = Sky(12);
        var m = new Material();
        m.SetFloat("_LightValue", 5);
        var b = Add<BuildLightmapDayTimeHandle>("Build");
        b.buildMaterials = new[] { m };
        Activate(b);
        var n = Add<DayNightItem>("Lamps");
        GameObject day = new GameObject("Day"), night = new GameObject("Night");
        day.SetActive(false);
        n.dayItem = new[] { day };
        n.nightItem = new[] { night };
        Activate(n);
        Assert.True(day.activeSelf && !night.activeSelf);
        Frames(1);
        Assert.Equal(5, m.GetFloat("_LightValue"));
        d.nowTime = 20;
        Frames(1);
        Assert.Equal(1, m.GetFloat("_LightValue"));
        Assert.True(!day.activeSelf && night.activeSelf);
        d.nowTime = 12;
        Frames(1);
        Assert.Equal(0, m.GetFloat("_LightValue"));
        Assert.True(day.activeSelf && !night.activeSelf);
    }

    [Fact]
    public void SchoolCutscenePlaysAtNearestStopThenCompletes()
    {
        // The copied stop at (60, 0, 60) is farther from the node at (11, 0, 3) than the original
        // at (10, 0, 5), so only the original's camera should switch on. The bus tween starts at
        // scale zero and is expected to open when the cutscene ends.
        var (rule, node, school, stop) = School();
        var far = UnityEngine.Object.Instantiate(stop);
        far.transform.position = new Vector3(60, 0, 60);
        school.startschoolPoints.Add(far);
        var bus = Add<UITween>("Bus", rule.transform);
        bus.tweenName = "BusUI";
        bus.transform.localScale = Vector3.zero;
        // There are no students after 49 frames and three after 89, so the cutscene starts between
        // those frames, at about one second of level time. Students are expected on the ground (y
        // = 0, not the points' 0.5) and slightly behind their points in z.
        Frames(49);
        Assert.Empty(school.nowStudents);
        Frames(40);
        var kids = school.nowStudents.ToArray();
        Assert.Equal(3, kids.Length);
        foreach (var p in System.Array.ConvertAll(kids, k => k.transform.position))
        {
            Assert.True(p.y == 0 && p.x > 8.5f && p.x < 11.5f && p.z > 6.1f && p.z < 7);
        }
        Assert.True(stop.targetCamera.enabled && !far.targetCamera.enabled && !school.maincamera.enabled);
        Assert.False(rule.uiCtrl.gameUIControl[0].activeSelf || rule.CarControl);
        Assert.Null(MasterAudio.CurrentPlaylist);
        Assert.InRange(rule.levelTime, 0.98f, 1.05f);
        // After 175 more frames the node is complete and the students are destroyed. Camera, UI,
        // car control and the game1 playlist are restored, and the stop camera rests at its tween
        // end. exData holds the stop index and the finish flag, in that order.
        Frames(175);
        Assert.True(node.isComplete);
        Assert.All(kids, k => Assert.True(k == null));
        Assert.True(school.maincamera.enabled && !stop.targetCamera.enabled);
        Assert.Equal(new Vector3(0, 0, 4), stop.targetCamera.transform.position);
        Assert.True(rule.uiCtrl.gameUIControl[0].activeSelf && rule.CarControl);
        Assert.Equal("game1", MasterAudio.CurrentPlaylist);
        Assert.Equal(Vector3.one, bus.transform.localScale);
        Assert.InRange(rule.levelTime, 1, 2.2f);
        Assert.Equal("[SchoolAnimationIndex, 0] [isFinishAnimationStart, True]", string.Join(" ", node.exData));

        // After the GetPos message, a child point under the node is expected to be the first
        // result of GetRandomVector. The other two results fall in x 10 to 11, y 0, z 0 to 5.
        var up = Point(node.transform, new Vector3(1, 2, 3));
        node.gameObject.SendMessage("GetPos");
        var list = node.GetRandomVector(3);
        Assert.Equal(3, list.Count);
        Assert.Equal(up.position, list[0]);
        foreach (var v in list.GetRange(1, 2))
        {
            Assert.True(v.x >= 10 && v.x <= 11 && v.y == 0 && v.z >= 0 && v.z <= 5);
        }
        // randomRotationValue sets the spread around the input y angle: 0 returns exactly 90, and
        // 1 keeps all twenty draws within 89 to 91.
        school.randomRotationValue = 0;
        Assert.Equal(90, school.RandomRotationAngle(new Vector3(1, 90, 2)).y);
        school.randomRotationValue = 1;
        for (int i = 0; i < 20; i++)
        {
            Assert.InRange(school.RandomRotationAngle(new Vector3(1, 90, 2)).y, 89, 91);
        }
    }

    [Fact]
    public void SkipButtonEndsSchoolCutscene()
    {
        // Skipping ends the cutscene within one frame: students are destroyed, the main camera and
        // game UI return, and the skip button hides. The node still needs later frames to
        // complete. PlayAnimation(null) changes nothing visible, PlayAnimation(node) replays with
        // three students, and PlayEvent ends that replay within 110 frames.
        var (rule, node, school, stop) = School();
        Frames(90);
        var kids = school.nowStudents.ToArray();
        Assert.Equal(3, kids.Length);
        rule.skipAnimationButton.onClick.Invoke();
        Frames(1);
        Assert.All(kids, k => Assert.True(k == null));
        Assert.True(school.maincamera.enabled && !stop.targetCamera.enabled);
        Assert.True(rule.uiCtrl.gameUIControl[0].activeSelf && !rule.skipAnimationButton.gameObject.activeSelf);
        Frames(75);
        Assert.True(node.isComplete);
        school.PlayAnimation(null);
        Assert.True(school.maincamera.enabled && !rule.skipAnimationButton.gameObject.activeSelf);
        school.PlayAnimation(node);
        Assert.True(school.nowStudents.Count == 3 && !school.maincamera.enabled);
        school.PlayEvent();
        Frames(110);
        Assert.True(school.maincamera.enabled && school.nowStudents.Count == 0);
    }

    [Fact]
    public void HideUiSpriteJoinsCutsceneUi()
    {
        var rule = Rule();
        var hide = Add<HideUiSprite>("Speedometer", rule.transform);
        Activate(rule);
        Frames(1);
        Assert.Equal(new[] { hide.gameObject }, rule.uiCtrl.gameUIControl);
    }

    [Fact]
    public void NosAndEngineSmokeToggle()
    {
        // NosToogle and EnginStart each switch only their own particle object, in either
        // direction.
        var nos = Activate(Add<NosControl>("Car"));
        nos.nosSystem = Add<ParticleSystem>("Nos", nos.transform);
        nos.enginSmoke = Add<ParticleSystem>("Smoke", nos.transform);
        nos.NosToogle(false);
        nos.EnginStart(true);
        Assert.True(!nos.nosSystem.gameObject.activeSelf && nos.enginSmoke.gameObject.activeSelf);
        nos.NosToogle(true);
        nos.EnginStart(false);
        Assert.True(nos.nosSystem.gameObject.activeSelf && !nos.enginSmoke.gameObject.activeSelf);
    }

    [Fact]
    public void RandomSkinReplacesAllWheelsThenPreviousSkin()
    {
        // Both wheel renderers carry sourceMaterial in their second slot. After GetRendererList
        // and start, that slot holds the target and the body slot is kept. RandomSkip then
        // replaces the target applied before, since b appears where a was.
        var skin = Add<RandomSkin>("Car");
        Material body = new Material(), a = new Material(), b = new Material();
        skin.sourceMaterial = new Material();
        skin.targetMaterialList.Add(a);
        for (int i = 0; i < 2; i++)
        {
            Add<Renderer>("Wheel", skin.transform).sharedMaterials = new[] { body, skin.sourceMaterial };
        }
        skin.GetRendererList();
        Activate(skin);
        Frames(1);
        Assert.Equal(2, skin.targetRendererList.Count);
        Assert.All(skin.targetRendererList, r => Assert.Equal(new[] { body, a }, r.sharedMaterials));
        skin.targetMaterialList[0] = b;
        skin.RandomSkip();
        Assert.All(skin.targetRendererList, r => Assert.Equal(new[] { body, b }, r.sharedMaterials));
    }

    [Fact]
    public void LevelRewardMultiplyRaisesCountersAndMoney()
    {
        // With 300 earned this level, LevelRewardMultiply hides the reward panel (scale zero),
        // raises stored money to 1300, shows +300 and plays the Buy sound. Over the next frames
        // both counters rise by 300: 100 to 400 and 900 to 1200.
        var rule = Rule();
        rule.uiCtrl.nowGameGetMoney = 300;
        Activate(rule);
        var r = Add<RewardMoneyScript>("Reward");
        r.showMoney = Add<Text>("Pop", r.transform);
        r.showMoney.gameObject.SetActive(false);
        var pop = r.showMoney.gameObject.AddComponent<UITween>();
        r.Oextrat = Add<TextChangeAnimation>("Extra", r.transform);
        r.Totaltext = Add<TextChangeAnimation>("Total", r.transform);
        Activate(r);
        r.Oextrat.SetNum(100);
        r.Totaltext.SetNum(900);
        r.LevelRewardMultiply();
        Assert.Equal(Vector3.zero, r.transform.localScale);
        Assert.Equal(1300, global::Main.Sington().GetUserData().money);
        Assert.Equal("+300", r.showMoney.text);
        Assert.True(pop.gameObject.activeSelf && pop.transform.localScale.x == 0);
        Assert.Contains("Buy", MasterAudio.PlayingSounds);
        Frames(60);
        Assert.Equal(Vector3.one, pop.transform.localScale);
        Assert.Equal(400, r.Oextrat.GetNume());
        Assert.Equal(1200, r.Totaltext.GetNume());
    }

    [Fact]
    public void StandPointsAreChildrenWorldPositions()
    {
        var s = Add<StudentsStanPoint>("Stand");
        s.transform.position = new Vector3(9, 9, 9);
        Point(s.transform, new Vector3(1, 2, 3));
        Point(s.transform, new Vector3(4, 5, 6));
        // GetPoints runs after activation and is expected to list the children's world positions
        // in child order.
        Activate(s).GetPoints();
        Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) }, s.StandPoints);
    }

    [Fact]
    public void CountingReachesTargetWithPrefixOnce()
    {
        // SetNum shows the prefix and value at once. Counting from 200 to 500 is about halfway
        // (340 to 360) after 25 frames and exact by 65, with the end callback called once.
        var t = Activate(Add<TextChangeAnimation>("Count"));
        var text = t.GetComponent<Text>();
        int ends = 0;
        t.SetNum("$", 200);
        Assert.Equal("$200", text.text);
        t.ChangeNum("$", 500, () => ends++);
        Frames(25);
        Assert.InRange(int.Parse(text.text.Substring(1)), 340, 360);
        Frames(40);
        Assert.Equal("$500", text.text);
        Assert.Equal(1, ends);
    }

    [Fact]
    public void CountingRunsInBothModesAndDirections()
    {
        var t = Activate(Add<TextChangeAnimation>("Count"));
        var text = t.GetComponent<Text>();
        // Each case resets to 40 and counts with the speed flag and 0.5 as extra arguments: flag
        // false down to 0, flag true up to 90 and down to 0. After 12 frames the text keeps its
        // prefix but has not arrived; after 72 it has, with one callback per case.
        t.speed = 10;
        foreach (var (speed, to) in new[] { (false, 0), (true, 90), (true, 0) })
        {
            int ends = 0;
            t.SetNum("$", 40);
            t.ChangeNum("$", to, () => ends++, speed, 0.5f);
            Frames(12);
            Assert.StartsWith("$", text.text);
            Assert.NotEqual("$" + to, text.text);
            Frames(60);
            Assert.Equal("$" + to, text.text);
            Assert.Equal(1, ends);
        }
    }
}
