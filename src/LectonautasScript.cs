/*
 * Runs a reading screen: Start sets the header and destination title by level and language and
 * sizes the page slider, the slider handlers move a Book to a page and preview its thumbnail, and
 * two buttons record the microphone and play the take back. Static helpers write an AudioClip as a
 * 16-bit PCM WAV file and trim quiet samples from a clip's ends. Save relies on HEADER_SIZE, which
 * initializaAudioForPage sets to 44 only at level 1: CreateEmpty reserves that many bytes, the
 * samples follow, and WriteHeader seeks back to fill them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LectonautasScript : MonoBehaviour {

    private int lastpage = -1;

    public Text title;
    public Text indexLbl;
    public Text titlLectura;
    public Image imgMini;
    public GameObject prev;
    public GameObject next;
    public GameObject muestra;
    public Book lectonauta;
    public Slider slider;

    public GameObject reproductorCOmpleto;
    public GameObject reproductorAudio;
    public GameObject btnPlay;
    public GameObject btnPause;
    public GameObject btnRec;
    public GameObject btnStopRec;
    public Slider sliderAudio;
    /// <summary>
    /// Bytes CreateEmpty reserves before the samples; static, so it is 0 until
    /// initializaAudioForPage runs at level 1 and then stays shared by every instance.
    /// </summary>
    private static int HEADER_SIZE;



    public AudioSource goAudioSource;

    private bool recording;
    private bool Playing;
    private bool Paused;
    private bool done;
    private bool micRecording = false;
    public float tmeleft;
    public float tmerec;
    public float tmestart;
    public float tmeend;
    public float tmeprdct;
    public float pctleft;
    public float pctcmplt;

    private bool micConnected = false;
    private int minFreq;
    private int maxFreq;

    void Start() {

        // The object named PLACE is found by name, so the scene must contain it when the language
        // is CAT.
        if(GameState.Instance.Languaje.Equals("CAT")){
            GameObject.Find("PLACE").GetComponent<Text>().text = "LECTONAUTES".ToUpper();
        }


        title.text = GameState.Instance.ActiveUserLevel.ToString();

        indexLbl.gameObject.SetActive(false);

        muestra.SetActive(false);

        // Levels 1 and 2 have 25 slider pages, higher levels 33.
        if(GameState.Instance.ActiveUserLevel <= 2){
            slider.maxValue = 25;    
        }else{
            slider.maxValue = 33;
        }

        // Only level 1 prepares the audio header size; the other levels just set the title.
        switch (GameState.Instance.ActiveUserLevel)
        {
            case 1:
                titlLectura.text = "DESTINO: IUA";
                
                if (GameState.Instance.Languaje.Equals("CAT")){
                    titlLectura.text = "DESTINO: ALTONIA";
                }

                initializaAudioForPage();
                break;
            case 2:
                titlLectura.text = "DESTINO: PALMAS";

                if (GameState.Instance.Languaje.Equals("CAT")){
                    titlLectura.text = "DESTINO: ALTONIA";
                }


                break;
            case 3:
                titlLectura.text = "DESTINO: ALTONIA";

                if (GameState.Instance.Languaje.Equals("CAT")){
                    titlLectura.text = "DESTINACIÓ: ALTÒNIA";
                }


                break;
            case 4:
                titlLectura.text = "DESTINO: SOLÓN";

                if (GameState.Instance.Languaje.Equals("CAT")){
                    titlLectura.text = "DESTINO: ALTONIA";
                }


                break;
            case 5:
                titlLectura.text = "DESTINO: HECHICERIA";

                if (GameState.Instance.Languaje.Equals("CAT")){
                    titlLectura.text = "DESTINO: ALTONIA";
                }


                break;
            case 6:
                titlLectura.text = "DESTINO: BRILLANDIA";

                if (GameState.Instance.Languaje.Equals("CAT")){
                    titlLectura.text = "DESTINO: ALTONIA";
                }

                break;
            default:
                break;
        }
    }


	public void openVideo(){

		Debug.Log("openVideo ()");
        // Spaces are escaped as %20 to keep the file URL for cuento.mp4 valid.
        Application.OpenURL (("file:///" + GameState.Instance.ResourcesPath + "/" + GameState.Instance.ActiveUserLevel + "/Lectonautas/cuento.mp4").Replace(" ", "%20"));



    }
    

    public void onDown(){
        
        muestra.SetActive(true);

    }

    /// <summary>
    /// Only odd page numbers are set: an even slider value moves to the next odd page (10 gives
    /// 11), and anything at or below zero gives page 1, before the Book redraws.
    /// </summary>
    public void onUp(){
        muestra.SetActive(false);

        if((int)slider.value % 2 != 0){

            lectonauta.currentPage = (int)slider.value ;
        }else{

            lectonauta.currentPage = (int)slider.value + 1;
        }
        
        if(slider.value <= 0)
            lectonauta.currentPage = 1;

        lectonauta.UpdateSprites();
    }

    /// <summary>
    /// Loads a thumbnail only when the integer page changes.
    /// </summary>
    public void onDrag(){
        if(lastpage == (int)slider.value)
			return;

		lastpage = (int)slider.value;
		loadMini((int)slider.value);
    }

    public void goBack(){
        SceneManager.LoadScene("MainMenuScene");
    }

    private void loadMini(int page){

		string path = GameState.Instance.ResourcesPath + "/" + GameState.Instance.ActiveUserLevel + "/" + "Lectonautas/mini/" + string.Format("{00:00}", (int)slider.value ) + ".jpg";

		StartCoroutine (UtilitisScript.LoadTexture (path, (Texture2D _SpriteTexture) =>
		{

			if (_SpriteTexture != null)
			{
				imgMini.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0.0f, 0.0f));
				imgMini.gameObject.SetActive(true);
				imgMini.SetNativeSize();
			}
			else 
			{	
				Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
			}
		}));

	}

    void Update()
    {

      
    }

    void initializaAudioForPage()
    {
        if (GameState.Instance.ActiveUserLevel == 1)
        {
            done = false;
            HEADER_SIZE = 44; //default for uncompressed wav
        }
            
    }

    public void letsGoRec()
    {
        // Records up to 20 s without looping from the first listed microphone at 44100 Hz, so the
        // clip holds 882000 samples; at least one device must be listed.
        goAudioSource.clip = Microphone.Start(Microphone.devices[0], false, 20, 44100);
        btnRec.SetActive(false);
        btnStopRec.SetActive(true);
        reproductorAudio.SetActive(false);
        Debug.Log("letsGoRec");

    }

    public void stopRec()
    {
        btnRec.SetActive(true);
        btnStopRec.SetActive(false);
        // Read before Microphone.End, while the position still counts recorded samples; 3 s gives
        // 132300. A clip that filled has stopped recording with its position back at 0, so all of
        // it is kept.
        int lastTime = Microphone.IsRecording(null) ? Microphone.GetPosition(null) : goAudioSource.clip.samples;
        Debug.Log("lastTime =" + (lastTime));

        Microphone.End(null);

        // GetData reads the whole 20 s buffer; only the first lastTime samples are copied,
        // dropping the unrecorded tail.
        var audioData = new float[goAudioSource.clip.samples];
        goAudioSource.clip.GetData(audioData, 0);

        // A stop before any sample was recorded still gives a clip of one (silent) sample.
        var adjustedData = new float[Math.Max(lastTime, 1)];
        Array.Copy(audioData, adjustedData, adjustedData.Length);

        // The take is rebuilt as a mono 44100 Hz clip of just those samples and played at once.
        goAudioSource.clip = AudioClip.Create("playRecordClip", adjustedData.Length, 1, 44100, false,false);
        goAudioSource.clip.SetData(adjustedData, 0);
        goAudioSource.Play();
    }

    /// <summary>
    /// Adds .wav unless the name already ends with it in any letter case, writes the file near the
    /// app, and returns true on every path that does not throw.
    /// </summary>
    public static bool Save(string filename, AudioClip clip)
    {
        if (!filename.ToLower().EndsWith(".wav"))
        {
            filename += ".wav";
        }

        string path = Application.dataPath;
        if(Application.platform == RuntimePlatform.OSXPlayer)
        {
            // On a macOS player each Substring cuts one character before the last '/' of the
            // original dataPath, and the next line cuts at the last '/' left: /A/B.app/Contents
            // gives /A/B.ap, then /A.
            path = path.Substring(0, path.LastIndexOf('/')-1).Substring(0, path.LastIndexOf('/')-1).Substring(0, path.LastIndexOf('/')-1);
            path = path.Substring(0, path.LastIndexOf('/'));
        }

        // The name is joined with no separator, so it needs a leading '/' to land inside that
        // folder.
        var filepath = path+filename;
        Debug.Log(filepath);

        // Make sure directory exists if user is saving to sub dir.
        if (!Application.isEditor)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filepath));

            // Samples go first so WriteHeader can take the RIFF size from the finished stream
            // length; in the Editor this block is skipped and no file is written.
            using (var fileStream = CreateEmpty(filepath))
            {

                ConvertAndWrite(fileStream, clip);
                WriteHeader(fileStream, clip);

            }
        }
        Debug.Log("letsGoRec"); 

        return true; 
    }

    /// <summary>
    /// Copies a clip's samples into a list and trims them, keeping the clip's channel count and
    /// rate.
    /// </summary>
    public static AudioClip TrimSilence(AudioClip clip, float min)
    {
        var samples = new float[clip.samples];

        clip.GetData(samples, 0);

        return TrimSilence(new List<float>(samples), min, clip.channels, clip.frequency);
    }

    public static AudioClip TrimSilence(List<float> samples, float min, int channels, int hz)
    {

        return TrimSilence(samples, min, channels, hz, false, false);

    }

    /// <summary>
    /// Drops leading, then trailing, samples whose magnitude is at most min: with min 0.1, [0, 0,
    /// 0.5, 0.2, 0, 0] becomes [0.5, 0.2]. The backward scan stops at index 1, so the first
    /// remaining sample is kept.
    /// </summary>
    public static AudioClip TrimSilence(List<float> samples, float min, int channels, int hz, bool _3D, bool stream)
    {
       
        int i;

        for (i = 0; i < samples.Count; i++)
        {
            if (Mathf.Abs(samples[i]) > min)
            {
                break;
            }
                
        }

        samples.RemoveRange(0, i);
        

        for (i = samples.Count - 1; i > 0; i--)
        {
            if (Mathf.Abs(samples[i]) > min)
            {
                break;
            }
                
        }
        

        samples.RemoveRange(i + 1, samples.Count - i - 1);


        var clip = AudioClip.Create("TempClip", samples.Count, channels, hz, _3D, stream);
        clip.SetData(samples.ToArray(), 0);


       

        return clip;
    }

    /// <summary>
    /// Creates or overwrites the file and writes HEADER_SIZE zero bytes as room for the header,
    /// returning the stream open at its end for the samples.
    /// </summary>
    private static FileStream CreateEmpty(string filepath)
    {
        var fileStream = new FileStream(filepath, FileMode.Create);
        byte emptyByte = new byte();

        for (int i = 0; i < HEADER_SIZE; i++) //preparing the header
        {
            fileStream.WriteByte(emptyByte);
        }

       

        return fileStream;
    }
    /// <summary>
    /// Each float is scaled by 32767 and truncated to a 16-bit integer (0.5 becomes 16383), then
    /// written as two bytes in BitConverter's machine byte order.
    /// </summary>
    private static void ConvertAndWrite(FileStream fileStream, AudioClip clip)
    {

        var samples = new float[clip.samples * clip.channels];

        clip.GetData(samples, 0);

        Int16[] intData = new Int16[samples.Length];
        //converting in 2 float[] steps to Int16[], //then Int16[] to Byte[]

        Byte[] bytesData = new Byte[samples.Length * 2];
        //bytesData array is twice the size of
        //dataSource array because a float converted in Int16 is 2 bytes.

        int rescaleFactor = 32767; //to convert float to Int16

        for (int i = 0; i < samples.Length; i++)
        {
            intData[i] = (short)(samples[i] * rescaleFactor);
            Byte[] byteArr = BitConverter.GetBytes(intData[i]);
            byteArr.CopyTo(bytesData, i * 2);

        
        }
        fileStream.Write(bytesData, 0, bytesData.Length);
        
    }

    /// <summary>
    /// Overwrites the reserved bytes in PCM WAV layout: RIFF size is file length minus 8, format 1,
    /// 16 bits per sample, byte rate hz × channels × 2 (88200 for mono 44100 Hz), block align
    /// channels × 2.
    /// </summary>
    private static void WriteHeader(FileStream fileStream, AudioClip clip)
    {

        var hz = clip.frequency;
        var channels = clip.channels;
        var samples = clip.samples;

        fileStream.Seek(0, SeekOrigin.Begin);

        Byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
        fileStream.Write(riff, 0, 4);
       
        
        
        Byte[] chunkSize = BitConverter.GetBytes(fileStream.Length - 8);
        fileStream.Write(chunkSize, 0, 4);
        
       
        Byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
        fileStream.Write(wave, 0, 4);
       
       
        Byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
        fileStream.Write(fmt, 0, 4);

        
        Byte[] subChunk1 = BitConverter.GetBytes(16);
        fileStream.Write(subChunk1, 0, 4);

        UInt16 one = 1;
        Byte[] audioFormat = BitConverter.GetBytes(one);
        fileStream.Write(audioFormat, 0, 2);

        
        // Only two of the int's four bytes are written; on a little-endian machine they hold the
        // value.
        Byte[] numChannels = BitConverter.GetBytes(channels);
        fileStream.Write(numChannels, 0, 2);

       
        Byte[] sampleRate = BitConverter.GetBytes(hz);
        fileStream.Write(sampleRate, 0, 4);

        
        Byte[] byteRate = BitConverter.GetBytes(hz * channels * 2); 
        fileStream.Write(byteRate, 0, 4);

        UInt16 blockAlign = (ushort)(channels * 2);
        fileStream.Write(BitConverter.GetBytes(blockAlign), 0, 2);

        UInt16 bps = 16; 
        Byte[] bitsPerSample = BitConverter.GetBytes(bps);
        fileStream.Write(bitsPerSample, 0, 2);

      
        Byte[] datastring = System.Text.Encoding.UTF8.GetBytes("data");
        fileStream.Write(datastring, 0, 4);

     
        // Data size in bytes: two per sample per channel.
        Byte[] subChunk2 = BitConverter.GetBytes(samples * channels * 2);
        fileStream.Write(subChunk2, 0, 4);

        

    }
}
