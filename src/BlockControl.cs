/*
 * Handles dragging a block to swap it with another. Pressing a combinable block during play
 * selects it and makes it pulse. Entering another block while one is held raises a static check
 * with that block's cell, and the selected block answers by raising the move event from its own
 * cell to that one. The game board can deselect every block and flags when lines are being
 * destroyed, which blocks new selections and moves.
 */
using UnityEngine;

public class BlockControl : MonoBehaviour {
	
	/// <summary>
	/// Shared by all blocks: true while any block is held, so other blocks know a drag is under
	/// way.
	/// </summary>
	public static bool blockIsSelected = false;
	
	private bool isSelected;
	
	public delegate void moveBlocksHandler(int fromRow, int fromColumn, int toRow, int toColumn);
	public static event moveBlocksHandler moveBlocks;
	
	public delegate void movePossibleHandler(int row, int column);
	public static event movePossibleHandler checkForMovement;
	
	public int row;
	public int column;
	
	private BlockOscillateSize oscillation;
	private BlockIdentifier blockIdentifier;
	
	private bool linesBeingDestroyed;
	
	void OnEnable () {
		checkForMovement += shouldMove;
		GameBoard.deselectAll += deselect;
		GameBoard.setLineDestroyed += setLinesBeingDestroyed;
	}
	
	void OnDisable () {
		checkForMovement -= shouldMove;
		GameBoard.deselectAll -= deselect;
		GameBoard.setLineDestroyed -= setLinesBeingDestroyed;
	}
	
	private void setLinesBeingDestroyed (bool destroyed) {
		linesBeingDestroyed = destroyed;
	}
	
	void Start () {
		isSelected = false;
		oscillation = GetComponent<BlockOscillateSize>();
		blockIdentifier = GetComponent<BlockIdentifier>();
	}
	
	void OnMouseDown () {
		// Only blocks whose identifier is below the board's combinable limit can be picked up.
		if (blockIdentifier != null && GameState.isState("play") && blockIdentifier.identifier < GameBoard.maxCombinableIndex && ! linesBeingDestroyed) {
			isSelected = true;
			blockIsSelected = true;
			
			oscillation.setOscillation(true);
		}
	}
	
	void deselect () {
		isSelected = false;
		if (oscillation != null) {
			oscillation.setOscillation(false);
		}
	}
	
	void OnMouseUp () {
		if (GameState.isState("play")) {
			isSelected = false;
			blockIsSelected = false;
			
			oscillation.setOscillation(false);
		}
	}
	
	void OnMouseEnter () {
		// Skips the block that is itself selected so it never asks to move onto its own cell. A
		// block selected before lines began to be destroyed does not move until they are gone.
		if (GameState.isState("play") && blockIsSelected && ! isSelected && ! linesBeingDestroyed) {
			if (checkForMovement != null) {
				checkForMovement(row, column);
			}
		}
	}
	
	void shouldMove (int row, int column) {
		if (isSelected && (this.row != row || this.column != column)) {
			moveBlocks(this.row, this.column, row, column);
		}
	}
	
	public void move (Vector2 pos) {
		gameObject.transform.position = pos;
	}
	
}
