/*
 * Animates a menu character that peeks in from a screen edge on every menu screen except Main, and
 * is hidden on Main. On a random timer it places the sprite, then rolls the next interval and
 * state. States are off screen, on screen, or resting on screen with small jitters. The container
 * is rotated so the chosen side acts as the bottom edge.
 */
using UnityEngine;

public class persoMenu : MonoBehaviour
{
    public float rythmeMin = 0.1f;
    public float rythmeMax = 1.5f;
    public float rythmeMinRest = 0.05f;
    public float rythmeMaxRest = 0.3f;
    public float offsetInScreen = 1f;
    public float offsetXRest = 0.1f, offsetYRest = 0.1f;
    public int chanceToBeInScreen = 3;
    public int chanceToRest = 3;
    private float rythme;
    private float timer;
    private bool inScreen;
    private bool rest;

    enum Side {gauche, droite, haut, bas};

    public Transform container;
    public MenuManager mM;

    SpriteRenderer sR;
    Side side;

    // Use this for initialization
    void Start()
    {
        sR = GetComponent<SpriteRenderer>();
        RefreshValues();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (mM.ScreenState != MenuManager.State.Main)
        {
            if (!sR.enabled)
            {
                sR.enabled = true;
            }

            // HandleValues applies the current state before RefreshValues rolls the next one. That
            // is why Start rolls an initial state.
            if (timer >= rythme)
            {
                HandleValues();

                timer = 0f;
                RefreshValues();
            }
        }
        else
        {
            if (sR.enabled)
            {
                sR.enabled = false;
            }
        }
    }

    void RefreshValues()
    {
        // This value is overwritten below by the rest range while the character rests on screen.
        rythme = Random.Range(rythmeMin, rythmeMax);
        if (!inScreen)
        {
            // Random.Range(0, 10) gives 0 to 9, so a chance of 3 means 30%.
            if (Random.Range(0, 10) < chanceToBeInScreen)
            {
                inScreen = true;
            }
        }
        else
        {
            rest = false;
            if (Random.Range(0, 10) < chanceToRest)
            {
                rest = true;
            }
            // A character that does not rest leaves the screen, so rest is always false when it
            // next enters.
            if (!rest)
            {
                inScreen = false;
            }
        }

        if (inScreen && rest)
        {
            rythme = Random.Range(rythmeMinRest, rythmeMaxRest);
        }

        // A side is rolled only while off screen. The character therefore appears on the side
        // picked during its last off-screen refresh, and keeps that side while resting.
        if (!inScreen)
        {
            switch (Random.Range(0, 4))
            {
                case 0:
                    side = Side.bas;
                    break;
                case 1:
                    side = Side.droite;
                    break;
                case 2:
                    side = Side.gauche;
                    break;
                case 3:
                    side = Side.haut;
                    break;
                default:
                    // Unreachable, since Random.Range(0, 4) returns 0 to 3.
                    Debug.Log("side n'a pas plus de proposition....");
                    break;
            }
        }
    }

    void HandleValues()
    {
        if (inScreen)
        {
            if (rest)
            {
                Vector3 offsetMovement = new Vector3(Random.Range(-offsetXRest, offsetXRest), Random.Range(-offsetYRest, offsetYRest), 0f);
                // Upward jitter is flipped downward once the local y reaches the cap for this
                // side, -6.3 or -12.7, so resting never climbs past it.
                if (offsetMovement.y > 0f)
                {
                    if(side == Side.bas || side == Side.haut)
                    {
                        if (transform.localPosition.y >= -6.3f)
                        {
                            offsetMovement.y = -offsetMovement.y;
                        }
                    }
                    else if(side == Side.gauche || side == Side.droite)
                    {
                        if (transform.localPosition.y >= -12.7f)
                        {
                            offsetMovement.y = -offsetMovement.y;
                        }
                    }
                }
                transform.localPosition += offsetMovement;
            }
            else
            {
                // The top-right screen corner in world units, used as the extent of the visible
                // area.
                Vector2 coefWorldBorders = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));

                if(side == Side.bas || side == Side.haut)
                {
                    Vector3 newPos = new Vector3(Random.Range(-coefWorldBorders.x / 2f, coefWorldBorders.x / 2f), -coefWorldBorders.y/2f, 0f);
                    newPos.z = 0f;
                    transform.localPosition = newPos;
                }
                else
                {
                    // For the left and right sides, x and y extents are swapped to match the
                    // container's 90° turn.
                    Vector3 newPos = new Vector3(Random.Range(-coefWorldBorders.y / 2f, coefWorldBorders.y / 2f), -coefWorldBorders.x/2f, 0f);
                    newPos.z = 0f;
                    transform.localPosition = newPos;
                }

                Vector3 offsetPos = new Vector2(0f, Random.Range(0f, offsetInScreen));
                transform.localPosition += offsetPos;
            }
        }
        else
        {
            Vector2 coefWorldBorders = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
            // Twice the top-right corner coordinates, beyond the visible area.
            transform.position = coefWorldBorders * 2f;
        }

        // Rotates the container so the chosen side counts as the bottom edge; the unused default
        // case resets it to 0°.
        switch (side)
        {
            case Side.bas:
                container.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
            case Side.droite:
                container.eulerAngles = new Vector3(0f, 0f, 90f);
                break;
            case Side.gauche:
                container.eulerAngles = new Vector3(0f, 0f, -90f);
                break;
            case Side.haut:
                container.eulerAngles = new Vector3(0f, 0f, -180f);
                break;
            default:
                container.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
        }
    }
}
