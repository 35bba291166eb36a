using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ColumnManager : MonoBehaviour
{

    public GameObject[] Columns;
    public GameObject[] Lines;
    public GameObject PayTable;


    public bool DebugInfo;

    /// <summary>
    /// Static so DetectWinningTable can reopen spinning once all line notifications have finished.
    /// </summary>
    public static bool CanSpin = true;

    public float SpinTime = 5f;
    private bool _isSpinning;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!_isSpinning) return;
        SpinTime -= Time.deltaTime;

        if (SpinTime <= 0)
        {

            Stop();
            _isSpinning = false;
            // The first spin runs for the inspector value; later spins use 1.8 seconds.
            SpinTime = 1.8f;

        }
    }

    public void Spin()
    {
        // Blocks a new spin until the previous one's payout sequence sets CanSpin back to true.
        if (!CanSpin) return;

        GameInfo.RiseExperience();

        gameObject.GetComponent<AudioSource>().Play();

        // A free spin skips the bet deduction and uses up the flag; LineItem sets it again when this
        // spin brings three bonus symbols on a line.
        if (!GameInfo.FreeSpin)
        {
            GameInfo.Coins -= GameInfo.BetNumber;
        }
        GameInfo.FreeSpin = false;


        GameObject.Find("WinText").GetComponent<Text>().text = "0";
        CanSpin = false;
        _isSpinning = true;

        for (var i = 0; i < Columns.Length; i++)
        {
            // Each column starts 0.2 seconds after the previous one, giving a staggered reel
            // start.
            Columns[i].GetComponent<ColumnScript>().Invoke("Reel", i * 0.2f);
        }
    }

    public void Stop()
    {
        _isSpinning = false;

        for (var i = 0; i < Columns.Length; i++)
        {
            Columns[i].GetComponent<ColumnScript>().Invoke("ColumnStop", i * 0.2f);
        }
        // Waits for the staggered stops and the last column's one-second easing, plus one stagger,
        // before reading symbol positions.
        Invoke("GetWinnings", Columns.Length * 0.2f + 1f);
    }

    public void GetWinnings()
    {
        var columnResult = new int[3, 5];

        for (var a = 0; a < Columns.Length; a++)
        {
            // The three lowest slots by world height form the visible rows, row 0 at the bottom;
            // this assumes each column holds at least three slots.
            var spots = Columns[a].GetComponent<ColumnScript>().SlotCollection.OrderBy(x => x.transform.position.y).ToList().GetRange(0, 3);

            for (var b = 0; b < spots.Count; b++)
            {
                // Stored as [row, column], the layout LineItem.Check indexes with ColumnsToCheck.
                columnResult[b, a] = spots[b].GetComponent<SlotItem>().Value;
            }
        }

        if (DebugInfo)
        {
            for (var i = 0; i < 3; i++)
            {
                var rowPrint = "[";

                for (var j = 0; j < 5; j++)
                {
                    rowPrint += columnResult[i, j] + "|";
                }

                rowPrint += "]";
                Debug.Log(rowPrint);
            }
        }

        foreach (var line in Lines)
        {
            line.GetComponent<LineItem>().Values = columnResult;
        }

        PayTable.GetComponent<DetectWinningTable>().Values = columnResult;
        PayTable.GetComponent<DetectWinningTable>().GetWinner();
    }
}
