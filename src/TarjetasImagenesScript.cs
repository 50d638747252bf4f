/*
 * Manages a scrollable gallery of named picture cards. On start it reads the saved list from
 * SaveManager and builds one card per entry. The user can add or edit an entry through a panel,
 * and any newly chosen picture file is copied into the persistent data folder before saving. A
 * selection mode, entered for deleting or for printing, counts marked cards in imageCounter.
 * Confirming either removes the marked entries or writes them to a landscape A4 PDF, four cards
 * per page, which is then opened. Every change is saved and the cards are rebuilt from imagenes,
 * so that list is what the UI reflects.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using SFB;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Image = iTextSharp.text.Image;
using Font = iTextSharp.text.Font;

public class TarjetasImagenesScript : MonoBehaviour
{
    /// <summary>
    /// Loaded save data. cargarImagenes turns its imagenes list into cards, and SaveDataToFile
    /// writes it back.
    /// </summary>
    public SaveData imagenes;

    public Text title;

    public Text textoEdicion;

    /// <summary>
    /// Add/edit panel. anyadirImage and tocadaImagen show it; salirGuardar and salirSinGuardar hide
    /// it.
    /// </summary>
    public GameObject panelAnytadir;

    public GameObject prefabImage;

    public GameObject parentScroll;

    /// <summary>
    /// borrarSel and imprimirSel test its active state to decide whether to enter or leave
    /// selection mode.
    /// </summary>
    public GameObject controllerSeleccion;

    /// <summary>
    /// Shown while the panel has no picture to display. It is hidden once an entry with a path is
    /// opened or a file is picked.
    /// </summary>
    public GameObject txtpanel;

    /// <summary>
    /// Update shows or hides this every frame.
    /// </summary>
    public GameObject btnOk;

    public Sprite placeholderSprite;

    public Sprite selectedImage;

    public Sprite unselectedImage;

    public UnityEngine.UI.Image imgSeleccionada;

    public InputField nombreFoto;

    /// <summary>
    /// Card objects currently on screen, one per entry in imagenes.imagenes. doSeleccion reads the
    /// selection marks from them.
    /// </summary>
    public List<GameObject> arrayImagenes;

    public bool selecting = false;

    public bool editingImageBool = false;

    /// <summary>
    /// True when selection mode was entered for deleting and false for printing. doSeleccion
    /// branches on it.
    /// </summary>
    private bool borrar = false;

    /// <summary>
    /// Entry being edited. salirGuardar removes it and appends a replacement, so an edited card
    /// moves to the end of the list.
    /// </summary>
    private Imagenes editingImage;

    /// <summary>
    /// Number of cards currently marked. borrarSel, imprimirSel and cancelarSeleccion reset it to
    /// zero.
    /// </summary>
    private int imageCounter = 0;

    /// <summary>
    /// Source file picked in the current panel session. An empty value means no new file was
    /// chosen, so salirGuardar keeps the old path or leaves it blank.
    /// </summary>
    private string pathSeleccionado = "";

    // Start is called before the first frame update
    void Start()
    {
        GameState.Instance.IsFirstTime = false;
        title.text = GameState.Instance.ActiveUserLevel.ToString();
        arrayImagenes = new List<GameObject>();

        // A missing save gives a fresh SaveData with an empty list, so the loops and later Add
        // calls always have a list to use.
        imagenes = SaveManager.Instance.getSaveData();
        if (imagenes == null)
        {
            imagenes = new SaveData();
            imagenes.imagenes = new List<Imagenes>();
        }

        StartCoroutine(cargarImagenes());
    }

    /// <summary>
    /// Rebuilds the card grid from imagenes.imagenes. It destroys every existing card, then creates
    /// one card per entry, hands it its data and starts its image load. All of this happens before
    /// the coroutine's only yield.
    /// </summary>
    public IEnumerator cargarImagenes()
    {
        foreach (GameObject g in arrayImagenes)
        {
            // DestroyImmediate removes the old cards right away rather than at the end of the
            // frame, before the replacements are added under the same parent.
            DestroyImmediate(g);
        }
        arrayImagenes = new List<GameObject>();
        foreach (Imagenes i in imagenes.imagenes)
        {
            GameObject tarjeta = Instantiate(prefabImage);
            tarjeta.GetComponentInChildren<Text>().text = i.nombre;
            // SetParent with true adjusts the local scale to keep the world size, so the next line
            // resets the scale to one.
            tarjeta.transform.SetParent(parentScroll.transform, true);
            tarjeta.transform.localScale = Vector3.one;
            tarjeta.SetActive(true);
            // dataImage must be assigned before loadImage, which reads its path.
            tarjeta.GetComponent<TarjetasImagenesPrefabScript>().dataImage = i;
            tarjeta.GetComponent<TarjetasImagenesPrefabScript>().loadImage();
            arrayImagenes.Add(tarjeta);
        }

        yield return 0;
    }

    /// <summary>
    /// The confirm button is visible only in selection mode with at least one marked card.
    /// </summary>
    private void Update()
    {
        if (selecting && imageCounter > 0)
        {
            btnOk.SetActive(true);
        }
        else
        {
            btnOk.SetActive(false);
        }
    }

    /// <summary>
    /// Card tap handler. In selection mode it toggles the card's mark, its badge sprite and
    /// imageCounter together, so the count matches the marked cards. Outside selection mode it
    /// opens the panel to edit that card's entry.
    /// </summary>
    public void tocadaImagen(GameObject tocada)
    {
        if (selecting)
        {
            if (tocada.GetComponent<TarjetasImagenesPrefabScript>().seleccionado)
            {
                tocada.GetComponent<TarjetasImagenesPrefabScript>().seleccionado = false;
                tocada.GetComponent<TarjetasImagenesPrefabScript>().selectedImage.sprite = unselectedImage;
                imageCounter--;
            }
            else {
                tocada.GetComponent<TarjetasImagenesPrefabScript>().seleccionado = true;
                tocada.GetComponent<TarjetasImagenesPrefabScript>().selectedImage.sprite = selectedImage;
                imageCounter++;
            }
        }
        else
        {
            Imagenes imagenEdit = tocada.GetComponent<TarjetasImagenesPrefabScript>().dataImage;
            editingImage = imagenEdit;
            editingImageBool = true;
            // With the chosen path cleared, saving without picking a file keeps the entry's
            // current path.
            pathSeleccionado = "";
            panelAnytadir.SetActive(true);
            nombreFoto.text = imagenEdit.nombre;
            if (imagenEdit.path.Length < 1)
            {
                txtpanel.gameObject.SetActive(true);
            }
            else
            {
                txtpanel.gameObject.SetActive(false);
            }
            // The placeholder stays until the asynchronous load replaces it.
            imgSeleccionada.sprite = placeholderSprite;
            // SetNativeSize sizes the preview to the placeholder sprite. A successful load later
            // sets sizeDelta explicitly.
            imgSeleccionada.SetNativeSize();
            loadImage(imagenEdit.path);
        }
    }

    /// <summary>
    /// Opens the panel for a new entry. Clearing editingImageBool makes salirGuardar append rather
    /// than replace. The blank path and placeholder reset anything left from an earlier session.
    /// </summary>
    public void anyadirImage()
    {
        editingImageBool = false;
        pathSeleccionado = "";
        nombreFoto.text = "";
        imgSeleccionada.sprite = placeholderSprite;
        imgSeleccionada.SetNativeSize();
        txtpanel.gameObject.SetActive(true);
        panelAnytadir.SetActive(true);
    }

    // Abre selector de archivos
    public void openImage()
    {
        // Only PNG and JPEG files are offered, with multiselect off, so only the first returned
        // path is used.
        var options_open_image = new[] { new ExtensionFilter("Image Files", "png", "jpg", "jpeg") };
        string[] selectedFiles = StandaloneFileBrowser.OpenFilePanel("Abrir imagen", "", options_open_image, false);
        // A cancelled dialog leaves the panel as it was.
        if (selectedFiles == null || selectedFiles.Length == 0)
        {
            return;
        }

        txtpanel.gameObject.SetActive(false);
        pathSeleccionado = selectedFiles[0];
        // The preview only shows the chosen file. Nothing is copied until salirGuardar runs.
        loadImage(pathSeleccionado);
    }

    /// <summary>
    /// Saves the panel as a new Imagenes entry. A newly picked file is copied into
    /// persistentDataPath, overwriting any file of the same name, and the copy's path is stored.
    /// Without a pick, a new entry gets an empty path and an edited entry keeps its old path. When
    /// editing, the old entry is removed before the new one is appended. The list is then saved and
    /// the cards rebuilt.
    /// </summary>
    public void salirGuardar()
    {
        Imagenes newIm = new Imagenes();
        newIm.nombre = nombreFoto.text;
        if (!editingImageBool)
        {
            if(pathSeleccionado.Length < 1)
            {
                newIm.path = "";
            }
            else
            {
                // The file name is the last segment after the platform separator. For example,
                // dir\sub\cat.png with a backslash separator becomes persistentDataPath/cat.png.
                File.Copy(pathSeleccionado, Application.persistentDataPath + "/" + pathSeleccionado.Split(Path.DirectorySeparatorChar)[pathSeleccionado.Split(Path.DirectorySeparatorChar).Length - 1], true);
                newIm.path = Application.persistentDataPath + "/" + pathSeleccionado.Split(Path.DirectorySeparatorChar)[pathSeleccionado.Split(Path.DirectorySeparatorChar).Length - 1];
            }
        }
        else
        {
            if(pathSeleccionado.Length < 1)
            {
                newIm.path = editingImage.path;
            }
            else
            {
                File.Copy(pathSeleccionado, Application.persistentDataPath + "/" + pathSeleccionado.Split(Path.DirectorySeparatorChar)[pathSeleccionado.Split(Path.DirectorySeparatorChar).Length - 1], true);
                newIm.path = Application.persistentDataPath + "/" + pathSeleccionado.Split(Path.DirectorySeparatorChar)[pathSeleccionado.Split(Path.DirectorySeparatorChar).Length - 1];
            }
            // Remove matches by reference, so editingImage must be the list's own object, which it
            // is because it comes from the card's dataImage.
            imagenes.imagenes.Remove(editingImage);            
        }
        imagenes.imagenes.Add(newIm);

        SaveManager.Instance.SaveDataToFile(imagenes);

        StartCoroutine(cargarImagenes());
        panelAnytadir.SetActive(false);
        editingImageBool = false;
    }

    /// <summary>
    /// Only hides the panel and leaves imagenes untouched. The next add or edit resets the panel
    /// state.
    /// </summary>
    public void salirSinGuardar()
    {
        panelAnytadir.SetActive(false);
    }

    public void goBack()
    {
        if (GameState.Instance.BackGame)
        {
            SceneManager.LoadScene("bingoEspacial");
        }
        else
        {
            SceneManager.LoadScene("MainMenuScene");
        }
}

    /// <summary>
    /// Loads a texture from path asynchronously into the panel preview. It fits the texture into
    /// 450 by 230 with its aspect kept, the same rule the cards use with 200 by 80.
    /// </summary>
    public void loadImage(string path)
    {
            StartCoroutine(UtilitisScript.LoadTexture(path, (Texture2D _SpriteTexture) =>
            {
                if (_SpriteTexture != null)
                {
                    // The pivot at (0, 0) places the sprite's origin at its bottom-left corner.
                    imgSeleccionada.sprite = Sprite.Create(_SpriteTexture, new Rect(0.0f, 0.0f, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                    float perc = 1;
                    if (_SpriteTexture.width > _SpriteTexture.height)
                    {
                        perc = 450f / _SpriteTexture.width;
                    }
                    else
                    {
                        perc = 230f / _SpriteTexture.height;
                    }

                    // For example, a 900x600 texture gives 0.5 and a height of 300, which is over
                    // 230. perc becomes 230/600, so the preview is 345x230.
                    if (perc * _SpriteTexture.height > 230)
                    {
                        perc = 230f / _SpriteTexture.height;
                    }
                    imgSeleccionada.GetComponent<RectTransform>().sizeDelta = new Vector2(perc * _SpriteTexture.width, perc * _SpriteTexture.height);
                }
                else
                {
                    Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
                }
            }));
    }

    /// <summary>
    /// Toggles delete mode. If the selection bar is showing, it leaves the mode and rebuilds the
    /// cards from the list. Otherwise it enters the mode with borrar set.
    /// </summary>
    public void borrarSel()
    {
        imageCounter = 0;
        if (controllerSeleccion.activeSelf)
        {
            controllerSeleccion.SetActive(false);
            selecting = false;
            borrar = false;
            StartCoroutine(cargarImagenes());
        }
        else
        {
            controllerSeleccion.SetActive(true);
            selecting = true;
            borrar = true;
            textoEdicion.text = "Seleccione las imágenes a borrar";
        }

    }

    /// <summary>
    /// Works the same way for printing. borrar is cleared first, so confirming prints rather than
    /// deletes.
    /// </summary>
    public void imprimirSel()
    {
        imageCounter = 0;
        borrar = false;
        if (controllerSeleccion.activeSelf)
        {
            controllerSeleccion.SetActive(false);
            selecting = false;
            StartCoroutine(cargarImagenes());
        }
        else
        {
            controllerSeleccion.SetActive(true);
            selecting = true;
            textoEdicion.text = "Seleccione las imágenes a imprimir";
        }
    }

    /// <summary>
    /// Leaves either selection mode without acting on the marks and rebuilds the cards.
    /// </summary>
    public void cancelarSeleccion()
    {
        imageCounter = 0;
        selecting = false;
        borrar = false;
        controllerSeleccion.SetActive(false);

        StartCoroutine(cargarImagenes());
    }

    /// <summary>
    /// Collects the entries of the marked cards, then deletes them or prints them with one of two
    /// PDF layouts chosen by GameState.IsBingo. Both paths save and rebuild, so printing also
    /// rewrites the save file with the unchanged list.
    /// </summary>
    public void doSeleccion()
    {
        List<Imagenes> imagenesSeleccionadas = new List<Imagenes>();

        foreach (GameObject g in arrayImagenes){
            if (g.GetComponent<TarjetasImagenesPrefabScript>().seleccionado)
            {
                imagenesSeleccionadas.Add(g.GetComponent<TarjetasImagenesPrefabScript>().dataImage);
            }
        }

        if (borrar)
        {
            foreach (Imagenes i in imagenesSeleccionadas)
            {
                // Each dataImage is the list's own object, so removing by reference drops the
                // matching entry.
                imagenes.imagenes.Remove(i);
            }
        }
        else
        {
            if (!GameState.Instance.IsBingo)
            {
                createPDF(imagenesSeleccionadas);
            }
            else
            {
                createPDFBingo(imagenesSeleccionadas);
            }
        }



        selecting = false;
        borrar = false;
        controllerSeleccion.SetActive(false);

        SaveManager.Instance.SaveDataToFile(imagenes);
        StartCoroutine(cargarImagenes());
    }

    /// <summary>
    /// Writes TarjetasImagenes.pdf in persistentDataPath. Entries are buffered in groups of four,
    /// and each full group, or the final shorter one, is drawn as a 2 by 2 grid. Each slot gets a
    /// card frame, cut marks, the entry's picture and its name. The finished PDF is opened with the
    /// system handler.
    /// </summary>
    private void createPDF(List<Imagenes> usuariosImprimir)
    {

        // Landscape A4 with zero margins, so every position below is an absolute point offset from
        // the page's bottom-left corner.
        Document pdfDoc = new Document(PageSize.A4.Rotate(), 0.0f, 0.0f, 0.0f, 0.0f);
        // The file is released when the method ends, even when a picture fails to load.
        using FileStream salida = new FileStream(Application.persistentDataPath + "/TarjetasImagenes.pdf", FileMode.Create);
        PdfWriter writer = PdfWriter.GetInstance(pdfDoc, salida);
        pdfDoc.Open();

        List<Imagenes> imagenesPage = new List<Imagenes>();

        int counter = 0;

        foreach (Imagenes im in usuariosImprimir)
        {
            imagenesPage.Add(im);
            counter++;
            // A page is drawn when four entries are buffered or the last entry arrives. For
            // example, 5 entries give a page of 4 and then a page of 1.
            if (imagenesPage.Count == 4 || (imagenesPage.Count < 4 && usuariosImprimir.Count == counter))
            {
                // i is the column and j the row in the 2 by 2 grid. i wraps to 0 after reaching 2
                // and moves j down one row.
                int i = 0;
                int j = 0;

                //Dibuja la pagina
                float margin = 48f;

                foreach(Imagenes iP in imagenesPage)
                {
                    Paragraph paragraph = new Paragraph();
                    paragraph.Alignment = Element.ALIGN_CENTER;


                    //Dibuja las imagenes
                    Image image = Image.GetInstance("file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/tarjeta_imprimir_2.png");
                    // ScaleToFit keeps the frame's aspect ratio inside 364 by 259 points.
                    image.ScaleToFit(364, 259);
                    // Frames step 390 points right per column and 270 down per row. Columns sit at
                    // x 48 and 438, rows at y 310 and 40.
                    image.SetAbsolutePosition(margin + (i * 390), 310 - (j * 270));
                    paragraph.Add(image);

                    Image image2 = Image.GetInstance("file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/cortar1.png");
                    // The cut marks use fixed page positions, so every slot redraws the same two
                    // marks.
                    image2.SetAbsolutePosition(17, 295);
                    image2.ScalePercent(50f);

                    //Dibuja las marcas de corte
                    paragraph.Add(image2);
                    Image image3 = Image.GetInstance("file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/cortar2.png");
                    image3.SetAbsolutePosition(415, 17);
                    image3.ScalePercent(50f);

                    paragraph.Add(image3);

                    // Pone la imagen elegida
                    if (iP.path.Length > 2)
                    {
                        // Only paths longer than two characters reach here, so an entry saved with
                        // an empty path gets no picture.
                        Image image4 = Image.GetInstance(iP.path);
                        Vector2 largo = new Vector2(353, 167);
                        Vector2 largoIm = new Vector2(image4.Width, image4.Height);
                        Vector2 escala;
                        // The smaller of the two ratios is used so the picture fits inside 353 by
                        // 167 points. For example, 706x200 gives ratios 0.5 and 0.835, so the
                        // scale is 0.5.
                        if (largo.x / largoIm.x < largo.y / largoIm.y)
                        {
                            escala = new Vector2(largo.x / largoIm.x, largo.x / largoIm.x);
                        }
                        else
                        {
                            escala = new Vector2(largo.y / largoIm.y, largo.y / largoIm.y);
                        }

                        image4.ScaleAbsoluteWidth(image4.Width * escala.x);
                        image4.ScaleAbsoluteHeight(image4.Height * escala.y);
                        // Half the unused box width and height is added to the slot's corner to
                        // center the picture. The box corner moves 390 per column and 270 per row
                        // from 54, 397.
                        image4.SetAbsolutePosition(54 + (i * 390) + ((largo.x - image4.Width * escala.x) * 0.5f), 397 - (j * 270) + ((largo.y - image4.Height * escala.y) * 0.5f)); // PARA CENTRAR
                        paragraph.Add(image4);
                        
                    }

                    // Carga la fuente y el texto
                    PdfContentByte cb = writer.DirectContent;
                    Font font = FontFactory.GetFont("Arial", 45, BaseColor.Black);
                    ColumnText column = new ColumnText(cb);
                    Phrase phrase = new Phrase(iP.nombre, font);
                    // The column spans x 0 to 460 + 785·i and y 0 to 340 − 275·j. Its center x is
                    // therefore 230 or 622.5, close to the middle of each card frame.
                    column.SetSimpleColumn(phrase, 0, 0, 460 + (i * 785), 605 - (j * 275) - 265, 0, Element.ALIGN_CENTER);
                    column.Go();

                    pdfDoc.Add(paragraph);
                    i++;
                    if (i == 2)
                    {
                        i = 0;
                        j++;
                    }

                }

                imagenesPage = new List<Imagenes>();

                pdfDoc.NewPage();
            }
            }

            // With an empty selection no page is drawn and no viewer is opened.
            if (counter > 0)
            { 
                pdfDoc.Close();
                string path = "file:///" + Application.persistentDataPath + "/TarjetasImagenes.pdf";
                Debug.Log(path);
                // Spaces are encoded as %20 so the file URL passed to OpenURL stays valid.
                Application.OpenURL(path.Replace(" ", "%20"));
            }
    }

    /// <summary>
    /// Uses the same paging and grid as createPDF but writes bingo.pdf. Each name is rendered as a
    /// one-row table with one cell per character instead of a free-text column.
    /// </summary>
    private void createPDFBingo(List<Imagenes> usuariosImprimir)
    {

        Document pdfDoc = new Document(PageSize.A4.Rotate(), 0.0f, 0.0f, 0.0f, 0.0f);
        using FileStream salida = new FileStream(Application.persistentDataPath + "/bingo.pdf", FileMode.Create);
        PdfWriter writer = PdfWriter.GetInstance(pdfDoc, salida);
        pdfDoc.Open();

        List<Imagenes> imagenesPage = new List<Imagenes>();

        int counter = 0;

        foreach (Imagenes im in usuariosImprimir)
        {
            imagenesPage.Add(im);
            counter++;
            if (imagenesPage.Count == 4 || (imagenesPage.Count < 4 && usuariosImprimir.Count == counter))
            {
                int i = 0;
                int j = 0;

                //Dibuja la pagina
                float margin = 48f;

                foreach (Imagenes iP in imagenesPage)
                {
                    // Frames, cut marks and picture placement match createPDF. Only the name
                    // rendering differs.
                    Paragraph paragraph = new Paragraph();
                    paragraph.Alignment = Element.ALIGN_CENTER;


                    //Dibuja las imagenes
                    Image image = Image.GetInstance("file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/tarjeta_imprimir_2.png");
                    image.ScaleToFit(364, 259);
                    image.SetAbsolutePosition(margin + (i * 390), 310 - (j * 270));
                    paragraph.Add(image);

                    Image image2 = Image.GetInstance("file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/cortar1.png");
                    image2.SetAbsolutePosition(17, 295);
                    image2.ScalePercent(50f);

                    //Dibuja las marcas de corte
                    paragraph.Add(image2);
                    Image image3 = Image.GetInstance("file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/cortar2.png");
                    image3.SetAbsolutePosition(415, 17);
                    image3.ScalePercent(50f);

                    paragraph.Add(image3);

                    if (iP.path.Length > 2)
                    {
                        Image image4 = Image.GetInstance(iP.path);
                        Vector2 largo = new Vector2(353, 167);
                        Vector2 largoIm = new Vector2(image4.Width, image4.Height);
                        Vector2 escala;
                        if (largo.x / largoIm.x < largo.y / largoIm.y)
                        {
                            escala = new Vector2(largo.x / largoIm.x, largo.x / largoIm.x);
                        }
                        else
                        {
                            escala = new Vector2(largo.y / largoIm.y, largo.y / largoIm.y);
                        }

                        image4.ScaleAbsoluteWidth(image4.Width * escala.x);
                        image4.ScaleAbsoluteHeight(image4.Height * escala.y);
                        image4.SetAbsolutePosition(54 + (i * 390) + ((largo.x - image4.Width * escala.x) * 0.5f), 397 - (j * 270) + ((largo.y - image4.Height * escala.y) * 0.5f)); // PARA CENTRAR
                        paragraph.Add(image4);
                    }

                    // Carga la fuente y el texto
                    PdfContentByte cb = writer.DirectContent;
                    Font font = FontFactory.GetFont("Arial", 40, BaseColor.Black);

                    // One column per character; a name with no characters gets one empty column.
                    PdfPTable table = new PdfPTable(System.Math.Max(iP.nombre.Length, 1));
                    // The fixed 359-point width is shared equally by the columns. For example, a
                    // five-letter name gives cells about 71.8 points wide.
                    table.TotalWidth = 359f; 
                    table.LockedWidth = true;

                    foreach (char c in iP.nombre)
                    {
                        // Each character becomes its own centered, 82-point-high cell, so the
                        // letters fill the single row from left to right.
                        PdfPCell cell = new PdfPCell(new Phrase(c.ToString(), font));
                        cell.UseVariableBorders = true;
                        cell.FixedHeight = 82f;

                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                        cell.Border = Rectangle.NO_BORDER;
                        cell.BorderColorLeft = new BaseColor(244 / 255.0f, 74 / 255.0f, 48 / 255.0f, 1);
                        cell.BorderColorRight = new BaseColor(244 / 255.0f, 74 / 255.0f, 48 / 255.0f, 1);
                        cell.BorderWidthLeft = 2f;
                        cell.BorderWidthRight = 2f;
                        table.AddCell(cell);
                    }

                    // The table goes straight onto the page canvas with its top-left at x 52 +
                    // 390·i and y 394 − 270·j. For the last slot that is 442, 124.
                    table.WriteSelectedRows(0, iP.nombre.Length, -1, -1, 52 + (i * 390), 394 - (j * 270), cb);

                    pdfDoc.Add(paragraph);
                    i++;
                    if (i == 2)
                    {
                        i = 0;
                        j++;
                    }

                }

                imagenesPage = new List<Imagenes>();

                pdfDoc.NewPage();

            }
        }

        if (counter > 0)
        {
            pdfDoc.Close();
            string path = "file:///" + Application.persistentDataPath + "/bingo.pdf";
            Debug.Log(path);
            Application.OpenURL(path.Replace(" ", "%20"));
        }
    }
}
