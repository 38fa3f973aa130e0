using UnityEngine;

/// <summary>
/// Holds all the reference sprites which are acheived in game
/// or any other images used in the client which are global
/// </summary>
public class GlobalUIItems : MonoBehaviour {
    /// <summary>
    /// Singleton set in Awake; the last instance woken wins.
    /// </summary>
    public static GlobalUIItems Instance;

    public Sprite [] LevelStars = new Sprite[5];

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
