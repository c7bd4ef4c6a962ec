/*
 * Tracks one achievement as parallel lists of Property objects and minimum values, and unlocks
 * once every property reaches its minimum. The constructor listens for the game-started event.
 * EvaluateUnlocked checks nothing until that event arrives, and stops listening once it unlocks.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement {
	private string mName;
    private List<Property> mProps;
    private List<int> mActivationValueList;
    private bool mUnlocked;
    /// <summary>
    /// Set only by the game-started handler; while it is false, EvaluateUnlocked just returns
    /// mUnlocked.
    /// </summary>
    private bool m_IsGameStarted;
    public Achievement(string theId, Property property, int activationValue)
    {
    mName = theId;
    mProps = new List<Property>();
    mActivationValueList = new List<int>();
    mUnlocked = false;

    mProps.Add(property);
    mActivationValueList.Add(activationValue);
    AddEvent();
}

/// <summary>
/// Each extra property is checked against the minimum at the same index.
/// </summary>
public void AddProperty(Property property, int activationValue)
{
    mProps.Add(property);
    mActivationValueList.Add(activationValue);
}

public List<Property> GetPropertyList()
{
    return mProps;
}

public bool EvaluateUnlocked()
    {
        if (mUnlocked == false && m_IsGameStarted)
        {
            for (int index = 0; index < mProps.Count; index++)
            {
                // Any property below its minimum ends the check, so mProps and
                // mActivationValueList must stay in the same order.
                if (mProps[index].GetValue() < mActivationValueList[index])
                {
                    return false;
                }
            }
			mUnlocked = true;
            RemoveEvent();
        }
        return mUnlocked;
    }

    public void SetCleared(){
        if (mUnlocked == false)
        {
            mUnlocked = true;
        }

    }

    public string GetName()
    {
        return mName;
    }

    public string GetPercentage()
    {
        // Uses only the first property. Example: value 1 of 4 gives ceil(25) = 25 and " (25%)". A
        // value of 0, a value at 100% or more, or an unlocked achievement returns null.
        int percent = Mathf.CeilToInt((mProps[0].GetValue() * 1.0f / mActivationValueList[0] * 1.0f) * 100);
        if (percent > 0 && percent < 100 && mUnlocked == false)
        {
            return " (" + percent.ToString() + "%)";
        }
        return null;
    }

    public string GetActivationValue()
    {
        return mActivationValueList[0].ToString();
    }


    private void AddEvent()
    {
    	if (Application.isPlaying == true || Application.isMobilePlatform == true) {
			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStart);
    	}
    }

    private void RemoveEvent()
    {
    	if (Application.isPlaying == true || Application.isMobilePlatform == true) {
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStart);
    	}
    }

    private void CPlayer_OnPlayerGameStart(CEventPlayer_PlayerGameStarted evt)
    {
        m_IsGameStarted = true;
    }
}
