using UnityEngine;

public class GameCreate : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Adds a Game component only when no instance exists yet, so no duplicate is created.
        if (Game.Instance() == null)
        {
            gameObject.AddComponent<Game>();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	}
}
