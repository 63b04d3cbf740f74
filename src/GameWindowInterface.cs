/*
 * Manages UI windows through static registries. GetSingle returns the cached window for a
 * GameWindowInfo, or instantiates its prefab from Resources/Window; windows placed in a scene can
 * instead register themselves in Awake. OpenWindow tracks one current window in LastWindow and
 * closes the previous window first. CloseWindow restores the closed window's stored lastWindow as
 * current. openList orders open windows by most recent opening. The instance methods only toggle
 * active state or scale and run the assigned callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameWindowInterface : MonoBehaviour
{

    //记录所有窗口容器
    private static List<GameWindowInterface> allWindow = new List<GameWindowInterface>();

    //按照开起顺序排序 开起的窗口的名字
    public static List<GameWindowInterface> openList = new List<GameWindowInterface>();

    //上一个窗口
    private static GameWindow LastWindow = GameWindow.None;

    /// <summary>
    /// Read-only view of the current window type.
    /// </summary>
    public static GameWindow nowWindow { get { return LastWindow; } }
    //改变曾经打开窗口类型
    public static void ChangeLastWindow(GameWindow window)
    {
        LastWindow = window;
    }

    /// <summary>
    /// Set once InitializeWindowData has filled WindowInfo. Every static entry point checks it
    /// first, because calling Add again would throw on duplicate keys.
    /// </summary>
    public static bool isInit = false;
    //创建实例
    public static Dictionary<string, GameWindowInterface> Instance = new Dictionary<string, GameWindowInterface>();
    //初始化信息
    public static Dictionary<GameWindow, GameWindowInfo> WindowInfo = new Dictionary<GameWindow, GameWindowInfo>();


    //初始化窗口数据
    public static void InitializeWindowData()
    {
        // Only these four types get entries, so WindowInfo lookups in GetWindow, OpenWindow and
        // CloseWindow accept only them. Passing false means these windows are not kept across
        // scene loads.
        WindowInfo.Add(GameWindow.Shop, new GameWindowInfo(GameWindow.Shop.ToString(), "ShopWindow", false));
        WindowInfo.Add(GameWindow.DailyBonus, new GameWindowInfo(GameWindow.DailyBonus.ToString(), "DailyBonusWindow", false));
        WindowInfo.Add(GameWindow.LevelSelect, new GameWindowInfo(GameWindow.LevelSelect.ToString(), "LevelWindow", false));
        WindowInfo.Add(GameWindow.Setting, new GameWindowInfo(GameWindow.Setting.ToString(), "SettingWindow", false));
        isInit = true;
    }

    //获取实例
    public static GameWindowInterface GetSingle(GameWindowInfo info)
    {
        if (!isInit)
        {
            InitializeWindowData();
        }
        //依据初始化数据加载UI 不要让其直接加载，最后在一次添加
        if (Instance.ContainsKey(info.Name) && Instance[info.Name] != null)
        {
            return Instance[info.Name];
        }
        else
        {
            return CreateWindow(info);
        }
    }

    /// <summary>
    /// Called from Awake by windows placed in a scene. A destroyed entry is replaced and dropped from
    /// allWindow, but a live entry under the same key makes Add throw.
    /// </summary>
    public static void RegiseWindow(GameWindow info, GameWindowInterface wind)
    {
        if (Instance.ContainsKey(info.ToString()) && Instance[info.ToString()] == null)
        {
            allWindow.Remove(Instance[info.ToString()]);
            Instance.Remove(info.ToString());
        }

        Instance.Add(info.ToString(), wind);
        allWindow.Add(wind);

        Debug.Log("注册:" + info);
    }

    public static GameWindowInterface GetWindow(GameWindow wind)
    {
        if (!isInit)
        {
            InitializeWindowData();
        }
        return GetSingle(WindowInfo[wind]);
    }


    private static GameWindowInterface CreateWindow(GameWindowInfo info)
    {  //不能重复加载

        // A stale key left by a destroyed window is removed first, because Add would otherwise
        // throw on the duplicate.
        if (Instance.ContainsKey(info.Name))
        {
            Instance.Remove(info.Name);
        }
        // The prefab must carry a GameWindowInterface component for the GetComponent below.
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("Window/" + info.LoadPath));

        if (info.isDontDestory)
            DontDestroyOnLoad(obj);


        GameWindowInterface window = obj.GetComponent<GameWindowInterface>();

        // New windows start closed. No callbacks are assigned yet, so this only hides the object.
        window.CloseWindow();

        Instance.Add(info.Name, window);

        allWindow.Add(window);

        return window;
    }

    public static void AddList(GameWindowInterface wind)
    {

        // Reopening moves the window to the end, so the last element is always the most recently
        // opened.
        if (!openList.Contains(wind))
        {
            openList.Add(wind);
        }
        else
        {
            openList.Remove(wind);
            openList.Add(wind);
        }
    }

    public static void RemoveList(GameWindowInterface wind)
    {
        openList.Remove(wind);
    }


    public static bool CloseLastWindow()
    {
        Debug.Log("关闭最后窗口" + LastWindow);
        // CloseWindow sets LastWindow to the closed window's stored lastWindow.
        if (LastWindow != GameWindow.None)
        {
            CloseWindow(LastWindow);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Only one window is tracked as current, and opening a different one closes it first. The
    /// previous type is kept in lastWindow so closing can restore it; reopening the current window
    /// keeps it. If the window is already open, bol true closes it like a toggle. The callbacks are
    /// replaced on every call.
    /// </summary>
    public static GameWindowInterface OpenWindow(GameWindow wind, bool bol = false, System.Action closeEvent = null, System.Action openEvent = null)
    {
        if (!isInit)
        {
            InitializeWindowData();
        }
        //如果上一个窗口不是该窗口

        if (LastWindow != wind)
        {
            CloseLastWindow();
        }

        GameWindowInterface window = GetSingle(WindowInfo[wind]);
        if (LastWindow != wind)
        {
            // Reopening the current window keeps its stored predecessor.
            window.lastWindow = LastWindow;
        }

        window.OpenEvent = openEvent;

        window.CloseEvent = closeEvent;

        ChangeLastWindow(wind);

        AddList(window);

        // An already active window is not reopened and its OpenEvent does not run. When it is
        // closed here, CloseWindow also resets OpenEvent to null.
        if (window.isActivate)
        {
            if (bol)
            {
                CloseWindow(wind);
            }

            return window;
        }

        window.OpenWindow();

        return window;
    }

    //检查关闭其他所有window
    private static void CheckCloseWindow(GameWindowInterface mainWindow)
    {
        for (int i = 0; i < allWindow.Count; i++)
        {
            if (allWindow[i] != mainWindow)
            {
                if (allWindow[i].isActivate)
                {
                    allWindow[i].CloseWindow();
                }
            }
        }
    }

    //关闭指定窗口
    public static GameWindowInterface CloseWindow(GameWindow wind, System.Action openEvent = null)
    {
        if (!isInit)
        {
            InitializeWindowData();
        }
        GameWindowInterface window = GetSingle(WindowInfo[wind]);

        // Restores the predecessor as current and clears it on the window, so closing the same
        // window a second time sets LastWindow to None.
        ChangeLastWindow(window.lastWindow);
        window.lastWindow = GameWindow.None;
        // Replaces the OpenEvent set by OpenWindow; the default null clears it.
        window.OpenEvent = openEvent;

        RemoveList(window);

        // The CloseEvent assigned by OpenWindow runs inside CloseWindow, before the window hides.
        window.CloseWindow();


        return window;
    }


    //切换关闭; 指定key
    public GameWindow windowType;

    /// <summary>
    /// The type that was current when this window was opened; the static CloseWindow restores it.
    /// </summary>
    public GameWindow lastWindow;

    /// <summary>
    /// When set, the window registers itself in Awake instead of being created from a prefab.
    /// </summary>
    public bool isInitLive;

    public bool isActivate = false;

    public System.Action CloseEvent;

    public System.Action OpenEvent;

    /// <summary>
    /// When true the window hides by deactivating its GameObject; otherwise it scales to zero.
    /// </summary>
    public bool isHide = false;

    protected void Awake()
    {
        if (isInitLive)
        {
            RegiseWindow(windowType, this);

        }
    }

    /// <summary>
    /// Showing by scale sets it to one, so the window's visible scale must be one.
    /// </summary>
    public virtual void OpenWindow()
    {
        isActivate = true;


        if (isHide)
            gameObject.SetActive(true);
        else
            transform.localScale = Vector3.one;

        if (OpenEvent != null)
            OpenEvent();
    }


    public virtual void CloseWindow()
    {

        // CloseEvent runs before isActivate is cleared, so the callback still sees the window as
        // active.
        if (CloseEvent != null)
            CloseEvent();

        isActivate = false;

        if (isHide)
            gameObject.SetActive(false);
        else
            transform.localScale = Vector3.zero;


    }
}

/// <summary>
/// Describes a window: its registry key, its path under Resources/Window and whether it survives
/// scene loads.
/// </summary>
[System.Serializable]
public class GameWindowInfo
{
    public string Name;
    public string LoadPath;
    public bool isDontDestory = true;

    /// <summary>
    /// bol defaults to true, so windows survive scene loads unless the caller passes false.
    /// </summary>
    public GameWindowInfo(string name, string loadpath, bool bol = true)
    {
        isDontDestory = bol;
        Name = name;
        LoadPath = loadpath;
    }
}
