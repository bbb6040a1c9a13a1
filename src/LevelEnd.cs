/*
 * Tracks the score for one level of the mode named in levelMod, and shows the win menu once the
 * score passes the target. The level index and the score are kept in PlayerPrefs under levelMod
 * and levelMod + "currentScore". The target comes from NormalModConfig.levels, which must already
 * be filled when Start runs. AddScore raises the score, Update detects the win, and SetWin saves
 * progress, pauses time and counts up the totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelEnd : MonoBehaviour
{
	/// <summary>
	/// Set by PlayMod and PlayButton before the level scene loads; it is the prefix of every
	/// per-mode PlayerPrefs key used here.
	/// </summary>
	public static string levelMod;
	private int targetScore;
	private int currentScore;
	private bool levelEnd;
	
	[SerializeField] private int scoreAmp = 1;
	
	public tk2dClippedSprite ScoreBar;
	public tk2dTextMesh totalScore;
	public tk2dTextMesh winCurrScore;
	public tk2dTextMesh winTotalScore;
	public Transform WinMenu;

	private void Start()
	{
		// The saved level index, 0 when unset, picks the target; for example, index 3 gives 800.
		targetScore = NormalModConfig.levels[PlayerPrefs.GetInt(levelMod)];
		currentScore = PlayerPrefs.GetInt(levelMod + "currentScore");

		//save that value so we can grab it later
		PlayerPrefs.SetInt("GameoldScore", currentScore);
		
		//The score bar.
		ScoreBar.clipTopRight = new Vector2(0,1);
		
		levelEnd = false;

		totalScore.text = currentScore.ToString();
	}

	private void Update()
	{
		// The check is strictly greater, so reaching exactly the target does not win; levelEnd
		// makes SetWin run only once.
		if (currentScore > targetScore && !levelEnd){
			SetWin();
			levelEnd = true;
		}
	}

	public void SetWin()
	{
		PlayerPrefs.SetInt((levelMod + "currentScore"), currentScore);
		// Raising the stored index makes the next Start use the next level's target.
		PlayerPrefs.SetInt(levelMod, PlayerPrefs.GetInt(levelMod) + 1);
		Debug.LogWarning("levelmod" + levelMod);
		Debug.LogWarning("currenscore|" + currentScore);
		
		MoveWinMenuIn();
		
		ScoreBar.clipTopRight = new Vector2(1,1);

		StartCoroutine(CountingBehaviour(winCurrScore, 0, currentScore, 1f));
		StartCoroutine(CountingBehaviour(winTotalScore, 0, currentScore, 1f));

		// Freezes scaled time; LoadNextLevel and BackButton set it back to 1.
		Time.timeScale = 0f;
		Main.reset = true;
	}

	private void MoveWinMenuIn()
	{
		WinMenu.position = new Vector3(0,0,WinMenu.position.z);
		
		for (int i = 0; i < WinMenu.childCount; i ++)
		{
			Transform child = WinMenu.GetChild(i);
			if (child.GetComponent<tk2dSprite>() != null && child.name != "Background")
			{
				DalrilinAnimate.Fade(child.GetComponent<tk2dSprite>(),0f,1f,CurveType.Smooth,0.5f,true);
			}
			
			if (child.GetComponent<tk2dSprite>() != null && child.name == "Background")
			{
				DalrilinAnimate.Fade(child.GetComponent<tk2dSprite>(),0f,0.7f,CurveType.Smooth,0.5f,true);
			}
		}
		for (int i = 0; i < WinMenu.childCount; i ++)
		{
			Transform child = WinMenu.GetChild(i);
			if (child.GetComponent<tk2dTextMesh>() != null)
			{
				DalrilinAnimate.Fade(child.GetComponent<tk2dTextMesh>(),0f,1f,CurveType.Smooth,0.5f,true);
			}
		}
	}

	private void SetScoreBar(int score)
	{
		float needed = targetScore - PlayerPrefs.GetInt("GamecurrentScore");
		
		float gained = score - PlayerPrefs.GetInt("GamecurrentScore");
		
		// Example: with a target of 800 and 200 stored under "GamecurrentScore", needed is 600, so
		// a score of 500 gives 300 / 600 = 0.5 of the bar.
		ScoreBar.clipTopRight = new Vector2(gained / needed,1);
	}
	
	public void AddScore(int combo)
	{
		// A combo of 3 adds 5 × scoreAmp, 4 adds 10 ×, and 5 or more adds 50 ×; a combo below 3
		// changes nothing.
		switch(combo)
		{
		case 3:
				currentScore += 5 * scoreAmp;		
				SetScoreBar(currentScore);
				totalScore.text = currentScore.ToString();			
				break;
		case 4: 
				currentScore += 10 * scoreAmp;			
				SetScoreBar(currentScore);
				totalScore.text = currentScore.ToString();			
				break;
		default:   
				if (combo > 4)
				{
					currentScore += (50 * scoreAmp);
					SetScoreBar(currentScore);
					totalScore.text = currentScore.ToString();
				}
			break;
		}
	}
	
	private IEnumerator CountingBehaviour(tk2dTextMesh txt, float from, float to, float time)
	{
		// The step is fixed from the first frame's deltaTime. With to = 500, time 1 and deltaTime
		// 0.02, it adds 10 per frame for about 50 frames, and the final line shows the exact
		// value.
		float scoreMultiplier = (Time.deltaTime / time);
		float ScoreAdd = to * scoreMultiplier;
		while (from < to)
		{
			from += ScoreAdd;
			txt.text = Mathf.Ceil(from).ToString();
			yield return null;
		}
		
		txt.text = Mathf.Ceil(to).ToString();
		yield return null;
	}
}
