using UnityEngine;
using System.Collections;

/// <summary>
/// Drops six-block lines from row -1 toward the board. Row numbers grow downward, and a block lands
/// when the cell below it is filled.
/// </summary>
public class LineSpawner : GameOverTrigger
{
	//
	// Lifecycle
	//
	
	private void OnEnable()
	{
		// Static events hold this handler, so each subscription is removed again in OnDisable.
		GameBoard.setLineDestroyed += setLinesBeingDestroyed;
		BlockDrop.dropLine += dropLine;
		ActionNextLineSpawn.spawnLineNow += spawnLineNow;
		CountdownToRow.spawnLineNow += spawnLineNow;
		Tutorial.spawnSpecificLine += spawnSpecificLine;
	}
	
	private void OnDisable()
	{
		GameBoard.setLineDestroyed -= setLinesBeingDestroyed;
		BlockDrop.dropLine -= dropLine;
		ActionNextLineSpawn.spawnLineNow -= spawnLineNow;
		CountdownToRow.spawnLineNow -= spawnLineNow;
		Tutorial.spawnSpecificLine -= spawnSpecificLine;
	}
	
	//
	// State
	//
	
	private System.Collections.ArrayList currentLines;
	/// <summary>
	/// Parallel to currentLines: entry i is the row of line i, so add and remove at the same index
	/// in both.
	/// </summary>
	private System.Collections.ArrayList linesYPos;
	
	/// <summary>
	/// Counts ticks of timerInterval, so 420 ticks is 42 s. Start replaces it from
	/// DifficultySettings.
	/// </summary>
	private int maxSpawnLinesCounter = 420;
	private int spawnLinesCounter;
	
	private int maxMoveLinesCounter = 1;
	private int minMoveLinesCounter = 60;
	private int moveLinesCounter;
	
	private int numberOfLinesSpawned;
	private int lineIncrementInterval = 100;
	
	private bool linesBeingDestroyed;
	
	private bool doSpawnLineNow;
	
	private float timerInterval = 0.1f;
	
	private bool spawnLinesAutomatically = true;
	
	public AudioClip dropSound;
	public AudioClip spawnSound;
	public AudioClip gameOverSound;
	public AudioSource effectPlayer;
	
	//
	// Callbacks
	//
	
	public delegate GameObject createRandomBlockHandler();
	public delegate GameObject createBlockHandler(int blockIdentifier);
	public static event createRandomBlockHandler createRandomBlock;
	public static event createBlockHandler createBlock;
	
	public delegate void addBlockHandler(GameObject block, int column, int row, bool check);
	public static event addBlockHandler addBlockToBoard;
	
	public delegate bool positionCheckHandler(int column, int row);
	public static event positionCheckHandler isPositionFilled;
	
	public delegate int[] availableGridsHandler();
	public static event availableGridsHandler getTopAvailableGrids;
	
	public delegate void timeUntilNextSpawnHandler(int seconds);
	public static event timeUntilNextSpawnHandler nextSpawnIn;
	
	public delegate void percentageUntilNextSpawnHandler(float percentage);
	public static event percentageUntilNextSpawnHandler nextSpawnCountdown;
	
	//
	// Game loop
	//
	
	private void Start()
	{
		currentLines = new System.Collections.ArrayList();
		linesYPos = new System.Collections.ArrayList();
		
		maxSpawnLinesCounter = DifficultySettings.getSpawnLinesMaxInterval();
		spawnLinesCounter = 0;
		
		maxMoveLinesCounter = DifficultySettings.getLinesMoveInterval();
		
		numberOfLinesSpawned = 0;
		
		lineIncrementInterval = DifficultySettings.getLineIncrementInterval();
		
		spawnLinesAutomatically = true;
		// Difficulty 0, which the tutorial sets, turns off timed spawns; lines then come only on
		// request.
		if (Difficulty.getCurrentDifficulty() == Difficulty.DIFFICULTY_BEGINNER)
		{
			spawnLinesAutomatically = false;
		}
		
		notifyNextSpawnSeconds();
		
		// Invoked by name, so renaming lineController stops the loop without a compile error.
		InvokeRepeating("lineController", 0.0f, timerInterval);
	}
	
	private void notifyNextSpawnSeconds()
	{
		if (nextSpawnIn != null)
		{
			// Max 420 and counter 401 leave 19 ticks, which is 1.9 s, shown as 2.
			float remainingTime = maxSpawnLinesCounter - spawnLinesCounter;
			remainingTime = remainingTime * timerInterval;
			nextSpawnIn(Mathf.CeilToInt(remainingTime)); // round up to nearest integer, second
			
			if (nextSpawnCountdown != null)
			{
				nextSpawnCountdown((float) spawnLinesCounter / maxSpawnLinesCounter);
			}
		}
	}
	
	private void setLinesBeingDestroyed(bool destroyed)
	{
		linesBeingDestroyed = destroyed;
	}
	
	private void lineController()
	{
		if (!GameState.isState("play") || linesBeingDestroyed)
		{
			return;
		}
		
		//
		// Update counters
		// 
		
		if (spawnLinesAutomatically)
		{
			spawnLinesCounter ++;
		}
		
		moveLinesCounter ++;
		
		//
		// Spawning new Lines
		//
		
		if (spawnLinesCounter >= maxSpawnLinesCounter || doSpawnLineNow)
		{
			// Spawning before moving lets a new line step from row -1 to row 0 in the same tick.
			doSpawnLineNow = false;
			spawnLinesCounter = 0;
			spawnLine();
			numberOfLinesSpawned ++;
		}
		
		//
		// Moving Lines
		//
		
		if (moveLinesCounter >= maxMoveLinesCounter)
		{
			moveLinesCounter = 0;
			moveLines();
		}
		
		if (numberOfLinesSpawned % lineIncrementInterval == 0 && maxSpawnLinesCounter - 5 >= minMoveLinesCounter)
		{
		}
		
		notifyNextSpawnSeconds();
	}

	//
	// A line is an array of GameObjects (the blocks)
	//
	
	private void spawnLine()
	{
		GameObject[] line = new GameObject[GameBoard.columns];
		
		for (int i = 0; i < GameBoard.columns; i++)
		{
			if (createRandomBlock != null)
			{
				line[i] = createRandomBlock();
				positionBlock(line[i], i, -1);	// column, row
			}
		}
		
		currentLines.Add(line);
		linesYPos.Add(-1);
	}
	
	private void spawnSpecificLine(int[] blockIdentifiers)
	{
		GameObject[] line = new GameObject[GameBoard.columns];
		
		// Fewer than six identifiers leave the right-hand columns empty; more than six throw.
		for (int i = 0; i < blockIdentifiers.Length; i ++)
		{
			if (createBlock != null)
			{
				line[i] = createBlock(blockIdentifiers[i]);
				positionBlock(line[i], i, -1);	// column, row
			}
		}
		
		currentLines.Add(line);
		linesYPos.Add(-1);
	}
	
	private void moveLines()
	{
		if (!GameState.isState("play"))
		{
			return;
		}

		// End the game when any column has reached the top
		for (int column = 0; column < GameBoard.columns; column++)
		{
			// Checked before moving, so a block already in row 0 ends the game first.
			if (isPositionFilled(column, 0))
			{
				effectPlayer.PlayOneShot(gameOverSound, SoundEffect.getVolume());
				
				notifyGameOver(false);
				return;
			}
		}
		
		for (int i = 0; i < currentLines.Count; i++)
		{
			GameObject[] line = (GameObject[]) currentLines[i];
			
			int lineYPos = (int) linesYPos[i];
			lineYPos = lineYPos + 1;
			linesYPos[i] = lineYPos;
			
			for (int j = 0; j < line.Length; j++)
			{
				if (line[j] == null)
				{
					continue;
				}
				
				if (isPositionFilled != null)
				{

					// Landed blocks go to the board and their slot is cleared so they stop moving.
					if (isPositionFilled(j, (lineYPos + 1)))
					{
						if (addBlockToBoard != null) 
						{
							addBlockToBoard(line[j], j, lineYPos, true); // object, column, row, check for lines
							line[j] = null;
						}
					}
					else
					{
						// The line is still falling
						// so we update its location
						positionBlock(line[j], j, lineYPos);
					}
				}
			}
		}
		
		//
		// Check if a line has no blocks in it
		// we then need to discard it
		//
		
		for (int i = 0; i < currentLines.Count; i++)
		{
			GameObject[] line = (GameObject[]) currentLines[i];
			
			if (isLineEmpty(line))
			{
				currentLines.RemoveAt(i);
				linesYPos.RemoveAt(i);
			}
		}
	}
	
	private bool isLineEmpty(GameObject[] line)
	{
		for (int i = 0; i < line.Length; i++)
		{
			if (line[i] != null)
			{
				return false;
			}
		}
		
		return true;
	}
	
	//
	// Positioning
	//

	private void positionBlock(GameObject block, int column, int row)
	{
		block.transform.position = GridPositioner.convertGridToPosition(column, row, 1f, true);
	}
	
	//
	// Actions
	//
	
	private void dropLine()
	{
		// As in lineController, nothing lands while lines are being destroyed.
		if (!GameState.isState("play") || linesBeingDestroyed)
		{
			return;
		}

		if (currentLines.Count > 0 && getTopAvailableGrids != null)
		{
			int[] availableGrids = getTopAvailableGrids();
			
			// Lines are appended, so index 0 is the oldest.
			GameObject[] line = (GameObject[]) currentLines[0];

			for (int i = 0; i < GameBoard.columns; i++)
			{				
				if (line[i] != null)
				{
					addBlockToBoard(line[i], i, availableGrids[i], true);
				}
			}
			
			effectPlayer.PlayOneShot(dropSound, SoundEffect.getVolume());
			
			currentLines.RemoveAt(0);
			linesYPos.RemoveAt(0);
		}
	}
	
	private void spawnLineNow()
	{
		// With no lines, a spawn is requested unless the timer is already due. Otherwise a spawn
		// is requested only once the newest line has left row -1.
		if (linesYPos.Count == 0)
		{
			if (spawnLinesCounter < maxSpawnLinesCounter)
			{
				doSpawnLineNow = true;
			}
			
			return;
		} else {
			int lastLineYPos = (int) linesYPos[linesYPos.Count - 1];
			
			if (lastLineYPos != -1 && spawnLinesCounter < maxSpawnLinesCounter)
			{
				doSpawnLineNow = true;
				return;
			}
		}
	}
}
