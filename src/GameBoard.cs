/*
 * Holds the 6 by 10 grid of gem blocks and enforces the match rules: two equal neighbours merge
 * into the next gem, and any row filled with one gem type is cleared. Rows run from 0 at the top
 * to 9 at the bottom, and board is indexed [column, row] with null for an empty slot.
 * BlockControl, LineSpawner and Tutorial call in through static events, and this class raises its
 * own static events to create, upgrade and deselect blocks and to report setup, line clears and
 * upgrades. Every change that can complete a row goes through doCheckForLines, whose
 * alreadyChecking flag keeps one checkForLines pass running at a time.
 */
using UnityEngine;
using System.Collections;

public class GameBoard : ScoreAdder {
	
	public const int columns = 6;
	public const int rows = 10;

	/// <summary>
	/// Only gems below this identifier can merge, so 12 is the highest gem a merge can produce.
	/// </summary>
	public const int maxCombinableIndex = 12;

	public GameObject joinEffect;
	public GameObject destroyEffect;
		
	public AudioClip upgradeSound;
	public AudioClip destroySound;
	public AudioClip cannotJoinSound;

	public GameObject[,] board;
	
	public bool alreadyChecking;
	
	public AudioSource effectPlayer;
	
	public Background background;

	/// <summary>
	/// Highest gem identifier ever produced; it is loaded in Start and written back whenever a
	/// merge beats it.
	/// </summary>
	private int bestGemMade;

	// EVENTS
	
	public delegate GameObject createRandomBlockHandler();
	public static event createRandomBlockHandler createRandomBlock;
	
	public delegate GameObject createBlockHandler(int blockIdentifier);
	public static event createBlockHandler createBlock;

	public delegate void deselectBlockHandler();
	public static event deselectBlockHandler deselectAll;
	
	public delegate void upgradeBlockHandler(GameObject block);
	public static event upgradeBlockHandler upgradeBlock;
	
	public delegate void lineDestroyedHandler(bool destroyed);
	public static event lineDestroyedHandler setLineDestroyed;

    public delegate void gameSetupCompleteHandler();
    public static event gameSetupCompleteHandler gameHasBeenSetup;

    public delegate void gameActionHappenedHandler(string action, int block);
    public static event gameActionHappenedHandler gameActionHappened;
    // EVENT HANDLING
    
    void OnEnable()
	{

		// Each subscription is undone in OnDisable; removing a freshly built delegate works
		// because delegates compare equal by target and method.
		BlockControl.moveBlocks += new BlockControl.moveBlocksHandler(moveBlocks);

		LineSpawner.isPositionFilled += new LineSpawner.positionCheckHandler(isPositionFilled);
		LineSpawner.addBlockToBoard += new LineSpawner.addBlockHandler(addBlockToBoard);
		LineSpawner.getTopAvailableGrids += new LineSpawner.availableGridsHandler(getTopAvailableGrids);

        Tutorial.setBoard += new Tutorial.setBoardHandler(setBoard);
    }
	
	void OnDisable()
	{
		
		BlockControl.moveBlocks -= new BlockControl.moveBlocksHandler(moveBlocks);

		LineSpawner.isPositionFilled -= new LineSpawner.positionCheckHandler(isPositionFilled);
		LineSpawner.addBlockToBoard -= new LineSpawner.addBlockHandler(addBlockToBoard);
		LineSpawner.getTopAvailableGrids -= new LineSpawner.availableGridsHandler(getTopAvailableGrids);

        Tutorial.setBoard -= new Tutorial.setBoardHandler(setBoard);

    }

	/**
	 * HANDLERS
	 */
		
	// Use this for initialization
	void Start () 
	{
		bestGemMade = BestGemMade.get();
		alreadyChecking = false;
		// With 3 starting lines, for example, firstFilledRow is 7, and rows 7 to 9 start filled.
		int firstFilledRow = rows - DifficultySettings.getNumberOfStartingLines();
		int difficulty = Difficulty.getCurrentDifficulty();
		board = new GameObject[columns, rows];

		// if the game is loading not a saved state
		if ( !GameState.isState("tutorial_load") ) 
		{
			for ( int column = 0; column < columns; column++ )
			{
				for ( int row = 0; row < rows; row++ )
				{
					if ( row < firstFilledRow )
					{
						board[column, row] = null;
					}
					else if ( difficulty != Difficulty.DIFFICULTY_EXPERT ) 
					{

						GameObject spawned = null;

						if ( createRandomBlock != null )
						{
							spawned = createRandomBlock();
						}

						if ( spawned != null )
						{
							addBlockToBoard(spawned, column, row);
						}
					} // bad difficulty, create checkerboard of two blocks
					else 
					{
						GameObject spawned = null;

						if ( createBlock != null )
						{
							// (column + row) % 2 alternates identifiers 0 and 1 like a chessboard,
							// so no two neighbours match and no row starts complete.
							spawned = createBlock((column + row) % 2);
						}

						if ( spawned != null )
						{
							addBlockToBoard(spawned, column, row);
						}
					}
				}
			}
		}

		GameState.set("play");
				
		// The state must be "play" before this call, because checkForLines does nothing in any
		// other state.
		doCheckForLines();

        if (gameHasBeenSetup != null)
        {
            gameHasBeenSetup();
        }
	}
	
	/// <summary>
	/// Replaces the whole board with a layout of identifiers indexed [column, row], where a
	/// negative value leaves the slot empty. Existing blocks are destroyed first so that no slot is
	/// occupied when the new blocks arrive. It updates the danger warning but does not look for
	/// full rows.
	/// </summary>
	private void setBoard(int[,] configuration)
	{
		// Get rid of current block positions
		if ( deselectAll != null )
		{
			BlockControl.blockIsSelected = false;
			deselectAll();
		}

		for ( int column = 0; column < columns; column++ )
		{
			for ( int row = 0; row < rows; row++ )
			{
				if ( board[column, row] != null )
				{
					Destroy(board[column, row]);
				}
				board[column, row] = null;
			}
		}

		for ( int column = 0; column < columns; column++ )
		{
			for ( int row = 0; row < rows; row++ )
			{
				GameObject spawned = null;

				if ( createBlock != null && configuration[column, row] >= 0 )
				{
					spawned = createBlock(configuration[column, row]);
				}

				if ( spawned != null )
				{
					addBlockToBoard(spawned, column, row);
				}
			}
		}

		checkForCloseToLethal();

	}

	void doCheckForLines()
	{
		if ( !alreadyChecking )
		{
			alreadyChecking = true;
			
			checkForCloseToLethal();
			
			StartCoroutine("checkForLines");
		}
	}

	/// <summary>
	/// Any column or row at or past the board edge counts as filled.
	/// </summary>
	bool isPositionFilled(int column, int row)
	{
		if ( column >= columns || row >= rows )
		{
			return true;
		}
		
		if ( board[column, row] == null )
		{
			return false;
		}
		
		return true;
	}


	/// <summary>
	/// Turns any block into a board block: it removes falling behaviour, adds any missing control
	/// and effect components, makes the block fully opaque and places it. Passing check as true
	/// looks for completed rows afterwards.
	/// </summary>
	public void addBlockToBoard(GameObject block, int column, int row, bool check = false)
	{
		// remove any block drop components so that it doesn't mess up our other things!
		if ( block.GetComponent<BlockDrop>() != null )
		{
			Destroy(block.GetComponent<BlockDrop>());
		}
		
		// if block doesn't have a block control defined onit, we have to give it one.
		if ( block.GetComponent<BlockControl>() == null )
		{
			block.AddComponent("BlockControl");
		}
		
		// same for oscillators
		if ( block.GetComponent<BlockOscillateSize>() == null )
		{
			block.AddComponent("BlockOscillateSize");
		}

		// same for grow for upgrades

		if ( block.GetComponent<BlockGrowForUpgrade>() == null )
		{
			block.AddComponent("BlockGrowForUpgrade");
		}
		
		SpriteRenderer sprite = block.GetComponent<SpriteRenderer>();
		
		// show block if it was hidden (used in block watch mode or tutorial)
		if ( sprite != null )
		{
			Color color = sprite.color;
			color.a = 1.0f;
			sprite.color = color;
		}
		
		putBlockInPosition(block, column, row);

		if ( check )
		{
			doCheckForLines();
		}
	}


	/// <summary>
	/// If the slot is already taken, the incoming block is destroyed and the occupant stays; a null
	/// block is ignored.
	/// </summary>
	void putBlockInPosition(GameObject block, int column, int row)
	{
		if ( block != null )
		{
			// if space is full, don't put block in
			if ( board[column, row] != null )
			{
				Destroy(block);
			}
			else 
			{
				block.transform.position = GridPositioner.convertGridToPosition(column, row);
				BlockControl control = block.GetComponent<BlockControl>();
				control.row = row;
				control.column = column;
				board[column, row] = block;
			}
		}
	}
	
	/// <summary>
	/// Arguments come row first, while board is indexed column first.
	/// </summary>
	void moveBlocks(int fromRow, int fromColumn, int toRow, int toColumn)
	{
		GameObject fromBlock = board[fromColumn, fromRow];
		GameObject toBlock = board[toColumn, toRow];

		if ( fromBlock == null || toBlock == null )
		{
			return;
		}

		BlockIdentifier fromIdentifier = fromBlock.GetComponent<BlockIdentifier>();
		BlockIdentifier toIdentifier = toBlock.GetComponent<BlockIdentifier>();
		
		bool canMerge = false;
		
		// Merge rule: same identifier, below maxCombinableIndex, and exactly one cell apart
		// horizontally or vertically; diagonal or distant pairs fail.
		if (fromIdentifier.identifier < maxCombinableIndex && fromIdentifier.identifier == toIdentifier.identifier ) 
		{
			if ( 
			    (fromRow == toRow && Mathf.Abs(fromColumn - toColumn) == 1) ||
			    (fromColumn == toColumn && Mathf.Abs(fromRow - toRow) == 1)
			    )
			{
				canMerge = true;
			}
		}

		if ( canMerge )
		{

			// With no upgradeBlock subscriber, a legal merge does nothing, not even the failure
			// sound.
			if ( upgradeBlock != null )
			{
				int newIndex = fromIdentifier.identifier + 1;
				// Score is 2 to the power of the new identifier: merging two identifier-2 gems
				// gives newIndex 3 and adds 8 points.
				this.incrementScore((int)Mathf.Pow(2, newIndex));

				if ( newIndex > bestGemMade )
				{
					bestGemMade = newIndex;
					BestGemMade.set(bestGemMade);
				}
					
				// The target becomes the upgraded gem, and the dragged block is destroyed and its
				// slot emptied before the column is shuffled down to close the gap.
				upgradeBlock(toBlock);
				
				Destroy(fromBlock);
				
				board[fromColumn, fromRow] = null;
				
				this.shuffleColumnDown(fromColumn);
				
				// Pitch rises with the gem, for example 1.4 when merging identifier 4.
				effectPlayer.pitch = 1.0f + 0.1f * fromIdentifier.identifier;
				effectPlayer.PlayOneShot(upgradeSound, SoundEffect.getVolume());
				
				doCheckForLines();

                if (gameActionHappened != null)
                {
                    gameActionHappened("upgraded_to", newIndex);
                }
			}
		}
		else 
		{
			effectPlayer.PlayOneShot(cannotJoinSound, SoundEffect.getVolume());
		}
		
	}
	
	void Update()
	{
		if ( Input.GetMouseButtonUp(0) )
		{
			if ( deselectAll != null )
			{
				BlockControl.blockIsSelected = false;
				deselectAll();
			}
		}

	}
	
	/// <summary>
	/// Finds every row whose six slots all hold one identifier, destroys those rows one block at a
	/// time, drops the rows above into the gaps and then runs again, so chain reactions keep
	/// clearing until no full row is left.
	/// </summary>
	public IEnumerator checkForLines()
	{
		if ( GameState.isState("play") )
		{
			bool atLeastOneLineToDestroy = false;
			bool[] linesToDestroy = new bool[rows];
			
			int previousIdentifier = -1;
			
			bool lineShouldBeDestroyed = true;
			
			for ( int row = 0; row < rows; row++ )
			{
				lineShouldBeDestroyed = true;
				previousIdentifier = -1;
				for ( int column = 0; column < columns; column++ )
				{
					// if the grid is empty, this line doesn't clear
					GameObject block = board[column, row];
					if ( block == null ) 
					{
						lineShouldBeDestroyed = false;
						break;
					} 
					
					BlockIdentifier identifier = block.GetComponent<BlockIdentifier>();
					
					// if the blocks don't match, line doesn't clear
					if ( previousIdentifier == -1 ) 
					{
						previousIdentifier = identifier.identifier;
					} 
					else if ( identifier.identifier != previousIdentifier ) 
					{
						lineShouldBeDestroyed = false;
						break;
					}
				}
				
				if ( lineShouldBeDestroyed )
				{
					atLeastOneLineToDestroy = true;
				}
				
				linesToDestroy[row] = lineShouldBeDestroyed;
			}
			
			// Listeners get true before the clearing animation and false once the rows have moved.
			if ( atLeastOneLineToDestroy )
			{
				if ( setLineDestroyed != null )
				{
					setLineDestroyed(true);
				}
			}
			
			// destroy lines
			for ( int row = rows - 1; row >= 0; row-- )
			{
				
				if ( linesToDestroy[row] )
				{

					BlockIdentifier identifier = board[0, row].GetComponent<BlockIdentifier>();
					// Each block in a cleared row scores 2 to the power of its identifier, so a
					// row of six identifier-3 gems adds 6 × 8 = 48.
					int score = (int)Mathf.Pow(2, identifier.identifier);
					
					for ( int column = 0; column < columns; column++ )
					{
						// destroy each element
						this.incrementScore(score);
						Vector3 effectPos = board[column, row].transform.position;
						
						effectPlayer.PlayOneShot(destroySound, SoundEffect.getVolume());
						
						// A copy of the block plays the destroy effect while the original leaves
						// the board; the 0.15 second wait spaces the blocks out.
						GameObject destroying = Instantiate(board[column, row].gameObject, effectPos, board[column, row].transform.rotation) as GameObject;
						
						BlockDestroy blockDestroy = destroying.AddComponent<BlockDestroy>();
						blockDestroy.startDestroying();
						
						Destroy(board[column, row]);
						yield return new WaitForSeconds(0.15f);
					}
				}
				
			}
			
			int linesToMove = 0;
			bool atLeastOneLineWasDestroyed = false;
			
			// shuffle lines down
			for ( int row = rows - 1; row >= 0; row-- )
			{
				if ( linesToDestroy[row] )
				{
					linesToMove++;
					atLeastOneLineWasDestroyed = true;
				}
				
				for ( int column = 0; column < columns; column++ )
				{
					if ( linesToMove > 0 )
					{
						putBlockInPosition(board[column, row], column, row + linesToMove);
						board[column, row] = null;
					}
				}
			}
			
			if ( atLeastOneLineToDestroy )
			{
				if ( setLineDestroyed != null )
				{
					setLineDestroyed(false);
				}
			}
						
			if ( atLeastOneLineToDestroy )
			{
				// The repeat pass is awaited, so chained clears run in order, and each pass that
				// cleared rows raises line_destroyed after the passes it started have finished.
				yield return StartCoroutine(checkForLines());

                if (gameActionHappened != null)
                {
                    gameActionHappened("line_destroyed", 0);
                }
			}
			
			alreadyChecking = false;
		}
	}

	
	void debugPrintBoard()
	{
		string output = string.Empty;
		// One row per line, with n for empty and o for filled.
		for ( int row = 0; row < rows; row++ )
		{
			string outputLine = string.Empty;
			for ( int column = 0; column < columns; column++ )
			{
				if ( board[column, row] == null )
				{
					outputLine += "n";
				}
				else 
				{
					outputLine += "o";
				}
			}
			outputLine += "\n";
			output += outputLine;
		}
		
		Debug.Log(output);
	}
	
	/// <summary>
	/// Closes gaps in one column: scanning from the bottom, each empty slot pulls down the nearest
	/// block above it. If a column holds blocks only in rows 5 and 8, the row 8 block moves to row
	/// 9, then the row 5 block moves to row 8.
	/// </summary>
	public void shuffleColumnDown(int column)
	{
		for ( int row = rows - 1; row >= 0; row-- )
		{
			if ( board[column, row] == null )
			{
				for ( int shuffleRow = row - 1; shuffleRow >= 0; shuffleRow-- )
				{
					
					if ( board[column, shuffleRow] != null )
					{
						putBlockInPosition(board[column, shuffleRow], column, row);
						board[column, shuffleRow] = null;
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Turns the background danger warning on when any column has a block in row 2, the third row
	/// from the top, and off otherwise.
	/// </summary>
	public void checkForCloseToLethal()
	{
		for ( int column = 0; column < columns; column++ )
		{
			if ( board[column, 2] != null )
			{
				background.setDanger(true);
				return;
			}
		}
		
		background.setDanger(false);
	}
	
	/// <summary>
	/// Yields at least one frame, then keeps yielding until the particle system has no live
	/// particles.
	/// </summary>
	IEnumerator WaitForParticleSystem(ParticleSystem particleSystem)
	{
		do 
		{
			yield return null;
			
		} while (particleSystem.IsAlive());
	}

	/// <summary>
	/// For each column, returns the highest empty row index, which is the lowest empty slot on
	/// screen; a column with no empty slot gives 0. A column filled in rows 7 to 9 gives 6.
	/// </summary>
	int[] getTopAvailableGrids()
	{
		int[] topEmptyGrids = new int[columns];
		
		for ( int column = 0; column < columns; column++ )
		{
			for ( int row = 0; row < rows; row++ )
			{
				if ( board[column, row] == null )
				{
					topEmptyGrids[column] = row;
				}
				else 
				{
					continue;
				}
			}
		}
		
		return topEmptyGrids;
	}

}
