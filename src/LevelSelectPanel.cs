/*
 * Builds and drives the level-select grid. One frame after Start begins, it creates one
 * LevelElement per game data entry and numbers them from 1. It records two maps: level number to
 * tile, and game ID to level number. Each tile's state is set by comparing its number with
 * DataManager.LevelID. Message listeners added in Awake, and removed in OnDestroy, handle showing
 * the panel, loading a game, passing a level and opening the next one. These share
 * currentPlayLevelID as the level being played. OpenPanel highlights the current game's tile and
 * scrolls the grid using the row figures computed at the end of Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectPanel : MonoBehaviour
{
    [SerializeField] private GameObject rootPanel;
    [SerializeField] private GameObject rootContent;
    [SerializeField] private Button btnClose;
    /// <summary>
    /// Used only to turn level numbers into row counts for scrolling.
    /// </summary>
    [SerializeField] private int showColumnCount = 3;

    public static LevelSelectPanel Instance { get; private set; }

    /// <summary>
    /// Keyed by level number starting at 1, matching the names given in Start.
    /// </summary>
    private Dictionary<int, LevelElement> dicLevelElement;
    public int currentPlayLevelID = 1;
    /// <summary>
    /// Built with Add, so two game data entries sharing a GameID would throw during Start.
    /// </summary>
    private Dictionary<int, int> dicGameIdToLevelID;
    private void Awake()
    {
        Instance = this;

        dicGameIdToLevelID = new Dictionary<int, int>();
        dicLevelElement = new Dictionary<int, LevelElement>();

        MessageManager.Instance.AddListener<bool>(PanelOp.PanelShow,PanelShow);
        MessageManager.Instance.AddListener<int>(GameControlEnum.LoadLevel, GetLoadLevel);
        MessageManager.Instance.AddListener<int>(LittleGame.SendPassLevel, PassLevel);
        MessageManager.Instance.AddListener(PanelOp.OpenLevel, OpenLevel);
    }

    /// <summary>
    /// Moves to the next level and clicks its tile, which takes the paid entry path. If there is no
    /// next tile, the increment is undone. For example, at level 30 of 30, 31 is not found and the
    /// counter goes back to 30.
    /// </summary>
    private void OpenLevel()
    {
        currentPlayLevelID++;
        if (dicLevelElement.ContainsKey(currentPlayLevelID))
        {
            dicLevelElement[currentPlayLevelID].OnPointerClick(null);
        }
        else
        {
            currentPlayLevelID--;
        }
       
    }

    public LevelElement currentSelect = null;
    /// <summary>
    /// The previous tile is always deselected. If t1 has no tile, currentSelect still points at
    /// that deselected tile.
    /// </summary>
    private void SelectLevel(int t1)
    {
        if (currentSelect!= null )
        {
            currentSelect.SetCurrentSelect(false);
        }
        if (dicLevelElement.ContainsKey(t1))
        {            
            currentSelect = dicLevelElement[t1];
            currentSelect.SetCurrentSelect(true);
        }
    }

    IEnumerator Start()
    {
        btnClose.onClick.AddListener(ClickClose);

        // Yielding 1 lets one frame pass before the game data list is read.
        yield return 1;

        var gameDatas = DataManager.Instance.GetGameDatasList();
        var level = DataManager.Instance.LevelID;
        for (int i = 0,max = gameDatas.Count; i < max; i++)
        {
            var go = GameObject.Instantiate(preLevelElement);
            go.transform.SetParent(rootContent.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;

            // Tile states are based on numbers starting at 1. With LevelID 5, levels 1 to 4 are
            // Completed, 5 is UnComplete, and 6 onward stay Unlock.
            int tempI = i + 1;
            var levelElement = go.GetComponent<LevelElement>();
            if (tempI == level)
            {
                go.GetComponent<LevelElement>().SetInfo(tempI, gameDatas[i].GameID, LevelType.UnComplete);
            }
            else if (tempI < level)
            {
                go.GetComponent<LevelElement>().SetInfo(tempI, gameDatas[i].GameID, LevelType.Completed);
            }
            else if (tempI > level)
            {
                go.GetComponent<LevelElement>().SetInfo(tempI, gameDatas[i].GameID, LevelType.Unlock);
            }
            go.name = "Level : " + tempI;
            this.dicLevelElement.Add(tempI, levelElement);
            dicGameIdToLevelID.Add(gameDatas[i].GameID, tempI);
        }

        RectTransform rect = rootContent.transform as RectTransform;
        totalHeight = rect.rect.height;
        // This is a rounded-up division. For example, 10 levels in 3 columns gives 3 rows plus 1
        // for the remainder, so 4 rows.
        currentRows = dicLevelElement.Count / showColumnCount;
        if (dicGameIdToLevelID.Count % showColumnCount != 0)
        {
            currentRows++;
        }

        var GridLayoutGroup = rootContent.GetComponent<GridLayoutGroup>();
        unitHeight = GridLayoutGroup.cellSize.y;
        unitSpaceHeight = GridLayoutGroup.spacing.y;
    }

    public float totalHeight;
    public int currentRows;
    public float unitHeight;
    public float unitSpaceHeight;

   
    /// <summary>
    /// Progress only moves forward when the level just played is the highest one reached. Replaying
    /// an earlier level changes nothing. The parameter itself is not read.
    /// </summary>
    private void PassLevel(int currentLevelID)
    {
        if (currentPlayLevelID == DataManager.Instance.LevelID)
        {
            DataManager.Instance.LevelID++;
            if (dicLevelElement.ContainsKey(currentPlayLevelID))
            {
                dicLevelElement[currentPlayLevelID].IsComplete = LevelType.Completed;
            }
            if (dicLevelElement.ContainsKey(DataManager.Instance.LevelID))
            {
                dicLevelElement[DataManager.Instance.LevelID].IsComplete = LevelType.UnComplete;
            }
        }
    }

    /// <summary>
    /// The level number is reduced by one, then limited to the range 1 to TotalLevelCount. For
    /// example, 1 becomes 0 and is raised to 1. A free open goes through LoadLevel, which makes no
    /// server call. Otherwise the tile's click path spends health.
    /// </summary>
    public void SendOpenLastLevel(int level,bool isFree = true)
    {
        level--;
        if(level <= 0)
        {
            level = 1;
        }
        if (level >= DataManager.Instance.TotalLevelCount)
        {
            level = DataManager.Instance.TotalLevelCount;
        }
        if(isFree)
        {
            if (dicLevelElement.ContainsKey(level))
            {
                dicLevelElement[level].LoadLevel();
            }
        }
        else
        {
            if (dicLevelElement.ContainsKey(level))
            {
                dicLevelElement[level].OnPointerClick(null);
            }
        }
        
    }

    private void GetLoadLevel(int gameId)
    {
        // The indexer throws when gameId was not in the game data list when Start ran.
        currentPlayLevelID = dicGameIdToLevelID[gameId];
        MessageManager.Instance.Dispatch<int, int>(LittleGame.SendShowTitle, currentPlayLevelID, gameId);
    }

    [SerializeField]private GameObject preLevelElement;
    /// <summary>
    /// GamePlay is only flipped when the panel's visibility actually changes, and it is always the
    /// opposite of whether the panel is shown.
    /// </summary>
    private void PanelShow(bool t1)
    {
        if(t1)
        {
            if (!rootPanel.activeSelf)
            {
                GameGlobalController.GamePlay = !t1;
            }
        }
        else
        {
            if (rootPanel.activeSelf)
            {
                GameGlobalController.GamePlay = !t1;
            }
        }
        rootPanel.SetActive(t1);
    }

    private void ClickClose( )
    {
        rootPanel.SetActive(false);
        AudioManager.Instance.PlaySound(MusicType.Click);
        GameGlobalController.GamePlay = true;
    }

    /// <summary>
    /// The row is the index divided by the column count, rounded up, counting from 1. Rows 1 to 4
    /// snap to the top and the last four rows snap to the bottom. Any other row moves the content
    /// to y = (row - 1) * (cellHeight + spacing). For example, with 3 columns, index 20 is row 7
    /// and ends up 6 steps down. This relies on Start having filled currentRows and the unit sizes.
    /// </summary>
    public void OpenPanel()
    {
        rootPanel.SetActive(true);

        if(currentSelect != null)
        {
            currentSelect.SetCurrentSelect(false);
        }
        if (dicGameIdToLevelID.ContainsKey(GameLoader.currentGameID))
        {
            var index = dicGameIdToLevelID[GameLoader.currentGameID];
            currentSelect = dicLevelElement[index];
            currentSelect.SetCurrentSelect(true);

            int row = index / showColumnCount;
            if(index % showColumnCount != 0)
            {
                row++;
            }
            if(row <= 4)
            {
                sRect.verticalNormalizedPosition = 1;
            }
            else if(row >= currentRows - 4 +1)
            {
                sRect.verticalNormalizedPosition = 0;
            }
            else
            {
                float yPos = unitHeight * (row - 1) + (row - 1) * unitSpaceHeight;
                var temp = rootContent.transform.localPosition;
                temp.y = yPos;
                rootContent.transform.localPosition = temp;
            }
          
        }

        // Gameplay is paused while the panel is open, and ClickClose resumes it.
        GameGlobalController.GamePlay = false;
    }

    public ScrollRect sRect;

    /// <summary>
    /// These are the same four handlers Awake registered, paired with the same message keys and
    /// types.
    /// </summary>
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<int>(GameControlEnum.LoadLevel, GetLoadLevel);
        MessageManager.Instance.RemoveListener<bool>(PanelOp.PanelShow, PanelShow);
        MessageManager.Instance.RemoveListener<int>(LittleGame.SendPassLevel, PassLevel);
        MessageManager.Instance.RemoveListener(PanelOp.OpenLevel, OpenLevel);
    }
}
