using UnityEngine;

/// <summary>
/// Shows the end panels of a level.
/// </summary>
public class GameManager : MonoBehaviour {
    public GameObject levelCompletePanel, gameOverPanel;

    public void LevelComplete()
    {
        levelCompletePanel.SetActive(true);
    }

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
    }
}
