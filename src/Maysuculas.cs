using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Maysuculas : MonoBehaviour
{
    public List<string> letras;
    public List<AudioClip> audios;
    public GameObject parentLetras;
    public GameObject prefabLetra;

    public AudioSource reproductorDeLetras;

    public Text title;

    public CartelaInfoScript cartela;


    /// <summary>
    /// Only the level number goes into the title; the stars are built over several frames by the
    /// coroutine.
    /// </summary>
    private void Start()
    {
        cartela.showCartelaCartela();
        title.text = GameState.Instance.ActiveUserLevel.ToString();

        // ENTREGUE EL CONTROL A LA CORROUTINE DE LAS ESTRELLAS
        StartCoroutine(AparecerEstrellas());
    }

    public void reproducirSonido()
    {
        reproductorDeLetras.Play();
    }

    public IEnumerator AparecerEstrellas()
    {
        var i = 0;
        // letras and audios are paired by index, so audios must have at least as many entries as
        // letras or audios[i] throws.
        foreach (string l in letras)
        {
            //GENERA UNA INSTANCIA DE una de las letras
            GameObject tempLetra = Instantiate(prefabLetra);
            //PLANTE EL PARENT DE DICHA ESTRELLA COMO OBJETO PADRE
            tempLetra.transform.SetParent(parentLetras.transform, true);

            //PLANTE QUE SU ESCALA LOCAL SEA DE 1,1,1, YA QUE AL UTILIZAR CANVAS SUELE CAMBIAR
            tempLetra.transform.localScale = Vector3.one;
            // UTILICE SU COMPONENTE TEXT QUE SE ENCARGA DE MANEJAR LA LETRA Y PLANTE CADA ELEMENTO DEL ABECEDARIO
            tempLetra.GetComponentInChildren<Text>().text = l;


            //PLANTEE EL SONIDO DE DICHA LETRA
            tempLetra.GetComponent<CambiarLetra>().sound = audios[i];

            //PLANTEE COMO PARENT DE DICHO COMPONENTE A ESTA CLASE
            tempLetra.GetComponent<CambiarLetra>().parent = this;
            // Activated before ocultarEstrella so the letter exists but its star starts hidden.
            tempLetra.SetActive(true);

            //UTILICE LA FUNCIÓN OCULTAR ESTRELLA PARA QUE NO SE VEA LA ESTRELLA ASOCIADA A CADA LETRA
            tempLetra.GetComponent<CambiarLetra>().ocultarEstrella();

            //UTILIZAMOS UN WAIT FOR SECONDS DE 0.05F PARA QUE CADA LETRA APAREZCA 0.05 SEGUNDOS DESPUÉS DE LA ANTERIOR
            yield return new WaitForSeconds(0.05f);

            i++;
        }
    }

    public void goBack()
    {
        SceneManager.LoadScene("SelectorJuegosScene");
    }
}
