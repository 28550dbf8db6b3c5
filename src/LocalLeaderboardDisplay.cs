/*
 * Builds one leaderboard page per difficulty. Each page is a copy of movementControl holding a
 * title and a name and score line for each stored entry. The pages go to the page manager, which
 * opens at the current difficulty.
 */
using UnityEngine;

public class LocalLeaderboardDisplay : PageManager
{

	public GUIText titlePrefab;
	public GUIText playerNamePrefab;
	public GUIText scorePrefab;

	public GUITexture movementControl;

	public float startY = .8f;
	public float ySeparation = .1f;

	void Start() 
	{
		int [] difficulties = Difficulty.getDifficulties();

		GameObject[] pages = new GameObject[difficulties.Length];

		for ( int i = 0; i < difficulties.Length; i++ )
		{
			GUITexture containerPage = Instantiate(movementControl) as GUITexture;
			
			LocalLeaderboardEntry[] entries = LocalLeaderboard.getEntries(i);
			
			// Past 15 entries the page grows by 0.05 per extra entry and moves down by half that,
			// so its top edge stays in place: 19 entries add 0.2 to the height and lower it by
			// 0.1.
			if ( entries != null && entries.Length > 15 )
			{
				// too many entries! extend the page
				
				Vector3 currentSize = containerPage.transform.localScale;
				currentSize.y += (entries.Length - 15) * 0.05f;
				containerPage.transform.localScale = currentSize;
				
				Vector3 currentPosition = containerPage.transform.position;
				currentPosition.y -= (entries.Length-15) * 0.05f * 0.5f;
				containerPage.transform.position = currentPosition;
			}

			// attach title to page
			
			GUIText title = Instantiate(titlePrefab) as GUIText;
			
			title.text = Difficulty.getDifficultyName(i) + " Scores";
			
			title.transform.parent = containerPage.transform;
			
			title.transform.position = new Vector3(.5f, .9f, 2.0f);

			// if there were entries, add them
			if ( entries != null ) 
			{
				float entryY = startY;

				for ( int j = 0; j < entries.Length; j++ )
				{
					GUIText nameText = Instantiate(playerNamePrefab) as GUIText;
					GUIText scoreText = Instantiate(scorePrefab) as GUIText;
					
					nameText.transform.parent = containerPage.transform;
					scoreText.transform.parent = containerPage.transform;
					
					nameText.text = entries[j].getName();
					scoreText.text = "" + entries[j].getScore();

					// Entries step down from startY by ySeparation, so with the defaults they sit
					// at 0.8, 0.7, 0.6 and so on.
					entryY = startY - j * ySeparation;
					
					nameText.transform.position = new Vector3(.2f, entryY, 1f);
					scoreText.transform.position = new Vector3(.6f, entryY, 1f);
				}
			}
			
			
			pages[i] = containerPage.gameObject;
		}

		// The pages must be set before setPage can select one.
		setElements(pages);

		setPage(Difficulty.getCurrentDifficulty());
	}

}
