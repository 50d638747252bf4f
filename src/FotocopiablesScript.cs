/*
 * Shows preview sprites for the active user's level and opens matching printable PDFs from
 * persistent storage; each handler builds a file URL with spaces escaped and hands it to the
 * platform.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class FotocopiablesScript : MonoBehaviour
{
    public Text title;

    public List<Sprite> letras;
    public List<Sprite> rimas;
    public List<Sprite> persons;
    public List<Sprite> refuerzo;

    public Image litraIMG;
    public Image rimaImg;
    public Image personImg;
    public Image refuerzoImg;

    void Start()
    {

        title.text = GameState.Instance.ActiveUserLevel.ToString();
        // Levels are 1-based while the sprite lists are 0-based, so level 1 uses element 0 and
        // each list needs an entry per level; the character preview ignores the level.
        litraIMG.sprite = letras[GameState.Instance.ActiveUserLevel - 1];
        rimaImg.sprite = rimas[GameState.Instance.ActiveUserLevel - 1];
        personImg.sprite = persons[0];
        refuerzoImg.sprite = refuerzo[GameState.Instance.ActiveUserLevel - 1];
    }


    public void showPersonajes(){
        String temp = "file:///" + Application.persistentDataPath + "/fotocopiables/personajes.pdf";

        Application.OpenURL(temp.Replace(" ", "%20"));
    }

    public void showRiams(){
        // The level number is part of the file name, e.g. level 2 opens rimas_2.pdf, while
        // personajes.pdf is shared by all levels.
        String temp = "file:///" + Application.persistentDataPath + "/fotocopiables/rimas_"+GameState.Instance.ActiveUserLevel+".pdf";

        Application.OpenURL(temp.Replace(" ", "%20"));
    }

    public void showLetras(){
            String temp = "file:///" + Application.persistentDataPath + "/fotocopiables/letras_"+GameState.Instance.ActiveUserLevel+".pdf";

            Application.OpenURL(temp.Replace(" ", "%20"));
    }

    public void showRefuerzo(){
        String temp = "file:///" + Application.persistentDataPath + "/fotocopiables/refuerzo_"+GameState.Instance.ActiveUserLevel+".pdf";

        Application.OpenURL(temp.Replace(" ", "%20"));
    }

    public void goBack() {
        SceneManager.LoadScene("MainMenuScene",LoadSceneMode.Single);
    }
}
