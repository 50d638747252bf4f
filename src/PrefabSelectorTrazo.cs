/*
 * Stores this object's trazo value as GameState's active user index, then loads VisorTrazosScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrefabSelectorTrazo : MonoBehaviour
{

    public int trazo = 0;
    public void goToTrazo()
    {
        GameState.Instance.ActiveUserIndex = trazo;
        SceneManager.LoadScene("VisorTrazosScene");
    }
}
