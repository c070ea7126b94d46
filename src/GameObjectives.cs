/*
 * Holds the scene's one game-over switch: the first GameOver call raises OnGameOver and, if
 * reloadScene is set, loads scene 1; later calls do nothing.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class GameObjectives : MonoBehaviour
{
    public static GameObjectives singleton;
    public static event System.Action OnGameOver = () => { };
    public bool reloadScene;
    private bool isGameOver;

    void Awake()
    {
        // Clearing the event on Awake drops handlers left from an earlier load.
        OnGameOver = () => { };
        singleton = this;
    }

    public void GameOver()
    {
        if (isGameOver)
            return;

        isGameOver = true;
        OnGameOver();
        Debug.Log("Game Over");
        if(reloadScene) ReloadScene();
    }

    public void ReloadScene()
    {
        SceneManager.LoadScene(1);
    }
}
