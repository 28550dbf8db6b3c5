/*
 * Maps board cells to screen and world positions. The grid uses the screen width minus a 10%
 * margin on each side and the height above a 20% bottom band. Cell sizes are worked out on first
 * use and kept until resetGridPixels is called.
 */
using UnityEngine;

public static class GridPositioner {

	static float gridPixelsX = 0.0f;
	static float gridPixelsY = 0.0f;
	static float gridOffsetX = 0.0f;
	static float gridOffsetY = 0.0f;
	
	static int xGrids = GameBoard.columns;
	static int yGrids = GameBoard.rows;
	
	public static Vector3 convertGridToPosition(float xGrid, float yGrid, float zPos = 1.0f, bool screenToWorld = true)
	{
		
		setGridPixels();
		
		Vector3 position;
		
		if ( screenToWorld )
		{
			// Screen y counts upward, so row 0 sits at the top. At 1000 pixels high, each cell is
			// 80 pixels tall, row 9 centres at 240 and row 0 at 960.
			position = Camera.main.ScreenToWorldPoint(new Vector3(gridPixelsX * xGrid + gridPixelsX / 2.0f + gridOffsetX, gridPixelsY * (yGrids - yGrid) - gridPixelsY / 2.0f + gridOffsetY, zPos));
		}
		else 
		{
			position = Camera.main.WorldToViewportPoint(convertGridToPosition(xGrid, yGrid, zPos));
		}
		
		position.z = zPos;
		
		return position;
	}

	static void setGridPixels()
	{
		if ( gridPixelsX == 0.0f || gridPixelsY == 0.0f )
		{
			resetGridPixels();
		}
	}
		
	public static void resetGridPixels()
	{
		float width = Screen.width;
		float height = Screen.height;
		
		gridOffsetY = height * 0.2f;
		gridOffsetX = width * 0.1f;
		
		gridPixelsX = (width - gridOffsetX * 2.0f) / xGrids;
		gridPixelsY = (height - gridOffsetY) / yGrids;
	}

	public static float getCurrentAspectRatio()
	{
		return (float)Screen.width / Screen.height;
	}

}
