/*
 * Shows the number of paylines and lets the player change it while ColumnManager.CanSpin is true.
 * Update locks plus at 25 or more and minus below 2, so the buttons keep GameInfo.BetLines between
 * 1 and 25. The bet controller multiplies the per-line bet by this value each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LineButtonsController : MonoBehaviour
{
    public Button Minus;
    public Sprite MinusLocked, MinusActive;
    public Button Plus;
    public Sprite PlusLocked, PlusActive;
    public Text LineText;

    void Start()
    {
                      
    }
    
    void Update()
    {
        //Sets the Text to the value of BetLines.
        LineText.text = GameInfo.BetLines.ToString();

        //Changes button state and sprites based on lines.
        if (GameInfo.BetLines >= 25)
        {
            Plus.GetComponent<Button>().image.sprite = PlusLocked;
            Plus.GetComponent<Button>().enabled = false;
        }
        
        else
        {
            Plus.GetComponent<Button>().image.sprite = PlusActive;
            Plus.GetComponent<Button>().enabled = true;
           
        }

        // Example: at 2 lines minus is active; one press makes 1, which then locks it.
        if (GameInfo.BetLines < 2)
        {
            Minus.GetComponent<Button>().image.sprite = MinusLocked;
            Minus.GetComponent<Button>().enabled = false;
        }
        
        else
        {
            Minus.GetComponent<Button>().image.sprite = MinusActive;
            Minus.GetComponent<Button>().enabled = true;
        }
    }
    
    //Adds lines generally with buttons.
    public void Up()
    {
  
        if (ColumnManager.CanSpin)
            GameInfo.BetLines++;
    }

    public void Down()
    {
        if (ColumnManager.CanSpin)
            GameInfo.BetLines--;
    }
    
    //Maximum lines.
    public void MaxLines()
    {
        // Jumps straight to the cap that Update uses to lock the plus button; Up and Down
        // themselves do no range check.
        if (ColumnManager.CanSpin)
            GameInfo.BetLines = 25;

    }
}
