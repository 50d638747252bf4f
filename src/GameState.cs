using System;
using System.Collections.Generic;
using UnityEngine;

// Estado global del juego: una sola instancia que sobrevive a los cambios de escena.
public class GameState
{
    public static GameState Instance = new GameState();

    public string Languaje = "ESP";
    public int ActiveUserLevel = -1;
    public int ActiveUserIndex;
    public List<int> Indexes = new List<int>();
    public string ResourcesPath = Application.persistentDataPath;
    public bool BackGame;
    public bool IsAlumno;
    public bool IsBingo;
    public bool IsFirstTime = true;
    public bool IsFirstTimeSpec = true;
    public bool Mayusculas = true;
    public bool CheckLicence;

    // Fecha de hoy, con la que se comparan las fechas de las licencias.
    public DateTime Date
    {
        get { return DateTime.Today; }
    }
}
