using System;

/// <summary>
/// Lock state of one tutorial-gated menu (TutorialManager.MenuOpenDataDictionary). A new entry is
/// locked and not yet opened.
/// </summary>
[Serializable]
public class MenuOpenData
{
    public bool isLocked = true;
    public bool isFirstOpen = true;
}
