/*
 * Shows on a bottom panel which marker game was found. ShowFifo picks a coloured or grey coin
 * sprite for a named game depending on whether that game is complete, and shows a matching tip.
 * ShowScanning restores the starting tip and hides the coin.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomPanelCoin : MonoBehaviour
{
    public Sprite ufoImage;
    public Sprite ufoImageGrey;

    public Sprite monsterImage;
    public Sprite monsterImageGrey;

    public Sprite parrotImage;
    public Sprite parrotImageGrey;

    public Sprite robotImage;
    public Sprite robotImageGrey;

    public Sprite memoryImage;
    public Sprite memoryImageGrey;

    public Image coinImage;

    public Text text;

    /// <summary>
    /// Starting tip, kept so that ShowScanning can restore it; it is set only in Start.
    /// </summary>
    private string originalText;
    // Start is called before the first frame update
    void Start()
    {
        originalText = "Tipp: Scanne hier im Kameramodus eine Markierung ein, um zu sehen, was passiert!";
        text.text = originalText;
    }

    private void OnEnable()
    {
        Debug.Log("was activated");
    }
    public void ShowFifo(string fifo, bool complete)
    {
        // A name that matches no case leaves the previous sprite in place, but the coin is still
        // shown and the tip still changes.
        switch (fifo) {
            case "UFOAvatar":
                if (complete)
                {
                    coinImage.sprite = ufoImage;
                }
                else
                {
                    coinImage.sprite = ufoImageGrey;
                }

                break;
            case "MonsterAvatar":
                if (complete)
                {
                    coinImage.sprite = monsterImage;
                }
                else
                {
                    coinImage.sprite = monsterImageGrey;
                }

                break;
            case "ParrotAvatar":
                if (complete)
                {
                    coinImage.sprite = parrotImage;
                }
                else
                {
                    coinImage.sprite = parrotImageGrey;
                }

                break;
            case "RobotAvatar":
                if (complete)
                {
                    coinImage.sprite = robotImage;
                }
                else
                {
                    coinImage.sprite = robotImageGrey;
                }

                break;
            case "Memory":
                if (complete)
                {
                    coinImage.sprite = memoryImage;
                }
                else
                {
                    coinImage.sprite = memoryImageGrey;
                }

                break;
        }
        coinImage.gameObject.SetActive(true);
        // The tip depends only on complete: a finished game invites a replay, and an unfinished
        // one invites catching the figure.
        if (complete)
        {
            text.text = "Tippe auf die Figur, um noch einmal zu spielen.";
        } else
        {
            text.text = "Tippe auf die Figur, um Sie zu fangen.";
        }
        
    }

    /// <summary>
    /// Resets the panel for scanning; it relies on Start having already set originalText.
    /// </summary>
    public void ShowScanning()
    {
        text.text = originalText;
        coinImage.gameObject.SetActive(false);
    }
}
