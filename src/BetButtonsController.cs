/*
 * Each frame, turns the shared bet index GameInfo.BetAmount into a per-line bet from the BetAmount
 * array and multiplies it by GameInfo.BetLines for the total. It caps both at the player's coins
 * and locks or unlocks the plus and minus buttons. Up and Down only move the index while
 * ColumnManager.CanSpin is true, and they rely on these locked buttons to keep it inside the
 * array.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetButtonsController : MonoBehaviour
{
    public Button Minus;
    public Sprite MinusLocked, MinusActive;
    public Button Plus;
    public Sprite PlusLocked, PlusActive;
    public Text TotalBet, BetText;
    public int[] BetAmount;
    void Start()
    {

    }

    void Update()
    {
        int lineBet = Mathf.Clamp(BetAmount[GameInfo.BetAmount], 0, GameInfo.Coins);
        BetText.text = lineBet.ToString();
        int totalBet = BetAmount[GameInfo.BetAmount] * GameInfo.BetLines;
        GameInfo.BetNumber = Mathf.Clamp(totalBet, 0, GameInfo.Coins);
        TotalBet.text = Mathf.Clamp(totalBet, 0, GameInfo.Coins).ToString();
        // Example: with amounts {10, 20, 50}, index 1, 25 lines and 400 coins, the total is 500
        // and is shown as 400; plus locks because 500 >= 400.
        if (BetAmount[GameInfo.BetAmount] >= GameInfo.Coins || GameInfo.BetAmount == BetAmount.Length - 1 || BetAmount[GameInfo.BetAmount] * GameInfo.BetLines >= GameInfo.Coins)
        {
            Plus.GetComponent<Button>().image.sprite = PlusLocked;
            Plus.GetComponent<Button>().enabled = false;
        }

        else
        {
            Plus.GetComponent<Button>().image.sprite = PlusActive;
            Plus.GetComponent<Button>().enabled = true;
        }


        if (GameInfo.BetAmount == 0)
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
    public void Up()
    {
        if (ColumnManager.CanSpin)
            GameInfo.BetAmount++;
    }
    public void Down()
    {
        if (ColumnManager.CanSpin)
            GameInfo.BetAmount--;
    }
}
