/*
 * Spawns the mini-game prefab for a level under rootGame and swaps it on request. Start indexes
 * the prefab list by name and subscribes to redo, open-level, default-next-level and pass-level
 * messages. Opening a level looks up its GameData, instantiates the prefab named by PreGameName,
 * then dispatches LoadLevel with the id. currentGameID is static and shows which level was loaded
 * last, or -1 before any load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameLoader : MonoBehaviour
{
    public List<GameObject> littleGamesPre;

    private Dictionary<string, GameObject> dicListtleGamePre;

    public GameObject rootGame;

    public static int currentGameID
    {
        get;
        private set;
    }

    public GameObject currentGame;

    public int levelID;

    IEnumerator Start ( )
    {
        currentGameID = -1;
        dicListtleGamePre = new Dictionary<string, GameObject>();
        for ( int i = 0 ; i < littleGamesPre.Count ; i++ )
        {
            // Prefab names must be unique, because a duplicate makes Dictionary.Add throw.
            dicListtleGamePre.Add( littleGamesPre[i].name , littleGamesPre[i] );
        }
        MessageManager.Instance.AddListener( LittleGame.SendRedo , Redo );
        MessageManager.Instance.AddListener<int>( LittleGame.SendOpenLevel , OpenLevel );
        MessageManager.Instance.AddListener( LittleGame.SendOpenDefaultGame , DefaultGame );
        MessageManager.Instance.AddListener<int>( LittleGame.SendPassLevel , PassLevel );
        // levelID is copied once here, and DefaultGame advances this copy, not DataManager's.
        levelID = DataManager.Instance.LevelID;

        yield return new WaitForEndOfFrame();
    }

    private void Redo()
    {
        if (currentGameID != -1)
        {
            OpenLevel(currentGameID);
        }
    }

    private void PassLevel(int passLevelID)
    {
        // The spawned game is kept when the level being played equals the total level count, that
        // is, the last level.
        if(LevelSelectPanel.Instance.currentPlayLevelID != DataManager.Instance.TotalLevelCount)
        {
            Destroy(currentGame);
        }
    }

    private void DefaultGame ( )
    {
        // Pre-increment: with levelID 4 the panel is asked for level 5, and the next call asks for
        // 6.
        LevelSelectPanel.Instance.SendOpenLastLevel(++levelID , false);
    }

    private void OpenLevel ( int t1 )
    {
        if ( currentGame )
        {
            Destroy( currentGame );
        }
        // Unity's Destroy takes effect at the end of the frame, so the old and new instances exist
        // together briefly.
        currentGame = LoadGame( t1 );
        MessageManager.Instance.Dispatch<int>( GameControlEnum.LoadLevel , t1 );
    }

    public GameObject LoadGame ( int gameID )
    {
        currentGameID = gameID;
        GameData gameData = DataManager.Instance.GetGameData( gameID );
        // This throws NullReferenceException when gameID has no GameData, and KeyNotFoundException
        // when PreGameName matches no prefab name.
        GameObject littleGame = GameObject.Instantiate( dicListtleGamePre[gameData.PreGameName] );
        littleGame.transform.SetParent( rootGame.transform );
        (littleGame.transform as RectTransform).sizeDelta = new Vector2(0f, 0f);
        littleGame.transform.localEulerAngles = Vector3.zero;
        littleGame.transform.localPosition = Vector3.zero;
        littleGame.transform.localScale = Vector3.one;
        return littleGame;
    }

    private void OnDestroy ( )
    {
        MessageManager.Instance.RemoveListener( LittleGame.SendRedo , Redo );
        MessageManager.Instance.RemoveListener<int>( LittleGame.SendPassLevel , PassLevel );
        MessageManager.Instance.RemoveListener<int>( LittleGame.SendOpenLevel , OpenLevel );
        MessageManager.Instance.RemoveListener( LittleGame.SendOpenDefaultGame , DefaultGame );
    }
}
