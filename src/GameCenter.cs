/*
 * Keeps one persistent object across scene loads. It also exposes sendScore, a delegate that
 * passes a stage's score to Binding.reportScore under an id made by appending the stage number to
 * a fixed prefix.
 */
using UnityEngine;

public delegate void ScoreHandler(int stage, int score);

[System.Serializable]
public class GameCenter : MonoBehaviour
{
	[System.NonSerialized]
	private static bool instance;
	
	public GameCenter()
	{
	}
	
	public virtual void Awake()
	{
		if (instance)
		{
			Object.Destroy(this.gameObject);
		}
		else
		{
			Object.DontDestroyOnLoad(this.gameObject);
			instance = true;
		}
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Main()
	{
	}
	
	[System.NonSerialized]
	public static ScoreHandler sendScore = new ScoreHandler(SubmitStageScore);
	
	internal static void SubmitStageScore(int stage, int score)
	{
		string id = "com.example.PoolDive.HighScore" + stage;
		Binding.reportScore(id, score);
	}
}
