/*
 * Picks the visuals for a slot scene in Awake. Normally it maps GameInfo.LevelTheme to index 0 to
 * 2, spawns the matching level prefab and gives every column the matching slot prefab. In SkinMode
 * it reads the inspector Skin instead and only sets the slot prefab. Any other theme value leaves
 * the scene unchanged.
 */
using UnityEngine;

public class LevelSelector : MonoBehaviour {



    public bool SkinMode = false;
    public GameObject[] SlotsCollection;
    public GameObject[] LevelCollection;
    public GameObject ColumnManager;
    GameObject LevelTheme;
    public GameThemes Skin; 

	void Awake () {
	
        if(SkinMode == false)
        {
            switch (GameInfo.LevelTheme)
            {
                case GameThemes.Level1:
                    
                    SetLevelTheme(0);
                    SetSlotItem(0);

                    break;

                case GameThemes.Level2:

                    SetLevelTheme(1);
                    SetSlotItem(1);

                    break;
                case GameThemes.Level3:

                    SetLevelTheme(2);
                    SetSlotItem(2);

                    break;
                default:

                    break;
            }

            

        }
        else
        {


            switch (Skin)
            {
                case GameThemes.Level1:

                    SetSlotItem(0);
                    break;

                case GameThemes.Level2:

                    SetSlotItem(1);
                    break;

                case GameThemes.Level3:

                    SetSlotItem(2);
                    break;



                default:

                    break;
            }



        }
	}
	
    void Start () {


	}

    void SetSlotItem(int i)
    {
        // Writes to the ColumnScript on each GameObject in the ColumnManager's Columns;
        // SlotsCollection needs an entry at index i.
        foreach (GameObject item in ColumnManager.GetComponent<ColumnManager>().Columns)
        { item.GetComponent<ColumnScript>().Slot = SlotsCollection[i];  }
    }
    void SetLevelTheme(int i)
    {
      
        // Spawns the prefab at the origin with no rotation and keeps the instance in LevelTheme.
        LevelTheme = Instantiate(LevelCollection[i], new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
        
    }
}
