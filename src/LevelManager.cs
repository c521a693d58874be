using UnityEngine;

/// <summary>
/// Shows the mission briefing and has the TypeWriter type it.
/// </summary>
public class LevelManager : MonoBehaviour {
    public GameObject missionBriefingPanel;
    public TypeWriter typeWriter;

    /// <summary>
    /// A new briefing replaces the one still being typed.
    /// </summary>
    public void MissionBrf(string t)
    {
        missionBriefingPanel.SetActive(true);
        typeWriter.StopAllCoroutines();
        typeWriter.printText.text = "";
        typeWriter.TextType(t);
    }
}
