/*
 * Builds a printable handwriting sheet as a PDF with iTextSharp and opens it with the system
 * viewer. `Start` localises labels for "CAT" and sets up asset paths. `createText` reads the title
 * and text, picks fonts and sizes from the typeface and size toggles, and trims strings to fit. It
 * then writes phrases, stamps a ruling image chosen by the line-style toggles at the page origin,
 * closes the document and opens the file. `fontSelected` shows the dotted option only for the
 * school typeface, and the remaining handlers switch scenes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using sharpPDF;
using sharpPDF.Enumerators;
using iTextSharp.text;
using iTextSharp.text.pdf;

using Font = iTextSharp.text.Font;

public class CreateFichaScript : MonoBehaviour
{
    public Text titulo;
    public Text texto;

    public Text title;
    public Text titTxt;
    public Text textTxt;
    public Text tipoTxt;
    public Text punteadTxt;
    public Text impTxt;
    public Text peqTxt;
    public Text medTxt;
    public Text granTxt;

    public Text placeholder1;
    public Text placeholder2;

    public InputField texto2;
    public InputField titulo2;

    public Toggle tipoPunteada;
    public Toggle escolar;
    public Toggle imprenta;

    public Toggle pequenya;
    public Toggle mediana;
    public Toggle grande;

    public Toggle simple;
    public Toggle doble;
    public Toggle cuadricula;

    private predefinedFont fuenteAUsar;

    //CAT
    public Sprite imgCat;
    public UnityEngine.UI.Image btnImg;

    /// <summary>
    /// Output path. It is set in `Start` but overwritten in `createText` before use.
    /// </summary>
    private string attacName;
    private string prePath;

    private void Start()
    {
        // The header shows the active user level from the shared game state.
        title.text = GameState.Instance.ActiveUserLevel.ToString();

        prePath = "file://" + Application.streamingAssetsPath;

        attacName = Application.streamingAssetsPath + "/SimplePDF.pdf";

        // Only "CAT" changes the labels; any other language keeps the scene's own text.
        if (GameState.Instance.Languaje.Equals("CAT"))
        {
            titTxt.text = "Títol";
            textTxt.text = "Text";
            tipoTxt.text = "Tipografia";
            punteadTxt.text = "Puntejada";
            impTxt.text = "Impremta";
            peqTxt.text = "Petita";
            medTxt.text = "Mitjana";
            granTxt.text = "Gran";
            placeholder1.text = placeholder2.text = "Escriu aquí";
            btnImg.sprite = imgCat;

        }
    }

    public void goToCreate()
    {
        SceneManager.LoadScene("CreateTextScene", LoadSceneMode.Single);
    }

    public void goBack()
    {
        SceneManager.LoadScene("MainMenuScene", LoadSceneMode.Single);
    }
    /// <summary>
    /// Both toggles are checked in turn, so if both were on, `imprenta` wins because it runs
    /// second.
    /// </summary>
    public void fontSelected()
    {

        if (escolar.isOn)
        {
            tipoPunteada.gameObject.SetActive(true);
            Debug.Log("Seleccionada Escolar");
        }

        if (imprenta.isOn)
        {
            tipoPunteada.gameObject.SetActive(false);
            Debug.Log("Seleccionada imprenta");
        }
    }

    /// <summary>
    /// Clears both input fields and both mirrored `Text` components.
    /// </summary>
    void refresh()
    {
        texto2.text = "";
        titulo2.text = "";
        texto.text = "";
        titulo.text = "";

    }

    public void createText()
    {


        Debug.Log("attacName 1: " + attacName);

        string imgPath = "";

        //now we can declare our variables the "strings"  
        string titleValue = titulo.text;
        // Reads the `Text` components, not `InputField.text`, so the strings are whatever those
        // labels display.
        string textValue = texto.text;


        // Each call writes to the same file, and `FileMode.Create` truncates the previous sheet.
        attacName = Application.persistentDataPath + "/imprimir.pdf";

        

        Debug.Log("Document 1");
        // A4 page with margins in points: 41 on the left, 20 on the other sides.
        Document document = new Document(PageSize.A4, 41, 20, 20, 20);
        // The file is released when the method ends, even when a font or picture fails to load.
        using FileStream salida = new FileStream(attacName, FileMode.Create);
        // The writer must be attached before `Open`; content can be added only between `Open` and
        // `Close`.
        PdfWriter.GetInstance(document, salida);
        document.Open();

        Debug.Log("Document 2");
        string fontPath = prePath + "/HerramientaCaligrafia/fonts/escolar_g-webfont.ttf";


        Debug.Log("fontPath: " + fontPath);

        Debug.Log("Document 3");
        // The default body font. It is replaced for the dotted option or by the print typeface.
        BaseFont bfAux = BaseFont.CreateFont(fontPath, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);

        Debug.Log("Document 4");
        BaseFont bfAux2 = BaseFont.CreateFont(prePath +
                                            "/HerramientaCaligrafia/fonts/VAGRoundedStd-Bold.ttf",
                                            BaseFont.IDENTITY_H,
                                            BaseFont.EMBEDDED);

        Debug.Log("Document 5");
        BaseFont bfAux3 = BaseFont.CreateFont(prePath +
                                            "/HerramientaCaligrafia/fonts/escolar_n-webfont.ttf",
                                             BaseFont.IDENTITY_H,
                                              BaseFont.EMBEDDED);

        // Ruling image prefix: "" for simple, "1_" for doble, "2_" for cuadricula. It is combined
        // with a size suffix, e.g. doble with mediana gives "1_02.png". If several are on, the
        // last checked wins.
        string medioImg = "";

        if (simple.isOn)
        {
            medioImg = "";
        }

        if (doble.isOn)
        {
            medioImg = "1_";
        }

        if (cuadricula.isOn)
        {
            medioImg = "2_";
        }

        // Copy count for the dotted lines. The loops start at 1, so they add one fewer copy than
        // this value, e.g. 12 gives 11 dotted lines under the solid line.
        int cuantasVeces = 0;

        // School typeface: the title font is swapped to the same file as `bfAux3`, so title and
        // text share one face.
        if (escolar.isOn)

        {
            bfAux2 = BaseFont.CreateFont(prePath +
                                            "/HerramientaCaligrafia/fonts/escolar_n-webfont.ttf",
                                            BaseFont.IDENTITY_H,
                                            BaseFont.EMBEDDED);

            Font fontAux2 = new Font(bfAux2, 34, Font.NORMAL, BaseColor.Black);


            cuantasVeces = 12;


            if (pequenya.isOn)
            {
                // Small size trims only the text, and only above 30 characters: `Remove(29)` keeps
                // the first 29. A 31-character text becomes 29, while a 30-character text stays
                // 30. The title is not trimmed.
                if (textValue.Length > 30)
                {
                    textValue = textValue.Remove(29);
                }
                fontAux2 = new Font(bfAux2, 34, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(titleValue + "\n", fontAux2));

                imgPath = prePath + "/HerramientaCaligrafia/" + medioImg + "01.png";

                fontAux2 = new Font(bfAux3, 34, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(textValue + "\n", fontAux2));
                cuantasVeces = 12;

                // Dotted practice copies use the dotted face at the same 34-point size as the
                // solid line.
                if (tipoPunteada.isOn)
                {
                    fontPath = prePath + "/HerramientaCaligrafia/fonts/escolar_p-webfont.ttf";
                   
                    bfAux = BaseFont.CreateFont(fontPath, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);

                    Font fontAuxx = new Font(bfAux, 34, Font.NORMAL, BaseColor.Black);
                    for (int i = 1; i < cuantasVeces; i++)
                    {
                        document.Add(new Phrase(textValue + "\n", fontAuxx));
                    }
                }
            }

            if (mediana.isOn)
            {

                // Drops the last character until fewer than 23 remain, capping each string at 22
                // characters; a 25-character title becomes 22.
                if (titleValue.Length >= 23)
                {

                    do
                    {
                        titleValue = titleValue.Remove(titleValue.Length - 1);

                    } while (titleValue.Length >= 23);



                }

                if (textValue.Length >= 23)
                {

                    do
                    {
                        textValue = textValue.Remove(textValue.Length - 1);

                    } while (textValue.Length >= 23);



                }

                fontAux2 = new Font(bfAux2, 50, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(titleValue + "\n", fontAux2));


                imgPath = prePath + "/HerramientaCaligrafia/" + medioImg + "02.png";

                fontAux2 = new Font(bfAux3, 50, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(textValue + "\n", fontAux2));
                cuantasVeces = 9;

                if (tipoPunteada.isOn)
                {
                    fontPath = prePath + "/HerramientaCaligrafia/fonts/escolar_p-webfont.ttf";
                    
                    bfAux = BaseFont.CreateFont(fontPath, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);

                    Font fontAuxx = new Font(bfAux, 50, Font.NORMAL, BaseColor.Black);
                    for (int i = 1; i < cuantasVeces; i++)
                    {
                        document.Add(new Phrase(textValue + "\n", fontAuxx));
                    }
                }

            }

            // Large size caps strings at 19 characters, uses 60 points, and adds 6 dotted copies.
            if (grande.isOn)
            {
                if (titleValue.Length >= 20)
                {

                    do
                    {
                        titleValue = titleValue.Remove(titleValue.Length - 1);

                    } while (titleValue.Length >= 20);



                }

                if (textValue.Length >= 20)
                {

                    do
                    {
                        textValue = textValue.Remove(textValue.Length - 1);

                    } while (textValue.Length >= 20);



                }

                fontAux2 = new Font(bfAux2, 60, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(titleValue + "\n", fontAux2));

                imgPath = prePath + "/HerramientaCaligrafia/" + medioImg + "03.png";

                fontAux2 = new Font(bfAux3, 60, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(textValue + "\n", fontAux2));
                cuantasVeces = 7;

                if (tipoPunteada.isOn)
                {
                    fontPath = prePath + "/HerramientaCaligrafia/fonts/escolar_p-webfont.ttf";
                    
                    bfAux = BaseFont.CreateFont(fontPath, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);

                    Font fontAuxx = new Font(bfAux, 60, Font.NORMAL, BaseColor.Black);
                    for (int i = 1; i < cuantasVeces; i++)
                    {
                        document.Add(new Phrase(textValue + "\n", fontAuxx));
                    }
                }

            }

        }




        // Print typeface: title in bold, text in light, written as a single phrase. Its leading
        // leaves writing space below, with no repeated copies.
        if (imprenta.isOn)
        {
            bfAux2 = BaseFont.CreateFont(prePath +
                                            "/HerramientaCaligrafia/fonts/VAGRoundedStd-Bold.ttf",
                                            BaseFont.IDENTITY_H,
                                            BaseFont.EMBEDDED);

            fontPath = prePath + "/HerramientaCaligrafia/fonts/VAGRoundedStd-Light.ttf";

            bfAux = BaseFont.CreateFont(fontPath, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);


            Font fontAux2 = new Font(bfAux2, 34, Font.NORMAL, BaseColor.Black);


            cuantasVeces = 12;
            if (pequenya.isOn)
            {
                imgPath = prePath + "/HerramientaCaligrafia/" + medioImg + "01.png";

                fontAux2 = new Font(bfAux2, 20, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(titleValue + "\n", fontAux2));
                fontAux2 = new Font(bfAux, 20, Font.NORMAL, BaseColor.Black);

                Phrase aux = new Phrase(textValue + "\n", fontAux2);
                // Leading is 41 + 1.5 × 20 = 71 points.
                aux.Leading = 41 + 1.5f * fontAux2.Size;

                document.Add(aux);

            }

            if (mediana.isOn)
            {

                if (titleValue.Length >= 23)
                {

                    do
                    {
                        titleValue = titleValue.Remove(titleValue.Length - 1);

                    } while (titleValue.Length >= 23);



                }

                if (textValue.Length >= 23)
                {


                    do
                    {
                        textValue = textValue.Remove(textValue.Length - 1);

                    } while (textValue.Length >= 23);

                }

                imgPath = prePath + "/HerramientaCaligrafia/" + medioImg + "02.png";

                fontAux2 = new Font(bfAux2, 28, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(titleValue + "\n", fontAux2));
                fontAux2 = new Font(bfAux, 28, Font.NORMAL, BaseColor.Black);
                Phrase aux2 = new Phrase(textValue + "\n", fontAux2);
                // Leading is 41 + 2.34 × 28 = 106.52 points.
                aux2.Leading = 41 + 2.34f * fontAux2.Size;
                document.Add(aux2);


            }

            if (grande.isOn)
            {
                if (titleValue.Length >= 20)
                {

                    do
                    {
                        titleValue = titleValue.Remove(titleValue.Length - 1);

                    } while (titleValue.Length >= 20);



                }

                if (textValue.Length >= 20)
                {


                    do
                    {
                        textValue = textValue.Remove(textValue.Length - 1);

                    } while (textValue.Length >= 20);

                }

                imgPath = prePath + "/HerramientaCaligrafia/" + medioImg + "03.png";

                fontAux2 = new Font(bfAux2, 38, Font.NORMAL, BaseColor.Black);
                document.Add(new Phrase(titleValue + "\n", fontAux2));
                fontAux2 = new Font(bfAux, 38, Font.NORMAL, BaseColor.Black);
                Phrase aux2 = new Phrase(textValue + "\n", fontAux2);
                // Leading is 41 + 2.15 × 38 = 122.7 points.
                aux2.Leading = 41 + 2.15f * fontAux2.Size;
                document.Add(aux2);


            }

        }


        // `imgPath` is set only inside a size branch, so the ruling image depends on one size
        // toggle being on. Position (0, 0) is the page's bottom-left corner in PDF coordinates.
        iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(imgPath);
        img.SetAbsolutePosition(0f, 0f);
        document.Add(img);

        // `Close` finishes the PDF; the `using` declaration closes the file stream when the method
        // returns.
        document.Close();

        // Spaces are escaped as %20 so the path forms a usable file URL for the system viewer.
        Application.OpenURL(("file://" + attacName).Replace(" ", "%20"));

    }

    private void pequenyoSelected()
    {
    }
    private void medianoSelected()
    {
    }
    private void grandeSelected()
    {
    }


}
