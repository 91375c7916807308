/*
 * Holds the grid settings (width and height limited to 2..100, the tile prefab, the player start)
 * along with the serialized tiles and player built from them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MapManager : MonoBehaviour
{
	//Infomations:
	//tileprefab
	public MapManagerTile tilePrefab;
	
	//width to make
	[SerializeField]
	[Range(2,100)]
	public int width;
	
	//height to make
	[SerializeField]
	[Range(2,100)]
	public int height;
	
	//playerStart
	public Player playerPrefab;
	public Vector2 playerStartLocation;
	public Player.PlayerLookDirection playerLook;
	
	//generated tiles
	[SerializeField]
	[HideInInspector]
	public List<MapManagerTile> tiles;
	
	//generated player
	[SerializeField]
	[HideInInspector]
	public Player player;

	/// <summary>
	/// Linear search over tiles for a matching posX and posY. With duplicate positions the first
	/// match wins, and it returns null when nothing matches.
	/// </summary>
	public MapManagerTile GetTile(int posX, int posY){
		for(int i = 0; i < tiles.Count; i++){
			if(tiles[i].posX == posX && tiles[i].posY == posY){
				return tiles[i];
			}
		}
		return null;
	}

}
