using UnityEngine;

public class tests : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // This guard is needed because touches is empty with no finger down, and index 0 would
        // throw.
        if (Input.touchCount > 0)
        {
            Vector2 pos = Input.touches[0].position;
        }
	}
}
