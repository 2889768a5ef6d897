using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Fills the leaderboard panel with one LBElement row per score of a board, best first.
/// </summary>
public class FillLeaderboard : MonoBehaviour
{
	public GameObject prefabElement;
	public Transform container;

	public void SetLeaderboard(string idLB)
	{
		Social.LoadScores(idLB, scores =>
		{
			// Rows of a previous board are removed first.
			for (int i = 0; i < container.childCount; i++)
			{
				Destroy(container.GetChild(i).gameObject);
			}
			foreach (IScore score in scores)
			{
				AddElement(score);
			}
		});
	}

	void AddElement(IScore score)
	{
		Social.LoadUsers(new string[] { score.userID }, users =>
		{
			string userName = users.Length > 0 ? users[0].userName : score.userID;
			Texture img = users.Length > 0 ? users[0].image : null;
			GameObject go = Instantiate(prefabElement);
			go.transform.SetParent(container);
			// Scores are times reported in milliseconds.
			go.GetComponent<LBElement>().SetupElement(score.rank, userName, Helper.FormatSec(score.value / 1000.0), img);
		});
	}
}
