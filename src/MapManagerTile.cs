/*
 * Marks what a grid cell holds; in Awake, obstacle tiles turn off their own Renderers and those of
 * their children, so they stay in the scene but are not drawn.
 */
using UnityEngine;

[System.Serializable]
public class MapManagerTile : MonoBehaviour {

	[System.Serializable]
	public enum TileContent { player, obstacle, interactableObject, clean }
	public TileContent content;
	
	[HideInInspector]
	public int posX;
	
	[HideInInspector]
	public int posY;

	void Awake(){
		if (content == TileContent.obstacle){
			Renderer[] all = GetComponentsInChildren <Renderer>();
			for (int i = 0; i < all.Length; i++){
				all[i].enabled = false;
			}
		}
	}
}
