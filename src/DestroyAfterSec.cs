/*
 * Fades an Image and a Text out together, then destroys this GameObject. StartFade starts a
 * coroutine that lowers the image's alpha by 0.01 every `speed` seconds and copies it to the text.
 * Once the alpha reaches zero, it schedules destruction `time` seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DestroyAfterSec : MonoBehaviour
{
    public Image img;
    public Text text;
    public float time = 3f;
    public float speed = 0.005f;

    public void StartFade()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        bool finish = false;

        while (!finish)
        {
            if (img.color.a > 0f)
            {
                // The step is fixed, so a fade from alpha 1 takes 100 steps, each at least `speed`
                // seconds apart.
                float alpha = img.color.a - 0.01f;
                if(alpha < 0f){
                    alpha = 0f;
                }
                img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);
                text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
            }
            else if(img.color.a == 0f)
            {
                finish = true;
                Destroy(gameObject, time);
            }

            yield return new WaitForSeconds(speed);
        }
    }
}
