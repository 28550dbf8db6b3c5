/*
 * Builds blocks for the game board and the line spawner through static events they raise: a random
 * block, a block of a given type, or an upgrade of an existing block. The block's identifier
 * doubles as the index into the sprite array, so each path sets the identifier and the sprite
 * together. New blocks come from one prefab at a fixed default position.
 */
using UnityEngine;

public class BlockCreator : MonoBehaviour {
	public GameObject blockPrefab;
	public Sprite[] blockImages;
	public Vector3 defaultPosition;
	
	void OnEnable() {
		GameBoard.createRandomBlock += generateRandomBlock;
		LineSpawner.createRandomBlock += generateRandomBlock;
		
		GameBoard.createBlock += generateBlock;
		LineSpawner.createBlock += generateBlock;
		
		GameBoard.upgradeBlock += upgradeBlock;
	}
	
	void OnDisable() {
		GameBoard.createRandomBlock -= generateRandomBlock;
		LineSpawner.createRandomBlock -= generateRandomBlock;
		
		GameBoard.createBlock -= generateBlock;
		LineSpawner.createBlock -= generateBlock;
		
		GameBoard.upgradeBlock -= upgradeBlock;
	}
	
	GameObject generateRandomBlock () {
		GameObject block = (GameObject) Instantiate(blockPrefab, defaultPosition, blockPrefab.transform.rotation);
		
		int imageIndex = 0;
		// Random.value lies between 0 and 1, so about 35 percent of random blocks get type 1 and
		// the rest get type 0.
		if (Random.value > 0.65f) {
			imageIndex = 1;
		}
		
		SpriteRenderer blockSpriteRenderer = block.GetComponent<SpriteRenderer>();
		blockSpriteRenderer.sprite = blockImages[imageIndex];
		
		BlockIdentifier blockIdentifier = block.GetComponent<BlockIdentifier>();
		blockIdentifier.identifier = imageIndex;
		
		return block;
	}
	
	GameObject generateBlock (int identifier) {
		GameObject block = (GameObject) Instantiate(blockPrefab, defaultPosition, blockPrefab.transform.rotation);
		
		SpriteRenderer blockSpriteRenderer = block.GetComponent<SpriteRenderer>();
		blockSpriteRenderer.sprite = blockImages[identifier];
		
		BlockIdentifier blockIdentifier = block.GetComponent<BlockIdentifier>();
		blockIdentifier.identifier = identifier;
		
		return block;
	}
	
	private void upgradeBlock (GameObject block) {
		BlockIdentifier identifier = block.GetComponent<BlockIdentifier>();
		
		// The last sprite is the top type, and upgrading it does nothing; for example, with 5
		// images, type 3 becomes 4 but type 4 stays.
		if (identifier.identifier + 1 < blockImages.Length) {
			SpriteRenderer blockSpriteRenderer = block.GetComponent<SpriteRenderer>();
			blockSpriteRenderer.sprite = blockImages[identifier.identifier+1];
			identifier.identifier++;
			
			BlockGrowForUpgrade upgradeOscillationScript = block.GetComponent<BlockGrowForUpgrade>();
			if (upgradeOscillationScript != null) {
				upgradeOscillationScript.setOscillation(true);
			}
		}
	}
}
