/*
 * Runs a license login flow as a chain of coroutines. `checkCuser` starts
 * `procesoDesbloqueoLicencia`, which posts the credentials to a login endpoint and uses the
 * returned token to fetch the user's product list. It then queries a device endpoint for each
 * product with this device's identifier. `gediTranslator` turns each product code into a level in
 * `ageAComprar` and a label in `version`, and the loop reads those fields right after calling it,
 * so that call must come first. Products that pass are saved in PlayerPrefs under "Curso"+level
 * and, when in date, this device is registered with a PUT. `logOutButton` reads those saved
 * entries back to release the device for each product, and `troublesConnect` closes the login
 * panel after a short wait.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Globalization;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class ControlLicenciasScript : MonoBehaviour
{
    public Text usernameField;
    public Text passwordField;
    /// <summary>
    /// Status line for progress and errors. Several branches append with "\n" instead of replacing,
    /// so messages from several products pile up in one run.
    /// </summary>
    public Text accionHaciendo;

    public Text textoComprobandoLicencia;

    public GameObject  meterDatos;
    public GameObject  cartelaLogin;
    public GameObject planetas;

    /// <summary>
    /// Level 1–6 set by `gediTranslator`, or -1 when no code matched. It is reset to -1 in
    /// `checkCuser` and after each product that passes the install gate.
    /// </summary>
    public int ageAComprar;

    /// <summary>
    /// Label from the last matched product code, stored as the first slash-separated field of a
    /// saved entry. `gediTranslator` does not reset it, so an unmatched code leaves the previous
    /// label.
    /// </summary>
    string version = "";

    /// <summary>
    /// Set false when a check starts and true once `troublesConnect` finishes; nothing in this
    /// class reads it.
    /// </summary>
    bool dissmiss;

    /// <summary>
    /// Resets both status texts and shows the credential panel, undoing what
    /// `procesoDesbloqueoLicencia` hides at its start.
    /// </summary>
    public void abrirCartela()
    {
        textoComprobandoLicencia.gameObject.SetActive(false);
        textoComprobandoLicencia.text = "";
        accionHaciendo.text = "";
        meterDatos.SetActive(true);
    }

    void Start()
    {
    }

    /**
     * This function does the whole process to check the licence to the device
     * ob this user
     * */
    public void checkCuser()
    {
        // Cleared so the first product check does not see a level left over from an earlier run.
        ageAComprar = -1;
        StartCoroutine(procesoDesbloqueoLicencia(usernameField.text, passwordField.text));
    }


    /**
     * This function does the whole process to check the licence to the device
     * ob this user
     * */
    public IEnumerator procesoDesbloqueoLicencia(string username, string password)
    {
        // Raised on the shared `GameState` singleton; nothing in this class lowers it again.
        GameState.Instance.CheckLicence = true;
        textoComprobandoLicencia.gameObject.SetActive(true);
        // Any language value other than "ESP" gets the Catalan text, here and in every later
        // branch.
        if(GameState.Instance.Languaje.Equals("ESP"))
        {
            textoComprobandoLicencia.text =  "Comprobando";
        }else{
            textoComprobandoLicencia.text =  "Comprovant";
        }
        meterDatos.SetActive(false);
        dissmiss = false;

        if(GameState.Instance.Languaje.Equals("ESP"))
        {
            accionHaciendo.text = "Validando usuario y contraseña";
        }else{
            accionHaciendo.text = "Estem validant l'usuari i la contrasenya.";
        }
       
        // The form builds a URL-encoded body. Passing its data and headers to `WWW` makes the
        // request a POST.
        WWWForm form3301 = new WWWForm();
        form3301.AddField("username", username);
        form3301.AddField("password", password);
        form3301.AddField("userType", "continguts");

        Debug.Log("username: "+username);

        Dictionary<string, string> headersAux = form3301.headers;
        byte[] rawDataAux = form3301.data;
        string urlAux = "https://licencias.example/ADSIntegration/api/login";

        WWW myWWW = new WWW(urlAux, rawDataAux, headersAux);
        // Suspends the coroutine until the whole response has arrived.
        yield return myWWW;
        
        // An empty body counts as a connection failure. A non-empty body goes on to JSON parsing
        // even when it is an HTTP error page.
        if (string.IsNullOrEmpty(myWWW.text))
        {

            Debug.Log("There was an error: " + myWWW.text);
            if(GameState.Instance.Languaje.Equals("ESP"))
            {
                accionHaciendo.text = "Fallo de conexión, algo no funciona con tu conexión de internet. Parece ser su login de usuario.";
            }else{
                accionHaciendo.text = "Error de connexió: alguna cosa no funciona amb la connexió a Internet. Sembla ser el login d'usuari.";
            }
            // Started without waiting; the final yield at the end of the method starts another
            // `troublesConnect`, so the panel is closed by whichever finishes last.
            StartCoroutine(troublesConnect());
        }
        else
        {
            JSONObject json = new JSONObject(myWWW.text);
            // `JSONObject.ToString` keeps the surrounding quotes, so every status and error-code
            // comparison includes them. "KO" and "OK" are tested separately, so any other status
            // skips both blocks and goes straight to the final close.
            if (json.GetField("status").ToString().Equals("\"KO\""))
            {
                Debug.Log("fallo de cponexion " + json);
                if(GameState.Instance.Languaje.Equals("ESP"))
                {
                    accionHaciendo.text = "Fallo de conexión, algo no funciona con tus credenciales.";
                }else{
                    accionHaciendo.text = "Error de connexió: alguna cosa no funciona amb les credencials.";
                }
                StartCoroutine(troublesConnect());
            }
  
            if (json.GetField("status").ToString().Equals("\"OK\""))
            {

                if(GameState.Instance.Languaje.Equals("ESP"))
                {
                    accionHaciendo.text = "Ya sabemos quién eres, vamos a ver a qué tienes acceso.";
                }else{
                    accionHaciendo.text = "Ja sabem qui ets, anem a veure a què tens accés.";
                }
        
                // Quotes are stripped so the token can be placed in query strings.
                string tokenAux = json.GetField("token").ToString().Replace("\"", "");

                WWW myWWW2 = new WWW("https://licencias.example/ADSIntegration/api/product?token=" + tokenAux);
                yield return myWWW2;

                if (string.IsNullOrEmpty(myWWW2.text))
                {
                    if(GameState.Instance.Languaje.Equals("ESP"))
                    {
                        accionHaciendo.text = "Fallo de conexión, algo no funciona con tu conexión de internet. Parece ser la validación del producto.";
                    }else{
                        accionHaciendo.text = "Error de connexió: alguna cosa no funciona amb la connexió a Internet. Sembla ser la validació del producte.";
                    }
                    StartCoroutine(troublesConnect());
                }
                else
                {
                    JSONObject json2 = new JSONObject(myWWW2.text);
                    Debug.Log("fallo de cponexion " + json2);

                    if (json2.GetField("status").ToString().Equals("\"KO\""))
                    {
                        if(GameState.Instance.Languaje.Equals("ESP"))
                        {
                            accionHaciendo.text = "Fallo de conexión, algo no funciona con tus credenciales y token.";
                        }else{
                            accionHaciendo.text = "Error de connexió: alguna cosa no funciona amb les credencials i el token.";
                        }
                        StartCoroutine(troublesConnect());
                    }
                    else if (json2.GetField("status").ToString().Equals("\"OK\""))
                    {
                        Debug.Log("Aver json2: " + json2.ToString());

                        // The same device identifier is sent for every product, both when checking
                        // and when registering.
                        string uuid = SystemInfo.deviceUniqueIdentifier;

                        // Declared outside the loop, so a value set for one product carries into
                        // the next unless that product's branches overwrite it.
                        bool puedoInstalar = false;

                        // Products are checked one after another; each device query finishes
                        // before the next product starts.
                        foreach(JSONObject jsonAux in json2.GetField("list").list){

                            // Reset for every product, unlike `puedoInstalar`.
                            bool isSavedDEvice = false;
                            
                            string urlAux2 = "https://licencias.example/ADSIntegration/api/device?token=" + 
                                                    tokenAux +
                                                    "&gedi="+ jsonAux.GetField("gedi").ToString().Replace("\"", "")+
                                                    "&uuid="+uuid;
                            
                            WWW requestValidado = new WWW(urlAux2);
                            yield return requestValidado;
                            
                            // Unlike the two earlier requests, there is no empty-body check before
                            // parsing here.
                            JSONObject jsonValidado = new JSONObject(requestValidado.text);
                            Debug.Log("jsonValidado: "+jsonValidado);

                            // Sets `ageAComprar` and `version` before the status branches. An
                            // unrecognised code leaves `ageAComprar` at -1, which routes a KO
                            // response to the second block instead of the first.
                            gediTranslator(jsonAux.GetField("gedi").ToString());

                            // A known product with KO: the error code decides. DEV006 treats the
                            // device as already registered and allows it without a free slot.
                            // DEV003 and DEV005 block and append an error. PROD003 allows it as
                            // saved and appends an expiry notice.
                            if (
                                jsonValidado.GetField("status").ToString().Equals("\"KO\"") && 
                                ageAComprar != -1)
                                {

                                    isSavedDEvice = false;

                                    if (jsonValidado.GetField("errorCode").ToString().Equals("\"DEV006\"")){
                                        Debug.Log("El ordenador ya está guardado");
                                        isSavedDEvice = true;
                                        puedoInstalar = true;
                                    }

                                    if (jsonValidado.GetField("errorCode").ToString().Equals("\"DEV003\"")){
                                        Debug.Log("Ya está petado se acabo");
                                        puedoInstalar = false;
                                        isSavedDEvice = false;
                                        accionHaciendo.text = accionHaciendo.text+"\nError de licencia DEV003 en nivel "+ageAComprar;
                                    }

                                    if (jsonValidado.GetField("errorCode").ToString().Equals("\"DEV005\"")){
                                        Debug.Log("Ya está petado se acabo");
                                        puedoInstalar = false;
                                        isSavedDEvice = false;
                                        accionHaciendo.text = accionHaciendo.text+"\nError de licencia DEV005 en nivel "+ageAComprar;
                                    }

                                    if (jsonValidado.GetField("errorCode").ToString().Equals("\"PROD003\"")){
                                        Debug.Log("Esta licencia está caducada");
                                        puedoInstalar = true;
                                        isSavedDEvice = true;
                                        if(GameState.Instance.Languaje.Equals("ESP"))
                                        {
                                            accionHaciendo.text = accionHaciendo.text+"\nEsta licencia está caducada en nivel "+ageAComprar;
                                        }else{
                                            accionHaciendo.text = accionHaciendo.text+"\nLlicència caducada nivel"+ageAComprar;
                                        }
                                        
                                    }
                                }

                            // An unknown product with KO: only PROD003 produces a message, and it
                            // replaces the status text rather than appending to it.
                            if (
                                jsonValidado.GetField("status").ToString().Equals("\"KO\"") && 
                                ageAComprar == -1)
                                {
                                    Debug.Log("Esta licencia no es valida para esta aplicación");

                                    if (jsonValidado.GetField("errorCode").ToString().Equals("\"PROD003\"")){
                                        
                                        Debug.Log("Esta licencia no es válida para esta aplicación");
                                        puedoInstalar = false;
                                        isSavedDEvice = false;

                                        if(GameState.Instance.Languaje.Equals("ESP"))
                                        {
                                            accionHaciendo.text = "Esta licencia no es valida para esta aplicación";
                                        }else{
                                            accionHaciendo.text = "Llicència no valida para aquesta aplicació";
                                        }
                
                                    }
                                }

                            // OK means the device can be registered but is not yet.
                            // `isSavedDEvice` stays false, so the gate below needs a free slot.
                            if (jsonValidado.GetField("status").ToString().Equals("\"OK\"")){
                                isSavedDEvice = false;
                                puedoInstalar = true;
                                Debug.Log("El ordenador se puede guardar");
                            }

                            // Gate: a free slot or an already registered device, and
                            // `puedoInstalar`. Example: remainingDevices 0 with DEV006 passes; 2
                            // with DEV003 fails. The non-short-circuit operators evaluate both
                            // sides, so `float.Parse` always runs and throws if the field is not
                            // numeric text.
                            if((float.Parse(jsonAux.GetField("remainingDevices").ToString()) > 0 | isSavedDEvice ) & puedoInstalar){

                                // Repeats the translation from earlier in the loop body with the
                                // same input, so the fields are unchanged.
                                gediTranslator(jsonAux.GetField("gedi").ToString());

                                if (ageAComprar != -1)
                                {
                                    // Entry format is
                                    // version/code/username/password/initDate/expiredDate.
                                    // `logOutButton` reads indexes 1, 2 and 3, so the order must
                                    // stay. A later product with the same level overwrites this
                                    // key.
                                    PlayerPrefs.SetString("Curso"+ageAComprar,version+"/" +
                                                jsonAux.GetField("gedi").ToString().Replace("\"", "") + "/" +
                                                username+"/"+
                                                password+"/"+
                                                jsonAux.GetField("initDate").ToString().Replace("\"", "") + "/" +
                                                jsonAux.GetField("expiredDate").ToString().Replace("\"", "") );
                                        // Only devices not yet registered get the PUT; DEV006 and
                                        // PROD003 cases skip it.
                                        if (!isSavedDEvice & puedoInstalar)
                                        {
                                            // Dates must be day-month-year with dashes.
                                            // `ParseExact` throws on any other shape, which ends
                                            // the coroutine before the final close.
                                            DateTime initDateAux = DateTime.ParseExact(jsonAux.GetField("initDate").ToString().Replace("\"", ""), 
                                                                                    "dd-MM-yyyy", 
                                                                                    CultureInfo.InvariantCulture);
                                            DateTime expiredDateAux = DateTime.ParseExact(jsonAux.GetField("expiredDate").ToString().Replace("\"", ""), 
                                                                                    "dd-MM-yyyy", 
                                                                                    CultureInfo.InvariantCulture);

                                            // Both bounds are inclusive against
                                            // `GameState.Instance.Date`. Outside the range, the
                                            // entry is still saved but the device is not
                                            // registered.
                                            if (
                                                DateTime.Compare(GameState.Instance.Date, initDateAux) >= 0 &&
                                                DateTime.Compare(GameState.Instance.Date, expiredDateAux) <= 0
                                                )
                                            {
                                                Debug.Log("Tenemos que guardar este equipo");

                                                // The device name is appended to the query without
                                                // escaping.
                                                string url = "https://licencias.example/ADSIntegration/api/device?token=" +
                                                                tokenAux +
                                                                "&gedi="+ jsonAux.GetField("gedi").ToString().Replace("\"", "")+
                                                                "&uuid="+uuid+
                                                                "&friendlyName="+SystemInfo.deviceName;
                                                                
                                                WWWForm form3302 = new WWWForm();
                                                form3302.AddField("userType", "continguts");
                                                                
                                                // Registers this device with a PUT carrying the form
                                                // body; the response is not examined.
                                                UnityWebRequest uwrAux = UnityWebRequest.Put(url, form3302.data);

                                                yield return uwrAux.Send();

                                            }
                                        }

                                    
                                }

                                // Reached only when an unrecognised code passed the gate.
                                if(ageAComprar == -1)
                                {
                                    accionHaciendo.text = "Esta licencia no es válida para esta aplicación";
                                }
                                // Back to -1 so leftover state from this product does not feed the
                                // next product's checks.
                                ageAComprar = -1;
                            }

                            
                        }
                    }
                    
                }
            }

        }

        
        // Every path ends here; waiting on `troublesConnect` means the coroutine completes only
        // after the panel has closed.
        yield return StartCoroutine(troublesConnect());
    }





    /// <summary>
    /// Hides the world view and entry panel, then releases each saved level. Levels 1 to 6 are read
    /// with default "0", so only entries longer than one character are used.
    /// </summary>
    public void logOutButton()
    {
        planetas.SetActive(false);
        textoComprobandoLicencia.gameObject.SetActive(true);
        textoComprobandoLicencia.text =  "Cerrando sesión";
        meterDatos.SetActive(false);

        for (int i = 1; i <= 6; i++)
        {
            string value = PlayerPrefs.GetString("Curso"+i, "0");
            if (value.Length > 1){

                // Fields come from the entry format written during registration: [2] username, [3]
                // password, [1] product code. These coroutines run side by side and are not
                // awaited.
                StartCoroutine(logout(value.Split('/')[2],
                                        value.Split('/')[3],
                                        value.Split('/')[1]));
            }
        }

        StartCoroutine(troublesConnect());
        // Runs right after the logout coroutines start. They already hold their strings, and
        // `DeleteAll` removes every PlayerPrefs key, not just the "Curso" ones.
        PlayerPrefs.DeleteAll();
        planetas.SetActive(true);
    }
    /// <summary>
    /// Logs in again to get a fresh token, then sends a PUT to the device endpoint with the code
    /// and this device's identifier. Unlike registration, it sends no device name.
    /// </summary>
    IEnumerator logout(string username, string password, string gedi)
    {
        accionHaciendo.text = "Cerrando sesión";
        
        WWWForm form33030 = new WWWForm();
        form33030.AddField("username", username);
        form33030.AddField("password", password);
        form33030.AddField("userType", "continguts");

        Dictionary<string, string> headersAux = form33030.headers;
        byte[] rawDataAux = form33030.data;
        string urlAux = "https://licencias.example/ADSIntegration/api/login";

        WWW myWWW = new WWW(urlAux, rawDataAux, headersAux);
        yield return myWWW;

        
        // A failure is only logged; the caller has already cleared the saved entries regardless.
        if (string.IsNullOrEmpty(myWWW.text))
        {
            Debug.Log("There was an error: " + myWWW.text);
        }
        else
        {
            JSONObject json = new JSONObject(myWWW.text);
            if (json.GetField("status").ToString().Equals("\"OK\""))
            {
                string tokenAux = json.GetField("token").ToString().Replace("\"", "");

                string uuid = SystemInfo.deviceUniqueIdentifier;
                string url = "https://licencias.example/ADSIntegration/api/device?token=" +
                                tokenAux +
                                "&gedi="+ gedi+
                                "&uuid="+uuid;
                WWWForm form333 = new WWWForm();
                form333.AddField("userType", "continguts");
                
                UnityWebRequest uwrAux = UnityWebRequest.Put(url, form333.data);
                yield return uwrAux.Send();

            }
        }
    }


    /// <summary>
    /// Waits 2.15 seconds of scaled game time, then hides the login panel and shows `planetas`.
    /// </summary>
    IEnumerator troublesConnect()
    {
        dissmiss = false;
        yield return new WaitForSeconds(2.15f);
        cartelaLogin.SetActive(false);  
        planetas.SetActive(true);
        Debug.Log("troublesConnect");
        dissmiss = true;
    }

    



    /// <summary>
    /// Compares against the raw `ToString` output including quotes, so callers pass the unstripped
    /// field. The tests are separate ifs, and at most one code can match. Twelve codes map to
    /// levels 1–6, each under one of two labels.
    /// </summary>
    void gediTranslator(string gedi){
        ageAComprar = -1;
        if (gedi.Equals("\"137917\"")){
            ageAComprar = 1;
            version = "profesor";
        }

        if (gedi.Equals("\"137928\"")){
            ageAComprar = 2;
            version = "profesor";
        }

        if (gedi.Equals("\"137939\"")){
            ageAComprar = 3;
            version = "profesor";
        }

        if (gedi.Equals("\"137950\"")){
            ageAComprar = 4;
            version = "profesor";
        }

        if (gedi.Equals("\"137961\"")){
            ageAComprar = 5;
            version = "profesor";
        }
         if (gedi.Equals("\"137972\"")){
            ageAComprar = 6;
            version = "profesor";
        }

        if (gedi.Equals("\"169682\"")){
            ageAComprar = 1;
            version = "alumno";
        }

        if (gedi.Equals("\"169686\"")){
            ageAComprar = 2;
            version = "alumno";
        }

        if (gedi.Equals("\"169697\"")){
            ageAComprar = 3;
            version = "alumno";
        }

        if (gedi.Equals("\"169708\"")){
            ageAComprar = 4;
            version = "alumno";
        }

        if (gedi.Equals("\"169719\"")){
            ageAComprar = 5;
            version = "alumno";
        }
         if (gedi.Equals("\"169730\"")){
            ageAComprar = 6;
            version = "alumno";
        }
    }
}
