/*
 * Keeps nine ground tiles in a 3×3 grid centred on the tile under the player. Start puts this
 * object in the centre and the eight assigned tiles around it in row order. Every 3 s CheckPositon
 * finds the tile holding the player and rotates the grid indices so that tile becomes the centre.
 * UpdateTerrainPositionsAndNeighbors then moves the other eight tiles one defaultSize step around
 * it.
 */
using UnityEngine;

public class InfiniteTerrain : MonoBehaviour {

	public GameObject PlayerObject;
	public GameObject[] groundGrid=new GameObject[8];

	GameObject[,] _groundGrid = new GameObject[3, 3];
	public float defaultSize = 150f;

	void Awake () {
		// The 3 s delay lets Start fill _groundGrid before the first check reads it.
		InvokeRepeating ("CheckPositon", 3f, 3f);
	}
	void CheckPositon(){
		Vector3 playerPos = PlayerObject.transform.position;
		GameObject aCube = null;
		int shiftRow = 0;
		int shiftCol = 0;
		for(var i = 0; i < 3; i++){
			for(var j = 0; j < 3; j++){
				// A tile holds the player when the player's x and z lie between the tile's
				// position and defaultSize past it, edges included.
				if (playerPos.x >= _groundGrid [i,j].transform.position.x){
					if (playerPos.x <= _groundGrid[i,j].transform.position.x + defaultSize){
						if (playerPos.z >= _groundGrid[i,j].transform.position.z){
							if (playerPos.z <= _groundGrid[i,j].transform.position.z + defaultSize){
								aCube = _groundGrid[i,j];
								// These shifts move the found tile to [1,1]; each is -1, 0 or 1.
								shiftRow = 1 - i;
								shiftCol = 1 - j;
								break;
							}
						}
					}
				}
			}
			if (aCube != null){
				break;
			}
		}
		// If the player is on no tile, aCube stays null and both shifts stay 0, so the grid is
		// only repositioned in place.
		if (aCube != _groundGrid[1,1]){
			GameObject[,] aCubes = new GameObject[3, 3];
			for(var i = 0; i < 3; i++){
				for(var j = 0; j < 3; j++){
					var newRow = i + shiftRow;
					// Indices wrap, so the row or column left behind jumps to the far side. With
					// the player on [0,1], shiftRow is 1 and old row 2 becomes row 0, placed
					// beyond the new centre.
					if (newRow < 0){
						newRow = 2;
					}
					else if (newRow > 2){
						newRow = 0;
					}
					var newCol = j + shiftCol;
					if (newCol < 0){
						newCol = 2;
					}
					else if (newCol > 2){
						newCol = 0;
					}
					aCubes[newRow, newCol] = _groundGrid[i,j];
				}
			}
			_groundGrid = aCubes;
			UpdateTerrainPositionsAndNeighbors();
		}
	}

	void Start(){
		_groundGrid[0,0] = groundGrid[0];
		_groundGrid[0,1] = groundGrid[1];
		_groundGrid[0,2] = groundGrid[2];
		_groundGrid[1,0] = groundGrid[3];
		_groundGrid[1,1] = this.gameObject;
		_groundGrid[1,2] = groundGrid[4];
		_groundGrid[2,0] = groundGrid[5];
		_groundGrid[2,1] = groundGrid[6];
		_groundGrid[2,2] = groundGrid[7];
		UpdateTerrainPositionsAndNeighbors();
	}

	void UpdateTerrainPositionsAndNeighbors(){
		// Row i lies (i - 1) × defaultSize along x and column j lies (1 - j) × defaultSize along z
		// from the centre tile. The centre tile itself is not moved here.
		_groundGrid[0,0].transform.position = new Vector3(_groundGrid[1,1].transform.position.x - defaultSize, _groundGrid[1,1].transform.position.y, _groundGrid[1,1].transform.position.z + defaultSize);
		_groundGrid[0,1].transform.position = new Vector3(_groundGrid[1,1].transform.position.x - defaultSize, _groundGrid[1,1].transform.position.y, _groundGrid[1,1].transform.position.z);
		_groundGrid[0,2].transform.position = new Vector3(_groundGrid[1,1].transform.position.x - defaultSize, _groundGrid[1,1].transform.position.y, _groundGrid[1,1].transform.position.z - defaultSize);
		_groundGrid[1,0].transform.position = new Vector3(_groundGrid[1,1].transform.position.x, _groundGrid[1,1].transform.position.y, _groundGrid[1,1].transform.position.z + defaultSize);
		_groundGrid[1,2].transform.position = new Vector3(_groundGrid[1,1].transform.position.x, _groundGrid[1,1].transform.position.y, _groundGrid[1,1].transform.position.z - defaultSize);
		_groundGrid[2,0].transform.position = new Vector3(_groundGrid[1,1].transform.position.x + defaultSize, _groundGrid[1,1].transform.position.y, _groundGrid[1,1].transform.position.z + defaultSize);
		_groundGrid[2,1].transform.position = new Vector3(_groundGrid[1,1].transform.position.x + defaultSize, _groundGrid[1,1].transform.position.y, _groundGrid[1,1].transform.position.z);
		_groundGrid[2,2].transform.position = new Vector3(_groundGrid[1,1].transform.position.x + defaultSize, _groundGrid[1,1].transform.position.y, _groundGrid[1,1].transform.position.z - defaultSize);
	}
}
