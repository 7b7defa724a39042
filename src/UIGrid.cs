/*
 * Spawns sizeX by sizeY copies of gridObject under this object at start, stepping xOffset across
 * each row and yOffset between rows in local space.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGrid : MonoBehaviour {

    public GameObject gridObject;
	public float xOffset = 10.0f;
	public float yOffset = 10.0f;
	public int sizeX = 1;
	public int sizeY = 1;

    private Button button;

	private float currentXOffset = 0;
	private float currentYOffset = 0;

	void Start()
	{
		CreateGrid ();
	}

	void CreateGrid()
	{
		for(int currentRow = 0; currentRow < sizeY; currentRow++)
		{
			// Y grows before each row is placed, so with yOffset 10 the rows sit at 10, 20, 30
			// rather than starting at 0.
			currentYOffset += yOffset;
			currentXOffset = 0;
			
			for(int currentCol = 0; currentCol < sizeX; currentCol++)
			{ 
				GameObject grid = Instantiate(gridObject, Vector3.zero, Quaternion.identity);
				grid.transform.parent = transform;
				grid.transform.localPosition = new Vector3(currentXOffset, currentYOffset, 0.0f);
				currentXOffset += xOffset;
			}
		}
	}
}
