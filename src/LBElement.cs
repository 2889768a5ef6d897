/*
 * Holds one leaderboard row, with properties that read and write the name, score and picture
 * straight through to their UI components.
 */
using UnityEngine;
using UnityEngine.UI;

public class LBElement : MonoBehaviour {
    public Text userName;
    public Text score;
    public Text rankText;
    public RawImage img;

    public string UserName
    {
        get
        {
            return userName.text;
        }
        set
        {
            userName.text = value;
        }
    }

    public string Score
    {
        get
        {
            return score.text;
        }
        set
        {
            score.text = value;
        }
    }

    public Texture Img
    {
        get
        {
            return img.texture;
        }
        set
        {
            img.texture = value;
        }
    }

    /// <summary>
    /// Sets the rank with a trailing dot, e.g. 3 becomes "3."; a null texture keeps the previous
    /// picture and is only logged.
    /// </summary>
    public void SetupElement(int rank, string name, string score,Texture img)
    {
        rankText.text = rank.ToString()+".";
        UserName = name;
        Score = score;
        if (img != null)
        {
           
            this.img.texture = img;
        }
        else
        {
            Debug.Log("Impossible de charger l'image");
        }

    }

}
