using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

// Script que controla la escena de selección de lámina.
public class LaminasSelectorScript : MonoBehaviour {

    /// <summary>
    /// Placeholder scene controller: only goBack does anything.
    /// </summary>
    public List<GameObject> laminas;

    
    // Use this for initialization
    void Start () {
		
	}
	

    public void goBack()
    {
        SceneManager.LoadScene("MainMenuScene"); 
    }

    public void goLamina(int lamina)
    {
        
    }

    public void selectedOption(int option)
    {

    }


}
