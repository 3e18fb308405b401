/*
 * An error panel kept as a singleton across scene loads by Awake. OpenPanel shows its root, and
 * the confirm button quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class WrongPanel : MonoBehaviour {

    public GameObject root;
    public Button btnConfirm;

    public static WrongPanel Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    void Start () {
        // Application.Quit has no effect inside the Unity editor.
        btnConfirm.onClick.AddListener(()=> { Application.Quit(); });
    }

    public void OpenPanel()
    {
        root.SetActive(true);
    }

    void Update () {
		
	}
}
