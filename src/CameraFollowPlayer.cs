using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour {
	Player player;
	Camera cam;

	// Use this for initialization
	void Start () {
		// The generated player must already exist on the map when this runs.
		player = GameManager.Instance.map.player;
		cam = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		// Eases the camera toward the player over 2 s, 5 units behind on z. Height is left as is.
		iTween.MoveUpdate(cam.gameObject,iTween.Hash("x",player.transform.position.x,
		                                             "z",player.transform.position.z-5,
		                                             "time",2f));
	}
}
