using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One step of a level. Its state runs from initialised to started to complete; on completion the
/// next node, where one is set, is initialised and started.
/// </summary>
public class MissionNode : MonoBehaviour
{
    public MissionNode nextNode;

    /// <summary>
    /// The node's extra data, by name.
    /// </summary>
    public Dictionary<string, object> exData = new Dictionary<string, object>();

    public bool isInit;

    public bool isStart;

    public bool isComplete;

    public virtual void GetExData()
    {
        exData.Clear();
    }

    public void RegisterValue(object value, string valueName)
    {
        exData[valueName] = value;
    }

    /// <summary>
    /// Collects the node's extra data.
    /// </summary>
    public virtual void MissionInit()
    {
        isInit = true;
        isStart = false;
        isComplete = false;
        GetExData();
    }

    public virtual void MissionStart()
    {
        isStart = true;
        Debug.Log("Mission start: " + name);
    }

    public virtual void MissionComplete()
    {
        isComplete = true;
        Debug.Log("Mission complete: " + name);
        if (nextNode != null)
        {
            nextNode.MissionInit();
            nextNode.MissionStart();
        }
    }
}
