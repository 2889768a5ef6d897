using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a random level preview on this Image, switching to another random one after a random delay
/// between timerMin and timerMax.
/// </summary>
public class ImgLevels : MonoBehaviour {

    private float time;
    public  float timerMin = 0.5f;
    public float timerMax = 2.0f;
    private float timer;
    private Image img;
    private Sprite[] spLevels;
	void Start () 
    {
        // Reads a path relative to the working directory, which matches the project folder only
        // when run from the editor; elsewhere the shots are loaded by level number below.
        var info = new DirectoryInfo("Assets/Resources/Shots/");
        var fileInfo = info.Exists ? info.GetFiles() : new FileInfo[0];
        // Halving assumes each image has exactly one ".meta" companion; other files would leave
        // slots null or overflow the array.
        spLevels = new Sprite[fileInfo.Length/2];
        int nb = 0;
        for (int i = 0; i < fileInfo.Length; i++)
        {
            if (!fileInfo[i].Name.EndsWith("meta"))
            {
                // Strips the ".png" extension because Resources.Load takes paths without it.
                string path = "Shots/" + fileInfo[i].Name.Substring(0, fileInfo[i].Name.LastIndexOf(".png"));
                spLevels[nb] = Resources.Load<Sprite>(path);
                nb++;
            }
        }
        if (!info.Exists)
        {
            // One shot per level, e.g. level 12 gives "Shots/Shot_Level_0012".
            spLevels = new Sprite[StaticsVariables.nbreLevel];
            for (int i = 0; i < spLevels.Length; i++)
            {
                spLevels[i] = Resources.Load<Sprite>("Shots/Shot_Level_" + Helper.ConvertIntToString(i + 1, 4));
            }
        }
        img = GetComponent<Image>();
        img.sprite = spLevels[Random.Range(0, spLevels.Length)];
        timer = Random.Range(timerMin, timerMax);
	}
	
	
	void Update () 
    {
        time += Time.deltaTime;
        if (time > timer)
        {
            img.sprite = spLevels[Random.Range(0, spLevels.Length)];
            time = 0;
            timer = Random.Range(timerMin, timerMax);
        }
	}
}
